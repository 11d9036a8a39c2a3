/*
 * Picks an enemy for the ControlNarutoYFS two levels up. While a collider tagged bdCharacter from
 * another team stays inside this trigger, it stores that body's Position child as the target, both
 * here and in the controller, and clears both on exit. The own team comes from Attacker and the
 * other's from Control.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Cinemachine;

public class AISightNarutoYFS : MonoBehaviour
{
    public Transform targetCharacter;

    void OnTriggerStay2D(Collider2D other)
    {
        // Once a target is held, other enemies in range are ignored until an exit clears it.
        if (targetCharacter == null)
        {
            if (other.gameObject.CompareTag("bdCharacter"))
            {
                if (other.transform.parent.parent.GetComponent<Control>().team != transform.parent.parent.GetComponent<Attacker>().team)
                {
                    targetCharacter = other.transform.parent.parent.Find("Position");
                    transform.parent.parent.GetComponent<ControlNarutoYFS>().targetCharacter = other.transform.parent.parent.Find("Position");
                }
            }
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("bdCharacter"))
        {
            if (other.transform.parent.parent.GetComponent<Control>().team != transform.parent.parent.GetComponent<Attacker>().team)
            {
                targetCharacter = null;
                transform.parent.parent.GetComponent<ControlNarutoYFS>().targetCharacter = null;
            }
        }
    }
}
