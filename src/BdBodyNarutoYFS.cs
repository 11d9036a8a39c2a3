/*
 * Applies hits to the ControlNarutoYFS two levels up. When a collider carrying AtmCharacter,
 * AtmAttacker or AtmFire enters and its owner is on another team, that component's damage is
 * subtracted from health. The controller's Die then acts once health is 0 or below.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Cinemachine;

public class BdBodyNarutoYFS : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        // The three checks are independent, so a collider with several of these components deals
        // each damage. Each owner's team is read from a different component: Control, Attacker or
        // Fire.
        if (other.transform.GetComponent<AtmCharacter>() != null)
        {
            if (other.transform.parent.parent.GetComponent<Control>().team != transform.parent.parent.GetComponent<Attacker>().team)
            {
                transform.parent.parent.GetComponent<ControlNarutoYFS>().health -= other.transform.GetComponent<AtmCharacter>().damage;
            }
        }
        if (other.transform.GetComponent<AtmAttacker>() != null)
        {
            if (other.transform.parent.parent.GetComponent<Attacker>().team != transform.parent.parent.GetComponent<Attacker>().team)
            {
                transform.parent.parent.GetComponent<ControlNarutoYFS>().health -= other.transform.GetComponent<AtmAttacker>().damage;
            }
        }
        if (other.transform.GetComponent<AtmFire>() != null)
        {
            if (other.transform.parent.parent.GetComponent<Fire>().team != transform.parent.parent.GetComponent<Attacker>().team)
            {
                transform.parent.parent.GetComponent<ControlNarutoYFS>().health -= other.transform.GetComponent<AtmFire>().damage;
            }
        }
    }
}
