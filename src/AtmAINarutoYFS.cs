/*
 * Drives the attack inputs of the InputManagerNarutoYFS three levels up. While an enemy body (tag
 * bdCharacter, another team) stays in this trigger, the K1 or K2 flag chosen by skill is held at
 * 1. The flag returns to 0 when the enemy leaves. ControlNarutoYFS reads these flags every frame
 * to raise its skill Animator bools.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Cinemachine;

public class AtmAINarutoYFS : MonoBehaviour
{
    public string skill;

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("bdCharacter"))
        {
            if (other.transform.parent.parent.GetComponent<Control>().team != transform.parent.parent.parent.GetComponent<Attacker>().team)
            {
                // The skill match ignores case, so "k1" also works; any other value sets no flag.
                if (string.Compare(skill, "K1", true) == 0)
                {
                    transform.parent.parent.parent.GetComponent<InputManagerNarutoYFS>().K1 = 1;
                }
                else if (string.Compare(skill, "K2", true) == 0)
                {
                    transform.parent.parent.parent.GetComponent<InputManagerNarutoYFS>().K2 = 1;
                }
            }
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("bdCharacter"))
        {
            if (other.transform.parent.parent.GetComponent<Control>().team != transform.parent.parent.parent.GetComponent<Attacker>().team)
            {
                if (string.Compare(skill, "K1", true) == 0)
                {
                    transform.parent.parent.parent.GetComponent<InputManagerNarutoYFS>().K1 = 0;
                }
                else if (string.Compare(skill, "K2", true) == 0)
                {
                    transform.parent.parent.parent.GetComponent<InputManagerNarutoYFS>().K2 = 0;
                }
            }
        }
    }
}
