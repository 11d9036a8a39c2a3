/*
 * Each frame, fills the Image on this object in proportion to the assigned Character's health over
 * healthSum, held to 0 when health is 0 or less and to 1 once it reaches healthSum.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterHpUI : MonoBehaviour
{
    //角色对象
    public GameObject Character;
    /// <summary>
    /// Cached in Start, so the Image must sit on this same object.
    /// </summary>
    Image Hp;
    // Start is called before the first frame update
    void Start()
    {
        Hp = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Character.GetComponent<CharacterStatistic>().health > 0 && Character.GetComponent<CharacterStatistic>().healthSum > Character.GetComponent<CharacterStatistic>().health)
        {
            Hp.fillAmount = Character.GetComponent<CharacterStatistic>().health / Character.GetComponent<CharacterStatistic>().healthSum;
        }
        else
        if (Character.GetComponent<CharacterStatistic>().health <= 0)
        {
            Hp.fillAmount = 0f;
        }
        else
        if (Character.GetComponent<CharacterStatistic>().health >= Character.GetComponent<CharacterStatistic>().healthSum)
        {
            Hp.fillAmount = 1f;
        }
    }
}
