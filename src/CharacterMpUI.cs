/*
 * Each frame, fills the Image on this object to the assigned Character's Mp over MpSum, with 0 for
 * Mp at or below 0 and 1 once Mp reaches MpSum.
 */
using UnityEngine;
using UnityEngine.UI;

public class CharacterMpUI : MonoBehaviour
{
    /// <summary>
    /// Must be set before the first Update, since it is read every frame and never looked up here.
    /// </summary>
    public GameObject Character;
    Image Mp;
    // Start is called before the first frame update
    void Start()
    {
        Mp = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Character.GetComponent<CharacterStatistic>().Mp > 0 && Character.GetComponent<CharacterStatistic>().MpSum > Character.GetComponent<CharacterStatistic>().Mp)
        {
            Mp.fillAmount = Character.GetComponent<CharacterStatistic>().Mp / Character.GetComponent<CharacterStatistic>().MpSum;
        }
        else
        if (Character.GetComponent<CharacterStatistic>().Mp <= 0)
        {
            Mp.fillAmount = 0;
        }
        else
        if (Character.GetComponent<CharacterStatistic>().Mp >= Character.GetComponent<CharacterStatistic>().MpSum)
        {
            Mp.fillAmount = 1;
        }
    }
}
