using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class InputManagerCharacter : MonoBehaviour
{
    
    /// <summary>
    /// Virtual key states, 1 for held and 0 otherwise, set by the DoButton methods.
    /// </summary>
    public int ButtonW, ButtonS, ButtonA, ButtonD, ButtonJ, ButtonK, ButtonL,ButtonU,ButtonI,ButtonO;
    /// <summary>
    /// Output commands written by whichever mode runs; any field that the current frame's mode does
    /// not write keeps its last value.
    /// </summary>
    public int Horizontal, Vertical, Jump, Dash, K1, KJ1, KJ2, L1, L2, L3, U1, U2, U3, I1, I2, I3, O1;
    /// <summary>
    /// Scratch value for the random roll in P3Input.
    /// </summary>
    float temp;
    /// <summary>
    /// Handle of the running DoO1ForSeconds, kept so it can be stopped before a new one starts.
    /// </summary>
    Coroutine coDoO1;
    // Start is called before the first frame update
    void Start()
    {
        ButtonW = 0; ButtonS = 0; ButtonA = 0; ButtonD = 0; ButtonJ = 0; ButtonK = 0; ButtonL = 0; ButtonU = 0; ButtonI = 0; ButtonO = 0;
        // Starting every command at 0 means nothing reads as held before the first Update.
        Horizontal = 0; Vertical = 0; Jump = 0; Dash = 0; K1 = 0; KJ1 = 0; KJ2 = 0; L1 = 0; L2 = 0; L3 = 0; U1 = 0; U2 = 0; U3 = 0; O1 = 0; I1 = 0; I2 = 0; I3 = 0;
    }

    // Update is called once per frame
    void Update()
    {
        // PlayMode holds one value, so at most one of these writes in a frame; any other PlayMode
        // leaves all commands frozen.
        P1Input();
        P2Input();
        P3Input();
    }
    /// <summary>
    /// Only 1 presses the key; 0 or any other value releases it, and each DoButton method follows
    /// the same rule.
    /// </summary>
    public void DoButtonA(int a)
    {
        if(a == 1)
        {
            ButtonA = 1;
        }
        else
        {
            ButtonA = 0;
        }
    }
    public void DoButtonD(int a)
    {
        if (a == 1)
        {
            ButtonD = 1;
        }
        else
        {
            ButtonD = 0;
        }
    }
    public void DoButtonW(int a)
    {
        if (a == 1)
        {
            ButtonW = 1;
        }
        else
        {
            ButtonW = 0;
        }
    }
    public void DoButtonS(int a)
    {
        if (a == 1)
        {
            ButtonS = 1;
        }
        else
        {
            ButtonS = 0;
        }
    }
    public void DoButtonJ(int a)
    {
        if (a == 1)
        {
            ButtonJ = 1;
        }
        else
        {
            ButtonJ = 0;
        }
    }
    public void DoButtonK(int a)
    {
        if (a == 1)
        {
            ButtonK = 1;
        }
        else
        {
            ButtonK = 0;
        }
    }
    public void DoButtonL(int a)
    {
        if (a == 1)
        {
            ButtonL = 1;
        }
        else
        {
            ButtonL = 0;
        }
    }
    public void DoButtonU(int a)
    {
        if (a == 1)
        {
            ButtonU = 1;
        }
        else
        {
            ButtonU = 0;
        }
    }
    public void DoButtonI(int a)
    {
        if (a == 1)
        {
            ButtonI = 1;
        }
        else
        {
            ButtonI = 0;
        }
    }
    public void DoButtonO(int a)
    {
        if(a == 1)
        {
            ButtonO = 1;
        }
        else
        {
            ButtonO = 0;
        }
    }
    private void P1Input()
    {
        if (transform.GetComponent<Control>().PlayMode == 1)
        {
            // The cast truncates toward zero, so only a full deflection counts: an axis reading of
            // 0.9 gives 0, not 1. Right wins when both directions are held, and up wins the same
            // way for Vertical below.
            if((int)Input.GetAxis("Horizontal") == 1 || ButtonD == 1)
            {
                Horizontal = 1;
            }
            else if ((int)Input.GetAxis("Horizontal") == -1 || ButtonA == 1)
            {
                Horizontal = -1;
            }
            else
            {
                Horizontal = 0;
            }
            if ((int)Input.GetAxis("Vertical") == 1 || ButtonW == 1)
            {
                Vertical = 1;
            }
            else if ((int)Input.GetAxis("Vertical") == -1 || ButtonS == 1)
            {
                Vertical = -1;
            }
            else
            {
                Vertical = 0;
            }
            // Jump is computed first because every attack flag below requires it to be 0.
            if (Input.GetButton("Jump") || ButtonK == 1)
            {
                Jump = 1;
            }
            else
            {
                Jump = 0;
            }
            if ((Input.GetButton("K1") || ButtonJ == 1) && Jump == 0 && Vertical == 0)
            {
                K1 = 1;
            }
            else
            {
                K1 = 0;
            }
            if ((Input.GetButton("K1") || ButtonJ == 1) && Jump == 0 && Vertical < 0)
            {
                KJ1 = 1;
            }
            else
            {
                KJ1 = 0;
            }
            if ((Input.GetButton("K1") || ButtonJ == 1) && Jump == 0 && Vertical > 0)
            {
                KJ2 = 1;
            }
            else
            {
                KJ2 = 0;
            }

            if ((Input.GetButton("L1") || ButtonL == 1) && Jump == 0 && Vertical == 0)
            {
                L1 = 1;
            }
            else
            {
                L1 = 0;
            }
            if ((Input.GetButton("L1") || ButtonL == 1) && Jump == 0 && Vertical < 0)
            {
                L2 = 1;
            }
            else
            {
                L2 = 0;
            }
            if ((Input.GetButton("L1") || ButtonL == 1) && Jump == 0 && Vertical > 0)
            {
                L3 = 1;
            }
            else
            {
                L3 = 0;
            }

            if ((Input.GetButton("U1") || ButtonU == 1) && Jump == 0 && Vertical == 0)
            {
                U1 = 1;
            }
            else
            {
                U1 = 0;
            }
            if ((Input.GetButton("U1") || ButtonU == 1) && Jump == 0 && Vertical < 0)
            {
                U2 = 1;
            }
            else
            {
                U2 = 0;
            }
            if ((Input.GetButton("U1") || ButtonU == 1) && Jump == 0 && Vertical > 0)
            {
                U3 = 1;
            }
            else
            {
                U3 = 0;
            }

            if ((Input.GetButton("I1") || ButtonI == 1) && Jump == 0 && Vertical == 0)
            {
                I1 = 1;
            }
            else
            {
                I1 = 0;
            }
            if ((Input.GetButton("I1") || ButtonI == 1) && Jump == 0 && Vertical < 0)
            {
                I2 = 1;
            }
            else
            {
                I2 = 0;
            }
            if ((Input.GetButton("I1") || ButtonI == 1) && Jump == 0 && Vertical > 0)
            {
                I3 = 1;
            }
            else
            {
                I3 = 0;
            }
            // O1 has no directional variants and sets Dash along with it, both only when the
            // player is neither jumping nor pressing up or down.
            if ((Input.GetButton("O1") || ButtonO == 1) && Jump == 0 && Vertical == 0)
            {
                O1 = 1;
                Dash = 1;
            }
            else
            {
                O1 = 0;
                Dash = 0;
            }
        }
    }
    /// <summary>
    /// Player two reads its own P2 axes and buttons and ignores the virtual keys.
    /// </summary>
    private void P2Input()
    {
        if (transform.GetComponent<Control>().PlayMode == 2)
        {
            // Truncation gives -1, 0 or 1, and any partial deflection reads as 0.
            Horizontal = (int)Input.GetAxis("HorizontalP2");
            Vertical = (int)Input.GetAxis("VerticalP2");
            if (Input.GetButton("JumpP2"))
            {
                Jump = 1;
            }
            else
            {
                Jump = 0;
            }
            // Same three-way split by Vertical as for player one.
            if (Input.GetButton("K1P2") && Jump == 0 && Vertical == 0)
            {
                K1 = 1;
            }
            else
            {
                K1 = 0;
            }
            if (Input.GetButton("K1P2") && Jump == 0 && Vertical < 0)
            {
                KJ1 = 1;
            }
            else
            {
                KJ1 = 0;
            }
            if (Input.GetButton("K1P2") && Jump == 0 && Vertical > 0)
            {
                KJ2 = 1;
            }
            else
            {
                KJ2 = 0;
            }

            if (Input.GetButton("L1P2") && Jump == 0 && Vertical == 0)
            {
                L1 = 1;
            }
            else
            {
                L1 = 0;
            }
            if (Input.GetButton("L1P2") && Jump == 0 && Vertical < 0)
            {
                L2 = 1;
            }
            else
            {
                L2 = 0;
            }
            if (Input.GetButton("L1P2") && Jump == 0 && Vertical > 0)
            {
                L3 = 1;
            }
            else
            {
                L3 = 0;
            }

            if (Input.GetButton("U1P2") && Jump == 0 && Vertical == 0)
            {
                U1 = 1;
            }
            else
            {
                U1 = 0;
            }
            if (Input.GetButton("U1P2") && Jump == 0 && Vertical < 0)
            {
                U2 = 1;
            }
            else
            {
                U2 = 0;
            }
            if (Input.GetButton("U1P2") && Jump == 0 && Vertical > 0)
            {
                U3 = 1;
            }
            else
            {
                U3 = 0;
            }

            if (Input.GetButton("I1P2") && Jump == 0 && Vertical == 0)
            {
                I1 = 1;
            }
            else
            {
                I1 = 0;
            }
            if (Input.GetButton("I1P2") && Jump == 0 && Vertical < 0)
            {
                I2 = 1;
            }
            else
            {
                I2 = 0;
            }
            if (Input.GetButton("I1P2") && Jump == 0 && Vertical > 0)
            {
                I3 = 1;
            }
            else
            {
                I3 = 0;
            }

            if (Input.GetButton("O1P2") && Jump == 0 && Vertical == 0)
            {
                O1 = 1;
                Dash = 1;
            }
            else
            {
                O1 = 0;
                Dash = 0;
            }
        }
    }
    /// <summary>
    /// Simple computer control: walk toward a map point when there is no target character, chase
    /// the target character when there is one, then possibly hold O1 depending on how low Mp is.
    /// All distances are measured from the child named Position.
    /// </summary>
    private void P3Input()
    {
        if (transform.GetComponent<Control>().PlayMode == 3)
        {
            // With neither a target character nor a map point, the movement values stay as they
            // were last frame.
            if (transform.GetComponent<Control>().targetCharacter == null && transform.GetComponent<Control>().targetMapPos!=null)
            {
                // A dead zone of 5 units: when farther than that, walk toward the point and jump
                // if Control reports a wall; otherwise Jump is left unchanged here.
                if (transform.GetComponent<Control>().targetMapPos.position.x - transform.Find("Position").position.x > 5f)
                {
                    Horizontal = 1;
                    if (transform.GetComponent<Control>().isWall == true || transform.GetComponent<Control>().isBodyWall == true)
                    {
                        Jump = 1;
                    }
                }
                else if (transform.GetComponent<Control>().targetMapPos.position.x - transform.Find("Position").position.x < -5f)
                {
                    Horizontal = -1;
                    if (transform.GetComponent<Control>().isWall == true || transform.GetComponent<Control>().isBodyWall == true)
                    {
                        Jump = 1;
                    }
                }
                else
                {
                    Horizontal = 0;
                    Jump = 0;
                }
                // Within the horizontal dead zone the vertical gap decides: more than 5 units
                // below gives down plus jump, more than 5 above gives a jump, and anything closer
                // stops vertical input.
                if (transform.GetComponent<Control>().targetMapPos.position.x - transform.Find("Position").position.x >= -5f && transform.GetComponent<Control>().targetMapPos.position.x - transform.Find("Position").position.x <= 5f)
                {
                    if (transform.GetComponent<Control>().targetMapPos.position.y - transform.Find("Position").position.y < -5f)
                    {
                        Vertical = -1;
                        Jump = 1;
                    }
                    else if (transform.GetComponent<Control>().targetMapPos.position.y - transform.Find("Position").position.y > 5f)
                    {
                        Vertical = 0;
                        Jump = 1;
                    }
                    else
                    {
                        Vertical = 0;
                        // Jump is cleared only when neither body touches the Wall layer, so a wall
                        // jump set above lasts as long as contact continues.
                        if (!transform.GetComponent<Control>().bdBody.IsTouchingLayers(LayerMask.GetMask("Wall")) && !transform.GetComponent<Control>().myBody.IsTouchingLayers(LayerMask.GetMask("Wall")))
                        {
                            Jump = 0;
                        }
                    }
                }
                else
                {
                    // Outside the dead zone Vertical is zeroed, and Jump follows the same
                    // wall-contact rule.
                    Vertical = 0;
                    if (!transform.GetComponent<Control>().bdBody.IsTouchingLayers(LayerMask.GetMask("Wall")) && !transform.GetComponent<Control>().myBody.IsTouchingLayers(LayerMask.GetMask("Wall")))
                    {
                        Jump = 0;
                    }
                }
            }
            if (transform.GetComponent<Control>().targetCharacter != null)
            {
                if (transform.GetComponent<Control>().targetCharacter.position.x - transform.Find("Position").position.x > 2f)
                {
                    Horizontal = 1;
                    if (transform.GetComponent<Control>().isWall == true || transform.GetComponent<Control>().isBodyWall == true)
                    {
                        Jump = 1;
                    }
                }
                else if (transform.GetComponent<Control>().targetCharacter.position.x - transform.Find("Position").position.x < -2f)
                {
                    Horizontal = -1;
                    if (transform.GetComponent<Control>().isWall == true || transform.GetComponent<Control>().isBodyWall == true)
                    {
                        Jump = 1;
                    }
                }
                else
                {
                    // Between 1 and 2 units away the character still steps closer, while within 1
                    // unit Horizontal keeps last frame's value. For example, an offset of 1.5
                    // gives 1 and an offset of 0.5 changes nothing.
                    if (transform.GetComponent<Control>().targetCharacter.position.x - transform.Find("Position").position.x >= 1f)
                    {
                        Horizontal = 1;
                    }
                    else if (transform.GetComponent<Control>().targetCharacter.position.x - transform.Find("Position").position.x <= -1f)
                    {
                        Horizontal = -1;
                    }
                    Jump = 0;
                }
                // Jump is settled here by the vertical gap alone, replacing any value set above:
                // it ends at 1 only when the target is within 5 units sideways and more than 5
                // units above or below.
                if (transform.GetComponent<Control>().targetCharacter.position.x - transform.Find("Position").position.x >= -5f && transform.GetComponent<Control>().targetCharacter.position.x - transform.Find("Position").position.x <= 5f)
                {
                    if (transform.GetComponent<Control>().targetCharacter.position.y - transform.Find("Position").position.y < -5f)
                    {
                        Vertical = -1;
                        Jump = 1;
                    }
                    else if (transform.GetComponent<Control>().targetCharacter.position.y - transform.Find("Position").position.y > 5f)
                    {
                        Vertical = 0;
                        Jump = 1;
                    }
                    else
                    {
                        Vertical = 0;
                        Jump = 0;
                    }
                }
                else
                {
                    Vertical = 0;
                    Jump = 0;
                }
            }
            // This only runs while Mp is below MpSum. The roll succeeds with chance 1 minus
            // Mp/MpSum: with Mp 30 of 100 the ratio is 0.3, and a roll above it, about 70 percent,
            // passes.
            if (transform.GetComponent<CharacterStatistic>().Mp < transform.GetComponent<CharacterStatistic>().MpSum)
            {
                temp = UnityEngine.Random.Range(0, 1f);
                if (temp > transform.GetComponent<CharacterStatistic>().Mp / transform.GetComponent<CharacterStatistic>().MpSum)
                {
                    // An active O1 is dropped if K1, KJ1 or KJ2 is set.
                    if (O1 == 1)
                    {
                        if (K1 != 0 || KJ1 != 0 || KJ2 != 0)
                        {
                            O1 = 0;
                        }
                    }
                    // Requiring O1 to be 0 keeps a running hold from being restarted every frame;
                    // a new hold also needs Mp at or below 80 percent of MpSum.
                    if (O1 == 0 && K1 == 0 && KJ1 == 0 && KJ2 == 0 && (transform.GetComponent<CharacterStatistic>().Mp / transform.GetComponent<CharacterStatistic>().MpSum) <= 0.8f)
                    {
                        // Stopping the previous run first leaves only one timer able to clear O1.
                        if (coDoO1 != null)
                        {
                            StopCoroutine(coDoO1);
                            coDoO1 = null;
                        }
                        // The hold lasts (1 - Mp/MpSum) * 10 seconds, so Mp 30 of 100 gives 7
                        // seconds and Mp 80 of 100 gives 2.
                        coDoO1 = StartCoroutine(DoO1ForSeconds((1 - transform.GetComponent<CharacterStatistic>().Mp / transform.GetComponent<CharacterStatistic>().MpSum) *10));
                    }
                }
            }
        }
    }
    /// <summary>
    /// Sets O1 for the given scaled time, then clears it; if stopped early, O1 keeps whatever value
    /// it had.
    /// </summary>
    IEnumerator DoO1ForSeconds(float time)
    {
        O1 = 1;
        yield return new WaitForSeconds(time);
        O1 = 0;
    }
}
