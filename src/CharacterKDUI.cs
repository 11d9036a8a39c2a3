using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows kill and death counts for the character named by the UI container two levels up.
/// </summary>
public class CharacterKDUI : MonoBehaviour
{
    //解决异地参考问题
    public GameObject Character;
    // Start is called before the first frame update
    void Start()
    {
        // The character is read once at Start, so a later change on the container is not picked
        // up.
        Character = transform.parent.parent.GetComponent<CharacterUIComponent>().Character;
    }

    // Update is called once per frame
    void Update()
    {
        // Expects children Kill/num and Death/num, each with a Text component.
        transform.Find("Kill").Find("num").GetComponent<Text>().text = Character.GetComponent<CharacterStatistic>().KillNum.ToString();
        transform.Find("Death").Find("num").GetComponent<Text>().text = Character.GetComponent<CharacterStatistic>().DeathNum.ToString();
    }
}
