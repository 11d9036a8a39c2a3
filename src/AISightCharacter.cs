/*
 * Sight trigger that picks one enemy for its character. While an enemy-team collider stays inside,
 * the first one seen becomes the target, both here and on the grandparent's Control. When such a
 * collider leaves, both targets are cleared.
 */
using UnityEngine;

public class AISightCharacter : MonoBehaviour
{
    public Transform targetCharacter; //攻击目标

    private void OnTriggerStay2D(Collider2D other) //当人物视线范围保持碰撞
    {
        // An enemy is a collider tagged bdCharacter whose grandparent's Control team differs from
        // ours. Only an empty target is filled, so a second enemy entering the range does not
        // replace the first.
        if(targetCharacter == null && other.gameObject.CompareTag("bdCharacter") && other.transform.parent.parent.GetComponent<Control>().team != transform.parent.parent.GetComponent<Control>().team) //如果可以视线范围能检测到敌人
        {
            // The target is the enemy's child named Position, not the collider itself.
            targetCharacter = other.transform.parent.parent.Find("Position"); //将目标设置为敌人
            transform.parent.parent.GetComponent<Control>().targetCharacter = other.transform.parent.parent.Find("Position");
        }
    }

    private void OnTriggerExit2D(Collider2D other) //如果离开碰撞范围
    {
        if(other.gameObject.CompareTag("bdCharacter") && other.transform.parent.parent.GetComponent<Control>().team != transform.parent.parent.GetComponent<Control>().team)
        {
            targetCharacter = null; //将人物的攻击目标设置为空
            transform.parent.parent.GetComponent<Control>().targetCharacter = null;
        }
    }
}
