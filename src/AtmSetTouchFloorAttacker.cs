using UnityEngine;

/// <summary>
/// Switches the attacker to a landing animation once this collider touches Ground, Floor or Wall.
/// </summary>
public class AtmSetTouchFloorAttacker : MonoBehaviour
{
    public string SetTouchFloorToPlay; //触底动画

    private PolygonCollider2D myCollider2D;

    // Start is called before the first frame update
    void Start()
    {
        //获取自己的碰撞体
        myCollider2D = GetComponent<PolygonCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        TouchFloorToPlay();
    }







    //直接碰到触底
    private void TouchFloorToPlay()
    {
        //当碰到地面
        if (myCollider2D.IsTouchingLayers(LayerMask.GetMask("Ground")) ||
            myCollider2D.IsTouchingLayers(LayerMask.GetMask("Floor")) ||
            myCollider2D.IsTouchingLayers(LayerMask.GetMask("Wall")))
        {

            // Disabling the collider first means the landing animation is triggered only once.
            // Later frames no longer report contact.
            myCollider2D.enabled = false;

            transform.parent.parent.GetComponent<Attacker>().GotoAndPlay(SetTouchFloorToPlay);
        }
    }
}
