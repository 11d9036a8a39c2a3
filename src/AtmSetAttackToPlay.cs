/*
 * When this collider first touches a bdCharacter body from another team, it tells the owner two
 * parents up to jump to the action named by SetAttackToPlay, through Control.GotoAndPlay.
 */
using UnityEngine;

public class AtmSetAttackToPlay : MonoBehaviour
{
    public string SetAttackToPlay;
    private PolygonCollider2D myCollider2D;
    // Start is called before the first frame update
    void Start()
    {
        myCollider2D = GetComponent<PolygonCollider2D>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("bdCharacter") && other.transform.parent.parent.GetComponent<Control>().team != transform.parent.parent.GetComponent<Control>().team)
        {
            transform.parent.parent.GetComponent<Control>().GotoAndPlay(SetAttackToPlay);
        }
    }
}
