/*
 * Each frame, sets this object's x scale to Mp over MpSum from the CharacterStatistic three
 * parents up, so the bar spans full width at full Mp and nothing at 0.
 */
using UnityEngine;

public class CharacterMp : MonoBehaviour
{
    private void Update()
    {
        // Mp at 0 or less gives 0; an MpSum at or below a positive Mp falls to the last branch,
        // which shows full width.
        if (transform.parent.parent.parent.GetComponent<CharacterStatistic>().Mp > 0 && transform.parent.parent.parent.GetComponent<CharacterStatistic>().MpSum > transform.parent.parent.parent.GetComponent<CharacterStatistic>().Mp)
        {
            transform.localScale = new Vector3(transform.parent.parent.parent.GetComponent<CharacterStatistic>().Mp / transform.parent.parent.parent.GetComponent<CharacterStatistic>().MpSum, 1f, 1f);
        }
        else
        if (transform.parent.parent.parent.GetComponent<CharacterStatistic>().Mp <= 0)
        {
            transform.localScale = new Vector3(0f, 1f, 1f);
        }
        else
        if (transform.parent.parent.parent.GetComponent<CharacterStatistic>().Mp >= transform.parent.parent.parent.GetComponent<CharacterStatistic>().MpSum)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
}
