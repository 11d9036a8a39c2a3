/*
 * When this hitbox enters the body of a character on another team, the owning Attacker two levels
 * up is told to jump to the animation named in SetAttackToPlay.
 */
using UnityEngine;

public class AtmSetAttackToPlayAttacker : MonoBehaviour
{

    public string SetAttackToPlay; //碰撞到角色指向的动画

    private PolygonCollider2D myCollider2D;

    // Start is called before the first frame update
    void Start()
    {
        //获取自己的碰撞体
        myCollider2D = GetComponent<PolygonCollider2D>();
    }


    //碰撞将动画指向某个动画 不保存帧数
    private void OnTriggerEnter2D(Collider2D other)
    {
        //如果是敌人身体
        if (other.gameObject.CompareTag("bdCharacter") 
            && other.transform.parent.parent.GetComponent<Control>().team != transform.parent.parent.GetComponent<Attacker>().team)
        {
            transform.parent.parent.GetComponent<Attacker>().GotoAndPlay(SetAttackToPlay);

        }
    }
}
