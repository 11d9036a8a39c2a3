/*
 * Keeps a 1 or 0 flag for whether this body trigger overlaps a teammate's body, comparing the
 * Control.team found three levels above each CharacterBody-tagged collider. Enter and stay set 1
 * for a teammate and 0 for an enemy, so when both overlap, the flag follows whichever callback
 * Unity delivered last.
 */
using UnityEngine;

public class CharacterBody : MonoBehaviour
{
    public int isTouchingFriends;
    // Start is called before the first frame update
    void Start()
    {
        isTouchingFriends = 0;
    }

    //碰撞开始
    private void OnTriggerEnter2D(Collider2D other)
    {
        //碰到另外一个角色的身体
        if (other.gameObject.CompareTag("CharacterBody")
         && other.transform.parent.parent.parent.GetComponent<Control>().team == transform.parent.parent.parent.GetComponent<Control>().team)
        {
            isTouchingFriends = 1;
        }else if(other.gameObject.CompareTag("CharacterBody")
         && other.transform.parent.parent.parent.GetComponent<Control>().team != transform.parent.parent.parent.GetComponent<Control>().team)
        {
            isTouchingFriends = 0;
        }
    }

    //碰撞停留
    private void OnTriggerStay2D(Collider2D other)
    {
        //碰到另外一个角色的身体
        if (other.gameObject.CompareTag("CharacterBody")
            && other.transform.parent.parent.parent.GetComponent<Control>().team == transform.parent.parent.parent.GetComponent<Control>().team)
        {
            isTouchingFriends = 1;
        }
        else if (other.gameObject.CompareTag("CharacterBody")
         && other.transform.parent.parent.parent.GetComponent<Control>().team != transform.parent.parent.parent.GetComponent<Control>().team)
        {
            isTouchingFriends = 0;
        }
    }

    //碰撞离开
    private void OnTriggerExit2D(Collider2D other)
    {
        //碰到另外一个角色的身体
        if (other.gameObject.CompareTag("CharacterBody")
            && other.transform.parent.parent.parent.GetComponent<Control>().team == transform.parent.parent.parent.GetComponent<Control>().team)
        {
            // An enemy leaving changes nothing here. A teammate leaving clears the flag even if
            // another teammate still overlaps, until that one's next stay callback sets it again.
            isTouchingFriends = 0;
        }
        
    }
}
