/*
 * Links a spawned object to its owner's MinatoSpecial. L3KuWuCome registers this object as the
 * owner's L3KuWu, and L3KuWuDestroy clears that entry only if it still points here. Every frame,
 * CheckAI asks the owner to enable its L3 special AI when the owner's target is within 5 units of
 * YuPan on x.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Cinemachine;

public class MinatoL3KuWu : MonoBehaviour
{
    public GameObject YuPan;

    public void L3KuWuCome()
    {
        transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().L3KuWu = gameObject;
    }
    public void L3KuWuDestroy()
    {
        // This check stops an older object from clearing a newer one's registration.
        if (transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().L3KuWu == gameObject)
        {
            transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().L3KuWu = null;
        }
    }
    public void CheckAI()
    {
        if (transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<Control>().targetCharacter != null && Mathf.Abs(transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<Control>().targetCharacter.position.x - YuPan.transform.position.x) <= 5)
        {
            transform.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<MinatoSpecial>().EnableL3SpecialAI();
        }
    }
    void Update()
    {
        CheckAI();
    }
}
