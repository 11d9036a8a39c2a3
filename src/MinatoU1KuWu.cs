/*
 * Runs on a marker spawned by the character's moves and keeps the owner's MinatoSpecial in step
 * with it. The Come methods store this object in the owner's U1 or U2 slot chosen by KuWuNum. The
 * Destroy methods clear whichever slot still points at it, so the teleport steps find only live
 * markers. Each frame the marker also checks whether the owner's target is close enough to switch
 * on the U1 special AI.
 */
using UnityEngine;

public class MinatoU1KuWu : MonoBehaviour
{
    /// <summary>
    /// Slot number: 1 or 2 for U1, 1 to 4 for U2. Other values register nothing.
    /// </summary>
    public int KuWuNum;
    public GameObject YuPan;

    public void U1KuWuCome()
    {
        if(KuWuNum == 1)
        {
            transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U1KuWu1 = gameObject;
        }
        else if(KuWuNum == 2)
        {
            transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U1KuWu2 = gameObject;
        }
    }

    /// <summary>
    /// Matches by reference, so it only clears a slot that still holds this object and leaves a
    /// slot reused by another marker alone.
    /// </summary>
    public void U1KuWuDestroy()
    {
        if (transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U1KuWu1 == gameObject)
        {
            transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U1KuWu1 = null;
        }
        else if (transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U1KuWu2 == gameObject)
        {
            transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U1KuWu2 = null;
        }
    }

    public void U2KuWuCome()
    {
        if (KuWuNum == 1)
        {
            transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U2KuWu1 = gameObject;
        }
        else if (KuWuNum == 2)
        {
            transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U2KuWu2 = gameObject;
        }
        else if (KuWuNum == 3)
        {
            transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U2KuWu3 = gameObject;
        }
        else if (KuWuNum == 4)
        {
            transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U2KuWu4 = gameObject;
        }
    }

    public void U2KuWuDestroy()
    {
        if (transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U2KuWu1 == gameObject)
        {
            transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U2KuWu1 = null;
        }
        else if (transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U2KuWu2 == gameObject)
        {
            transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U2KuWu2 = null;
        }
        else if (transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U2KuWu3 == gameObject)
        {
            transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U2KuWu3 = null;
        }
        else if (transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U2KuWu4 == gameObject)
        {
            transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().U2KuWu4 = null;
        }
    }

    /// <summary>
    /// Only horizontal distance counts: with YuPan at x 0, a target at x 15 is within 20 and
    /// enables the AI, while one at x 25 is not. MinatoSpecial turns the AI off again once the U1
    /// animation check returns 0.
    /// </summary>
    public void CheckAI()
    {
        if(transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<Control>().targetCharacter != null && Mathf.Abs(transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<Control>().targetCharacter.position.x-YuPan.transform.position.x) <= 20f)
        {
            transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().EnableU1SpecialAI();
        }
    }
    // Update is called once per frame
    void Update()
    {
        CheckAI();
    }
}
