/*
 * Shows the child named UI only while the assigned character's Control has PlayMode 1 and
 * timeScale is not zero. Start sets this once, and Update rechecks it every frame, so pausing
 * hides the UI at once.
 */
using UnityEngine;

public class CharacterUIComponent : MonoBehaviour
{
    // Start is called before the first frame update

    public GameObject Character;
    void Start()
    {
        if(Character.GetComponent<Control>().PlayMode == 1 && Time.timeScale != 0)
        {
            transform.Find("UI").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("UI").gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(Character.GetComponent<Control>().PlayMode == 1 && Time.timeScale != 0)
        {
            transform.Find("UI").gameObject.SetActive(true);
        }
        else
        {
            transform.Find("UI").gameObject.SetActive(false);
        }
    }
}
