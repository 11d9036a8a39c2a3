using UnityEngine;

/// <summary>
/// Switches the owner to the named animation the first time this collider touches ground, floor or
/// wall.
/// </summary>
public class AtmSetTouchFloorCharacter : MonoBehaviour
{
    public string SetTouchFloorToPlay;
    private PolygonCollider2D myCollider2D;
    // Start is called before the first frame update
    void Start()
    {
        myCollider2D = GetComponent<PolygonCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        TouchFloorToPlay();
    }
    private void TouchFloorToPlay()
    {
        // Each layer name is checked separately; a layer missing from the project gives mask 0,
        // which matches nothing.
        if (myCollider2D.IsTouchingLayers(LayerMask.GetMask("Ground")) || myCollider2D.IsTouchingLayers(LayerMask.GetMask("Floor")) || myCollider2D.IsTouchingLayers(LayerMask.GetMask("Wall")))
        {
            // Turning the collider off first lets the switch fire only once; after this the check
            // stays false until something re-enables it.
            myCollider2D.enabled = false;//碰撞一次就关闭以免出现碰撞bug
            transform.parent.parent.GetComponent<Control>().GotoAndPlay(SetTouchFloorToPlay);
        }
    }
}
