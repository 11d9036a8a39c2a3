/*
 * Drives an AI-controlled character's inputs from trigger zones. While an enemy body stays inside
 * this zone, and only when the owner's Control.PlayMode is 3, each physics step rolls a random
 * number and sets or clears one input flag on the owner's InputManagerCharacter, chosen by the
 * skill string. Leaving the zone clears that flag again. The owner is three parents up from this
 * collider and the target two parents up from its own collider, so both hierarchies must keep that
 * depth or the GetComponent calls fail. Most attack skills also zero O1 when they fire and the
 * owner can afford them.
 */
using Cinemachine;
using UnityEngine;

public class AtmAICharacter : MonoBehaviour
{
    /// <summary>
    /// Matched case-insensitively against a fixed set of names (K1, KJ1, KJ2, L1 to L3, U1 to U3,
    /// I1 to I3, Dash); any other value makes both trigger handlers do nothing.
    /// </summary>
    public string skill;//技能名称
    /// <summary>
    /// Holds only the latest roll; its value is not read outside the branch that sets it.
    /// </summary>
    private int temp;
    /// <summary>
    /// Runs every physics step the overlap lasts, so the flag is re-rolled each step rather than
    /// once per contact. The result flickers between 1 and 0 and is on in about four of nine steps.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        // All three conditions are required: the other collider is tagged bdCharacter, its root
        // Control is on a different team, and the owner is in PlayMode 3. Same-team overlaps are
        // ignored.
        if (other.gameObject.CompareTag("bdCharacter") && other.transform.parent.parent.GetComponent<Control>().team != transform.parent.parent.parent.GetComponent<Control>().team && transform.parent.parent.parent.GetComponent<Control>().PlayMode==3)
        {
            if (string.Compare(skill, "K1", true) == 0)
            {
                // Random.Range with int bounds excludes the upper bound, so temp is 1 to 9, and
                // the check below passes for 1, 2, 3 or 4, a 4 in 9 chance (about 44%).
                temp = Random.Range(1, 10);
                if (temp <= 4)
                {
                    // Raising K1 depends on no count or cost; the roll alone decides whether the
                    // flag is on this step.
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().K1 = 1;
                    // K1 clears O1 unconditionally, unlike the other attack skills, which clear it
                    // only when their count or mana check passes.
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().O1 = 0;
                }
                else
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().K1 = 0;
            }
            else if (string.Compare(skill, "KJ1", true) == 0)
            {
                temp = Random.Range(1, 10);
                if (temp <= 4)
                {
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().KJ1 = 1;
                    // O1 is cleared only while KJ1Num is positive; at zero the flag is still
                    // raised but O1 keeps its previous value.
                    if (transform.parent.parent.parent.GetComponent<Control>().KJ1Num > 0)
                        transform.parent.parent.parent.GetComponent<InputManagerCharacter>().O1 = 0;
                }
                else
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().KJ1 = 0;
            }
            else if (string.Compare(skill, "KJ2", true) == 0)
            {
                temp = Random.Range(1, 10);
                if (temp <= 4)
                {
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().KJ2 = 1;
                    if (transform.parent.parent.parent.GetComponent<Control>().KJ2Num > 0)
                        transform.parent.parent.parent.GetComponent<InputManagerCharacter>().O1 = 0;
                }
                else
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().KJ2 = 0;
            }
            else if (string.Compare(skill, "L1", true) == 0)
            {
                temp = Random.Range(1, 10);
                if (temp <= 4)
                {
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().L1 = 1;
                    // L skills need both a positive count and enough mana. For example, with Mp 30
                    // and L1Mp 40 the flag is set but O1 stays; Mp 40 would clear it, since the
                    // test is >=.
                    if (transform.parent.parent.parent.GetComponent<Control>().L1Num > 0 && transform.parent.parent.parent.GetComponent<CharacterStatistic>().Mp>= transform.parent.parent.parent.GetComponent<Control>().L1Mp)
                        transform.parent.parent.parent.GetComponent<InputManagerCharacter>().O1 = 0;
                }
                else
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().L1 = 0;
            }
            else if (string.Compare(skill, "L2", true) == 0)
            {
                temp = Random.Range(1, 10);
                if (temp <= 4)
                {
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().L2 = 1;
                    // Mp is read from CharacterStatistic while the cost comes from Control, so
                    // both components must sit on the owner root.
                    if (transform.parent.parent.parent.GetComponent<Control>().L2Num > 0 && transform.parent.parent.parent.GetComponent<CharacterStatistic>().Mp >= transform.parent.parent.parent.GetComponent<Control>().L2Mp)
                        transform.parent.parent.parent.GetComponent<InputManagerCharacter>().O1 = 0;
                }
                else
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().L2 = 0;
            }
            else if (string.Compare(skill, "L3", true) == 0)
            {
                temp = Random.Range(1, 10);
                if (temp <= 4)
                {
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().L3 = 1;
                    if (transform.parent.parent.parent.GetComponent<Control>().L3Num > 0 && transform.parent.parent.parent.GetComponent<CharacterStatistic>().Mp >= transform.parent.parent.parent.GetComponent<Control>().L3Mp)
                        transform.parent.parent.parent.GetComponent<InputManagerCharacter>().O1 = 0;
                }
                else
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().L3 = 0;
            }
            else if (string.Compare(skill, "U1", true) == 0)
            {
                temp = Random.Range(1, 10);
                if (temp <= 4)
                {
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().U1 = 1;
                    // U skills check only their count, not mana.
                    if (transform.parent.parent.parent.GetComponent<Control>().U1Num > 0)
                        transform.parent.parent.parent.GetComponent<InputManagerCharacter>().O1 = 0;
                }
                else
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().U1 = 0;
            }
            else if (string.Compare(skill, "U2", true) == 0)
            {
                temp = Random.Range(1, 10);
                if (temp <= 4)
                {
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().U2 = 1;
                    if (transform.parent.parent.parent.GetComponent<Control>().U2Num > 0)
                        transform.parent.parent.parent.GetComponent<InputManagerCharacter>().O1 = 0;
                }
                else
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().U2 = 0;
            }
            else if (string.Compare(skill, "U3", true) == 0)
            {
                temp = Random.Range(1, 10);
                if (temp <= 4)
                {
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().U3 = 1;
                    if (transform.parent.parent.parent.GetComponent<Control>().U3Num > 0)
                        transform.parent.parent.parent.GetComponent<InputManagerCharacter>().O1 = 0;
                }
                else
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().U3 = 0;
            }
            else if (string.Compare(skill, "I1", true) == 0)
            {
                temp = Random.Range(1, 10);
                if (temp <= 4)
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().I1 = 1;
                else
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().I1 = 0;
            }
            else if (string.Compare(skill, "I2", true) == 0)
            {
                temp = Random.Range(1, 10);
                if (temp <= 4)
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().I2 = 1;
                else
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().I2 = 0;
            }
            else if (string.Compare(skill, "I3", true) == 0)
            {
                temp = Random.Range(1, 10);
                if (temp <= 4)
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().I3 = 1;
                else
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().I3 = 0;
            }
            else if (string.Compare(skill, "Dash", true) == 0)
            {
                temp = Random.Range(1, 10);
                if (temp <= 4)
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().Dash = 1;
                else
                    transform.parent.parent.parent.GetComponent<InputManagerCharacter>().Dash = 0;
            }
        }
    }
    /// <summary>
    /// Runs once when the overlap ends and zeroes the flag for the same skill, so the AI stops
    /// pressing it after the enemy leaves. It applies the same team and PlayMode test as
    /// OnTriggerStay2D, so an exit that fails that test leaves the last rolled value in place.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("bdCharacter") && other.transform.parent.parent.GetComponent<Control>().team != transform.parent.parent.parent.GetComponent<Control>().team && transform.parent.parent.parent.GetComponent<Control>().PlayMode == 3)
        {
            // This chain mirrors the one in OnTriggerStay2D. A skill added there needs a matching
            // branch here, or its flag stays set after the enemy leaves.
            if (string.Compare(skill, "K1", true) == 0)
                transform.parent.parent.parent.GetComponent<InputManagerCharacter>().K1 = 0;
            else if (string.Compare(skill, "KJ1", true) == 0)
                transform.parent.parent.parent.GetComponent<InputManagerCharacter>().KJ1 = 0;
            else if (string.Compare(skill, "KJ2", true) == 0)
                transform.parent.parent.parent.GetComponent<InputManagerCharacter>().KJ2 = 0;
            else if (string.Compare(skill, "L1", true) == 0)
                transform.parent.parent.parent.GetComponent<InputManagerCharacter>().L1 = 0;
            else if (string.Compare(skill, "L2", true) == 0)
                transform.parent.parent.parent.GetComponent<InputManagerCharacter>().L2 = 0;
            else if (string.Compare(skill, "L3", true) == 0)
                transform.parent.parent.parent.GetComponent<InputManagerCharacter>().L3 = 0;
            else if (string.Compare(skill, "U1", true) == 0)
                transform.parent.parent.parent.GetComponent<InputManagerCharacter>().U1 = 0;
            else if (string.Compare(skill, "U2", true) == 0)
                transform.parent.parent.parent.GetComponent<InputManagerCharacter>().U2 = 0;
            else if (string.Compare(skill, "U3", true) == 0)
                transform.parent.parent.parent.GetComponent<InputManagerCharacter>().U3 = 0;
            else if (string.Compare(skill, "I1", true) == 0)
                transform.parent.parent.parent.GetComponent<InputManagerCharacter>().I1 = 0;
            else if (string.Compare(skill, "I2", true) == 0)
                transform.parent.parent.parent.GetComponent<InputManagerCharacter>().I2 = 0;
            else if (string.Compare(skill, "I3", true) == 0)
                transform.parent.parent.parent.GetComponent<InputManagerCharacter>().I3 = 0;
            else if (string.Compare(skill, "Dash", true) == 0)
                transform.parent.parent.parent.GetComponent<InputManagerCharacter>().Dash = 0;
        }
    }
}
