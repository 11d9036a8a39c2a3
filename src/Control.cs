/*
 * Drives one 2D fighter character. Each LateUpdate reads InputManagerCharacter, writes Rigidbody2D
 * velocity and Animator bools and states, and works out ground and wall contact from its
 * BoxCollider2Ds. Each skill has a charge counter. A looping coroutine started in Start refills it
 * by one per period, and the matching NumSubstract method restarts that loop whenever a charge is
 * spent while GameControl.CDOn is set. Other code calls the public int-returning methods to play
 * states, push velocity, spawn Attacker and Fire prefabs, and spend or recover Mp.
 * CheckGetGrounded runs partway through LateUpdate, so the steps before it see the previous
 * frame's contact flags.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Cinemachine;

/// <summary>
/// Start expects Rigidbody2D and Animator on this GameObject, and later calls fetch
/// CharacterStatistic, InputManagerCharacter and EffectCharacter from it too. The collider fields,
/// CharacterBody and TempPos must be assigned in the inspector.
/// </summary>
public class Control : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start only when the grandparent is tagged "GameController". While it is null,
    /// CostMp and every NumSubstract method do nothing, and MovePos skips clamping.
    /// </summary>
    public GameObject GameController;
    public int PlayMode;

    /// <summary>
    /// Copied onto every spawned Attacker and Fire. MoveToBornPlace uses it to pick the Team1 to
    /// Team4 spawn point.
    /// </summary>
    public int team;//角色阵营

    public GameObject BeenAttackedCharacter;//被攻击角色

    /// <summary>
    /// Start acts only on 1 (rotation 0) and -1 (rotation 180). Any other value leaves the rotation
    /// and Direction1 as they were.
    /// </summary>
    public int startDirection;
    /// <summary>
    /// Raw horizontal input. Flip reads it only while flipAble is 1; otherwise it keeps its last
    /// value. It drives the Run bool and the velocity set in Moveable.
    /// </summary>
    public int Direction;
    /// <summary>
    /// Facing sign, 1 or -1. Flip turns it into the rotation every frame. It signs MoveX and
    /// addSpeed and is passed to spawned projectiles. Zero input leaves it unchanged, so the
    /// character keeps facing its last way.
    /// </summary>
    public int Direction1;
    /// <summary>
    /// Sign of the last horizontal velocity beyond ±0.1, kept through near-stops. It sets the
    /// direction of the wall-bounce knockback in HurtFlyToLieDown.
    /// </summary>
    private int MovingDirection;

    public float runSpeed;
    public float jumpSpeed;
    public float jumpMoveSpeed;


    private Rigidbody2D myRigidbody;
    private Animator myAnim;
    /// <summary>
    /// myFeet sets isGround and isWall. myBody, myBodyThrough and bdBody together set the isBody
    /// flags. CollidersControl switches myBody to a trigger while friends are touching.
    /// </summary>
    public BoxCollider2D myBody;
    public BoxCollider2D myBodyThrough;
    public BoxCollider2D myFeet;
    public BoxCollider2D bdBody;

    public GameObject CharacterBody;
    
    public bool isGround;
    public bool isWall;
    public bool isBodyGround;
    public bool isBodyWall;
    /// <summary>
    /// Recomputed from the animation state every frame in Jump, so JumpAble and JumpDisable last
    /// only until the next LateUpdate.
    /// </summary>
    private int jumpAble;
    /// <summary>
    /// Jumps left before landing. Jump spends one; Fall refills it to jumpTimesSum when grounded
    /// and not rising.
    /// </summary>
    private int jumpTimes;
    public int jumpTimesSum;
    /// <summary>
    /// While 0, Flip stops reading input, freezing both Direction and Direction1. GoToIdle and
    /// every Set method unlock it.
    /// </summary>
    private int flipAble; //角色翻转锁

    /// <summary>
    /// Both are public flags set from outside. HurtFlyToLieDown reads them to pick the heavy
    /// landing effect and the wall-hit behaviour. CommonMoveable clears them once a locomotion
    /// state plays.
    /// </summary>
    public int IsHurtFastFall;
    public int IsHurtFastFly;

    /// <summary>
    /// 1 while a WaitForSecondsToIdle timer runs. While it is 1, IsHurtToSetBoolFalse clears the
    /// skill bools every frame.
    /// </summary>
    private int IsHurt;

    /// <summary>
    /// Prefabs and their latest spawned instances share an index. Index a must be valid in both
    /// arrays and must match a child named a under AttackerComponent/Position (or
    /// FireComponent/Position).
    /// </summary>
    public GameObject[] Attacker;
    public GameObject[] Attacker1;
    public GameObject[] Fire;
    public GameObject[] Fire1;
    /// <summary>
    /// World destination for MovePos. In MoveToTarget its offset from this character is reapplied
    /// around the target.
    /// </summary>
    public Transform TempPos;
    private float TempPosX;
    private float TempPosY;
    /// <summary>
    /// Every skill follows the same pattern. NumSum is the maximum, Num the charges left, and CD
    /// the seconds per refilled charge. Num starts at NumSum in Start.
    /// </summary>
    public int DashNumSum;
    public int DashNum;
    public float DashCD;
    public int TKNumSum;
    public int TKNum;
    public float TKCD;
    public int TUNumSum;
    public int TUNum;
    public float TUCD;
    public int K1NumSum;
    public int K1Num;
    public float K1CD;
    public int KJ1NumSum;
    public int KJ1Num;
    public float KJ1CD;

    public int KJ2NumSum;
    public int KJ2Num;
    public float KJ2CD;
    public int L1NumSum;
    public int L1Num;
    public float L1CD;
    public float L1Mp;//L1蓝量消耗；
    public int L2NumSum;
    public int L2Num;
    public float L2CD;
    public float L2Mp;//L2蓝量消耗；
    public int L3NumSum;
    public int L3Num;
    public float L3CD;
    /// <summary>
    /// The Mp fields only gate the skill bools, which require Mp at or above the cost. The
    /// deduction itself happens only through CostMp.
    /// </summary>
    public float L3Mp;
    public int TLNumSum;
    public int TLNum;
    public float TLCD;
    public float TLMp;
    public int U1NumSum;
    public int U1Num;
    public float U1CD;
    public int U2NumSum;
    public int U2Num;
    public float U2CD;
    public int U3NumSum;
    public int U3Num;
    public float U3CD;
    public int I1NumSum;
    public int I1Num;
    public float I1CD;
    public float I1Mp;
    /// <summary>
    /// Second pool. I1, I2, I3 and TI need both Mp and FireMp at or above their costs before their
    /// bools can go true.
    /// </summary>
    public float I1FireMp;
    public int I2NumSum;
    public int I2Num;
    public float I2CD;
    public float I2Mp;
    public float I2FireMp;
    public int I3NumSum;
    public int I3Num;
    public float I3CD;
    public float I3Mp;
    public float I3FireMp;
    public int TINumSum;
    public int TINum;
    public float TICD;
    public float TIMp;
    public float TIFireMp;

    /// <summary>
    /// When set, MoveToTarget follows it and AddAttacker can spawn prefabs marked IsMoveToTarget
    /// around it.
    /// </summary>
    public Transform targetCharacter;
    public Transform targetMapPos;
    /// <summary>
    /// co1, co2 and co3 hold the latest timer started by ChangeAnimSpeedForSeconds,
    /// WaitForSecondsToPlay and WaitForSecondsToPlayIdle. A new call replaces the handle without
    /// stopping the earlier timer.
    /// </summary>
    public Coroutine co1;
    public Coroutine co2;
    public Coroutine co3;
    /// <summary>
    /// Hold the single pending wall-jump and lie-down timers, so the per-frame checks start at most
    /// one of each.
    /// </summary>
    private Coroutine coStayOnWall;
    private Coroutine coStopHurtFly;
    /// <summary>
    /// Handles to the endless recovery loops, kept so a NumSubstract method can stop a loop and
    /// restart its period.
    /// </summary>
    public Coroutine coDashCD;
    public Coroutine coTKCD;
    public Coroutine coTUCD;
    public Coroutine coK1CD;
    public Coroutine coKJ1CD;
    public Coroutine coKJ2CD;
    public Coroutine coL1CD;
    public Coroutine coL2CD;
    public Coroutine coL3CD;
    public Coroutine coTLCD;
    public Coroutine coU1CD;
    public Coroutine coU2CD;
    public Coroutine coU3CD;
    public Coroutine coI1CD;
    public Coroutine coI2CD;
    public Coroutine coI3CD;
    public Coroutine coTICD;
    // Start is called before the first frame update
    public void Start()
    {
        // Cached once. Every movement and animation method after this depends on both components
        // existing.
        myRigidbody = GetComponent<Rigidbody2D>();
        myAnim = GetComponent<Animator>();
        jumpAble = 1;//角色跳1
        // jumpTimesSum must be set before Start runs, or the character begins with no jumps.
        jumpTimes = jumpTimesSum;//角色跳次数
        flipAble = 1;//翻转解锁

        IsHurtFastFly = 0;//默认是0
        IsHurtFastFall = 0;//默认是0
        IsHurt = 0;//默认是0

        if (startDirection == 1)//初始角色朝向为右或左
        {
            transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            Direction1 = 1;
        }
        if (startDirection == -1)
        {
            transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
            Direction1 = -1;
        }
        MovingDirection = 1;//默认移动方向为1；
        // Every skill starts with full charges.
        DashNum = DashNumSum;//角色初始冲刺数量
        TKNum = TKNumSum;
        TUNum = TUNumSum;
        K1Num = K1NumSum;
        KJ1Num = KJ1NumSum;
        KJ2Num = KJ2NumSum;
        L1Num = L1NumSum;
        L2Num = L2NumSum;
        L3Num = L3NumSum;
        TLNum = TLNumSum;
        U1Num = U1NumSum;
        U2Num = U2NumSum;
        U3Num = U3NumSum;
        I1Num = I1NumSum;
        I2Num = I2NumSum;
        I3Num = I3NumSum;
        TINum = TINumSum;

        // Each recovery loop runs for the object's lifetime. Calling Start again would start a
        // second set of loops next to these.
        coDashCD = StartCoroutine(DashCDRecover());
        coTKCD = StartCoroutine(TKCDRecover());
        coTUCD = StartCoroutine(TUCDRecover());
        coK1CD = StartCoroutine(K1CDRecover());
        coKJ1CD = StartCoroutine(KJ1CDRecover());
        coKJ2CD = StartCoroutine(KJ2CDRecover());
        coL1CD = StartCoroutine(L1CDRecover());
        coL2CD = StartCoroutine(L2CDRecover());
        coL3CD = StartCoroutine(L3CDRecover());
        coTLCD = StartCoroutine(TLCDRecover());
        coU1CD = StartCoroutine(U1CDRecover());
        coU2CD = StartCoroutine(U2CDRecover());
        coU3CD = StartCoroutine(U3CDRecover());
        coI1CD = StartCoroutine(I1CDRecover());
        coI2CD = StartCoroutine(I2CDRecover());
        coI3CD = StartCoroutine(I3CDRecover());
        coTICD = StartCoroutine(TICDRecover());

        // Expects a hierarchy of GameController > container > character. Example: spawned directly
        // under the GameController, the grandparent check fails, GameController stays null and
        // targetMapPos is never set.
        if (transform.parent != null && transform.parent.parent != null && transform.parent.parent.gameObject.CompareTag("GameController"))
        {
            GameController = transform.parent.parent.gameObject;
            targetMapPos = GameController.GetComponent<GameControl>().Map.GetComponent<MapControl>().TargetMapPos.transform;
        }
    }
    /// <summary>
    /// 重置CD
    /// </summary>
    public void CDRecount()
    {
        // Stops all 17 recovery loops, so charges stop refilling at their current counts. Only
        // Start or a NumSubstract method starts a loop again.
        StopCoroutine(coDashCD);
        StopCoroutine(coTKCD);
        StopCoroutine(coTUCD);
        StopCoroutine(coK1CD);
        StopCoroutine(coKJ1CD);
        StopCoroutine(coKJ2CD);
        StopCoroutine(coL1CD);
        StopCoroutine(coL2CD);
        StopCoroutine(coL3CD);
        StopCoroutine(coTLCD);
        StopCoroutine(coU1CD);
        StopCoroutine(coU2CD);
        StopCoroutine(coU3CD);
        StopCoroutine(coI1CD);
        StopCoroutine(coI2CD);
        StopCoroutine(coI3CD);
        StopCoroutine(coTICD);
        coDashCD = null;
        coTKCD = null;
        coTUCD = null;
        coK1CD = null;
        coKJ1CD = null;
        coKJ2CD = null;
        coL1CD = null;
        coL2CD = null;
        coL3CD = null;
        coTLCD = null;
        coU1CD = null;
        coU2CD = null;
        coU3CD = null;
        coI1CD = null;
        coI2CD = null;
        coI3CD = null;
        coTICD = null;
    }
    /// <summary>
    /// 角色可运动；
    /// </summary>
    public int Moveable()
    {
        // Ground steering replaces horizontal velocity only while |vx| ≤ runSpeed, so faster
        // knockback or dash speed is left alone. Example: runSpeed 8 and vx 15 stay untouched
        // until vx falls to 8.
        if (isGround)//移动是地面
        {
            if (runSpeed * (-1) <= myRigidbody.velocity.x && myRigidbody.velocity.x <= runSpeed)//最大能移动的情况下
            {
                Vector2 PlayerVelocity = new Vector2(Direction * runSpeed, myRigidbody.velocity.y);
                myRigidbody.velocity = PlayerVelocity;
            }
        }
        else//移动是空中
        {
            // Air steering is allowed off walls, or on a wall once the fall has reached -10 or
            // faster.
            if ((!isWall && !isBodyWall) || myRigidbody.velocity.y <= -10) 
                //假如角色没有贴着墙面空中移动 或者在贴墙下落时达到最小速度时可以移动
        {
            // Slow or stopped in the air with input held, snap to full air speed. Example:
            // jumpMoveSpeed 10, vx 3, Direction -1 gives vx -10.
            if (Direction != 0 && jumpMoveSpeed * (-0.5f) <= myRigidbody.velocity.x && myRigidbody.velocity.x <= jumpMoveSpeed * 0.5f)//使角色在空中有赋予移动跳
        {
                Vector2 PlayerVelocity = new Vector2(Direction * jumpMoveSpeed,myRigidbody.velocity.y);
                myRigidbody.velocity = PlayerVelocity;
            }
            else if (Direction * myRigidbody.velocity.x > 0)
            {
                Vector2 PlayerVelocity = new Vector2(Direction * jumpMoveSpeed, myRigidbody.velocity.y);
                myRigidbody.velocity = PlayerVelocity;
            }
        else//在空中可降低横向移动速度
        {
                // No input, or input against fast motion, decays vx by 1% per frame. At 60 fps
                // this leaves about 55% after one second.
                Vector2 PlayerVelocity = new Vector2(myRigidbody.velocity.x * 0.99f, myRigidbody.velocity.y);
                myRigidbody.velocity = PlayerVelocity;
            }
        }
        }
       return 0;
    }
    /// <summary>
    /// 禁止角色移动
    /// <summary>
    public int StopMove()
    {
        // Only the horizontal part is zeroed, so gravity and jumps carry on.
        Vector2 PlayerVelocity = new Vector2(0.0f, myRigidbody.velocity.y);
        myRigidbody.velocity = PlayerVelocity;
        return 1;
    }
    /// <summary>
    /// 允许角色跳跃
    /// <summary>
    public int JumpAble()
    {
        // Overwritten by Jump on the next LateUpdate.
        jumpAble = 1;
        return 0;
    }
    /// <summary>
    /// 禁止角色跳跃
    /// <summary>
    public int JumpDisable()
    {
        jumpAble = 0;
        return 0;
    }
    /// <summary>
    /// 解锁角色翻转；
    /// </summary>
    public int FlipAble()
    {
        flipAble = 1;
        return 0;
    }
    /// <summary>
    /// 锁定角色翻转；
    /// </summary>
    public int FlipDisable()
    {
        flipAble = 0;
        return 0;
    }
    /// <summary>
    /// 角色切换至待机动作；
    /// <summary>
    public int GoToIdle()
    {
        // Unlocks turning and undoes Stop or a slowed animator before picking the next state.
        flipAble = 1;
        myAnim.speed = 1;
        // A lying character goes through GetUp. If it has no ground or wall contact, nothing new
        // plays.
        if (CheckAnimationIsPlaying("LieDown") == 1)//检查角色是ting在躺地上，如果是会让角色起来。
        {
            GetUp();
        }
        else if (isGround)
        {
            GotoAndPlay("idle");
        }
        else
        {
            GotoAndPlay("JumpFall");
        }
        return 0;
    }
    public int MoveX(float x)
    {
        // Signed by facing, so positive x always pushes forward.
        Vector2 PlayerVelocity = new Vector2(Direction1 * x, myRigidbody.velocity.y);
        myRigidbody.velocity = PlayerVelocity;
        return 1;
    }
    public int MoveY(float y)
    {
        Vector2 PlayerVelocity = new Vector2(myRigidbody.velocity.x, y);
        myRigidbody.velocity = PlayerVelocity;
        return 1;
    }
    public void MovePos()
    {
        // The destination is clamped to the camera bounds shrunk by 3 units on each side. Example:
        // MinCamPos.x -20 and TempPos.x -19 give -17. If the bounds are under 6 units wide, the
        // max checks run last and win.
        TempPosX = TempPos.position.x;
        TempPosY = TempPos.position.y;
        if (GameController != null)
        {
            if (GameController.GetComponent<GameControl>().Map != null)
            {
                if (GameController.GetComponent<GameControl>().Map.GetComponent<MapControl>().MinCamPos.position.x + 3 >= TempPosX)
                {
                    TempPosX = GameController.GetComponent<GameControl>().Map.GetComponent<MapControl>().MinCamPos.position.x + 3;
                }
                if (GameController.GetComponent<GameControl>().Map.GetComponent<MapControl>().MinCamPos.position.y + 3 >= TempPosY)
                {
                    TempPosY = GameController.GetComponent<GameControl>().Map.GetComponent<MapControl>().MinCamPos.position.y + 3;
                }
                if (GameController.GetComponent<GameControl>().Map.GetComponent<MapControl>().MaxCamPos.position.x - 3 <= TempPosX)
                {
                    TempPosX = GameController.GetComponent<GameControl>().Map.GetComponent<MapControl>().MaxCamPos.position.x - 3;
                }
                if (GameController.GetComponent<GameControl>().Map.GetComponent<MapControl>().MaxCamPos.position.y - 3 <= TempPosY)
                {
                    TempPosY = GameController.GetComponent<GameControl>().Map.GetComponent<MapControl>().MaxCamPos.position.y - 3;
                }
            }
        }
        // z is forced to 0 so the character stays on the 2D plane.
        transform.position = new Vector3(TempPosX, TempPosY, 0.0f);
    }
    public void MoveToTarget()
    {
        if (targetCharacter != null)
        {
            // The offset of TempPos from this character is added to the target's position.
            // Example: target (10,0), TempPos (2,1) and self (0,0) give (12,1). It is then clamped
            // like MovePos. Without a target nothing moves.
            TempPosX = targetCharacter.position.x + TempPos.position.x - transform.position.x;
            TempPosY = targetCharacter.position.y + TempPos.position.y - transform.position.y;
            if (GameController != null)
            {
                if (GameController.GetComponent<GameControl>().Map != null)
                {
                    if (GameController.GetComponent<GameControl>().Map.GetComponent<MapControl>().MinCamPos.position.x + 3 >= TempPosX)
                    {
                        TempPosX = GameController.GetComponent<GameControl>().Map.GetComponent<MapControl>().MinCamPos.position.x + 3;
                    }
                    if (GameController.GetComponent<GameControl>().Map.GetComponent<MapControl>().MinCamPos.position.y + 3 >= TempPosY)
                    {
                        TempPosY = GameController.GetComponent<GameControl>().Map.GetComponent<MapControl>().MinCamPos.position.y + 3;
                    }
                    if (GameController.GetComponent<GameControl>().Map.GetComponent<MapControl>().MaxCamPos.position.x - 3 <= TempPosX)
                    {
                        TempPosX = GameController.GetComponent<GameControl>().Map.GetComponent<MapControl>().MaxCamPos.position.x - 3;
                    }
                    if (GameController.GetComponent<GameControl>().Map.GetComponent<MapControl>().MaxCamPos.position.y - 3 <= TempPosY)
                    {
                        TempPosY = GameController.GetComponent<GameControl>().Map.GetComponent<MapControl>().MaxCamPos.position.y - 3;
                    }
                }
            }
            transform.position = new Vector3(TempPosX, TempPosY, 0.0f);
        }
    }
    /// <summary>
    /// 提高（X，Y）轴速度；
    /// <summary>
    public void addSpeed(float x, float y)
    {
        // Adds to the current velocity rather than replacing it; x is signed by facing.
        Vector2 PlayerVelocity = new Vector2(myRigidbody.velocity.x + Direction1 * x, myRigidbody.velocity.y + y);
        myRigidbody.velocity = PlayerVelocity;
    }
    /// <summary>
    /// 播放空中鳃马动作
    /// </summary>
    public int SetTK(string c)
    {
        // Every Set method follows this pattern. It plays state c only while a charge is left and
        // the skill's bool was set from input this frame, and it re-enables turning. It returns 0
        // whether or not anything played.
        if (TKNum> 0 && myAnim.GetBool("TK"))
        {
            flipAble = 1;
            GotoAndPlay(c);
        }
        return 0;
    }
    public int SetTU(string c)
    {
        // The TU bool is driven by the U1 button while airborne.
        if (TUNum> 0 && myAnim.GetBool("TU"))
        {
            flipAble = 1;
            GotoAndPlay(c);
        }
        return 0;
    }
    /// <summary>
    /// 播放K1动作帧图；
    /// </summary>
    public int SetAttack(string c)
    {
        if (K1Num > 0 && myAnim.GetBool("K1"))
        {
            flipAble = 1;//翻转开启
            GotoAndPlay(c);
        }
        return 0;
    }
    public int SetKJ1(string c)
    {
        if (KJ1Num > 0 && myAnim.GetBool("KJ1"))
        {
            flipAble = 1;
            GotoAndPlay(c);
        }
        return 0;
    }
    public int SetKJ2(string c)
    {
        if (KJ2Num > 0 && myAnim.GetBool("KJ2"))
        {
            flipAble = 1;
            GotoAndPlay(c);
        }
        return 0;
    }
    public int SetL1(string c)
    {
        if (L1Num > 0 && myAnim.GetBool("L1"))
        {
            flipAble = 1;
            GotoAndPlay(c);
        }
        return 0;
    }
    public int SetL2(string c)
    {
        if (L2Num > 0 && myAnim.GetBool("L2"))
        {
            flipAble = 1;
            GotoAndPlay(c);
        }
        return 0;
    }
    public int SetL3(string c)
    {
        if (L3Num > 0 && myAnim.GetBool("L3"))
        {
            flipAble = 1;
            GotoAndPlay(c);
        }
        return 0;
    }
    public int SetTL(string c)
    {
        // The TL bool is driven by the L1 button while airborne.
        if (TLNum > 0 && myAnim.GetBool("TL"))
        {
            flipAble = 1;
            GotoAndPlay(c);
        }
        return 0;
    }
    public int SetU1(string c)
    {
        if (U1Num > 0 && myAnim.GetBool("U1"))
        {
            flipAble = 1;
            GotoAndPlay(c);
        }
        return 0;
    }
    public int SetU2(string c)
    {
        if (U2Num > 0 && myAnim.GetBool("U2"))
        {
            flipAble = 1;
            GotoAndPlay(c);
        }
        return 0;
    }
    public int SetU3(string c)
    {
        if (U3Num > 0 && myAnim.GetBool("U3"))
        {
            flipAble = 1;
            GotoAndPlay(c);
        }
        return 0;
    }
    public int SetI1(string c)
    {
        if (I1Num > 0 && myAnim.GetBool("I1"))
        {
            flipAble = 1;
            GotoAndPlay(c);
        }
        return 0;
    }
    public int SetI2(string c)
    {
        if (I2Num > 0 && myAnim.GetBool("I2"))
        {
            flipAble = 1;
            GotoAndPlay(c);
        }
        return 0;
    }
    public int SetI3(string c)
    {
        if (I3Num > 0 && myAnim.GetBool("I3"))
        {
            flipAble = 1;
            GotoAndPlay(c);
        }
        return 0;
    }
    public int SetTI(string c)
    {
        // The TI bool is driven by the I1 button while airborne.
        if (TINum > 0 && myAnim.GetBool("TI"))
        {
            flipAble = 1;
            GotoAndPlay(c);
        }
        return 0;
    }
    /// <summary>
    /// 翻转角色X轴
    /// </summary>
    public int turnX()
    {
        // Only toggles facing. Flip applies the rotation again every frame, and with flipAble 1
        // and input held it sets Direction1 straight back from input.
        if (Direction1 == -1)
        {
            transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            Direction1 = 1;
        }
        else if (Direction1 == 1)
        {
            transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
            Direction1 = -1;
        }
        return 0;
    }
    /// <summary>
    /// 停止角色动画运行；
    /// </summary>
    public int Stop()
    {
        // Freezes the animator. GotoAndPlay and GoToIdle both set the speed back to 1.
        myAnim.speed = 0;
        return 0;
    }
    /// <summary>
    /// 播放动画；
    /// <summary>
    public int GotoAndPlay(string c)
    {
        // Every state change drops the CharacterStatistic super shield first. The speed reset to 1
        // then lets a frozen or slowed animator play the new state at normal rate.
        GetComponent<CharacterStatistic>().SuperShieldDelete();
        myAnim.speed = 1;
        myAnim.Play(c);
        return 0;
    }
    /// <summary>
    /// 改变动画播放速率；
    /// </summary>
    public int ChangeAnimSpeed(float n)
    {
        myAnim.speed = n;
        return 0;
    }

    /// <summary>
    /// `new WaitForSeconds` still names Unity's yield instruction, because new needs a type. The
    /// wait uses scaled game time, not the animator's speed.
    /// </summary>
    IEnumerator WaitForSeconds(float time, float m)
    {
        yield return new WaitForSeconds(time);
        myAnim.speed = m;
    }

    /// <summary>
    /// Example: n 0.1, time 0.5, m 1 plays at a tenth speed for half a second, then at normal
    /// speed. A GotoAndPlay during the wait resets the speed to 1 early.
    /// </summary>
    public int ChangeAnimSpeedForSeconds(float n, float time, float m)
    {
        myAnim.speed = n;
        co1 = StartCoroutine(WaitForSeconds(time, m));
        return 0;
    }
    IEnumerator WaitForSecondsTo(float time, string c)
    {
        // Playing through GotoAndPlay also drops the super shield when the delay ends.
        yield return new WaitForSeconds(time);
        GotoAndPlay(c);
    }
    public int WaitForSecondsToPlay(float time, string c)
    {
        co2 = StartCoroutine(WaitForSecondsTo(time, c));
        return 0;
    }
    public int StopWaitForSecondsToPlay()
    {
        // Safe to call with no pending timer; the handle is always cleared.
        if (co2 != null)
        {
            StopCoroutine(co2);
        }
        co2 = null;
        return 0;
    }
    
    IEnumerator WaitForSecondsToIdle(float time)
    {
        // IsHurt is raised at once and cleared when the wait ends. IsHurtToSetBoolFalse also
        // clears it earlier if a locomotion state shows.
        IsHurt = 1;
        yield return new WaitForSeconds(time);
        IsHurt = 0;
        if (isGround)
        {
            GotoAndPlay("idle");
        }
        else
        {
            GotoAndPlay("JumpFall");
        }
    }
    public int WaitForSecondsToPlayIdle(float time)
    {
        co3 = StartCoroutine(WaitForSecondsToIdle(time));
        return 0;
    }
    public int StopWaitForSecondsToPlayIdle()
    {
        // Stopping the timer does not reset IsHurt. It stays 1 until a locomotion state appears.
        if (co3 != null)
        {
            StopCoroutine(co3);
            co3 = null;
        }
        return 0;
    }

    /// <summary>
    /// Fires only if wall contact lasted the whole wait, because StayOnWallToJump cancels it when
    /// contact ends. It skips hurt and down states and then auto-jumps to jumpSpeed, picking the
    /// ground or air effect by contact.
    /// </summary>
    IEnumerator StayOnWall(float time)
    {
        yield return new WaitForSeconds(time);
        if (CheckAnimationIsPlaying("hurt") == 0 && CheckAnimationIsPlaying("HurtFly2") == 0 && CheckAnimationIsPlaying("HurtFly1") == 0 && CheckAnimationIsPlaying("LieDown") == 0 && CheckAnimationIsPlaying("die") == 0)
        {
            GotoAndPlay("jump");
            if(isGround || isBodyGround || isWall || isBodyWall)
            {
                GetComponent<EffectCharacter>().DoJumpEffect();
            }
            else
            {
                GetComponent<EffectCharacter>().DoJumpEffectAir();
            }
            Vector2 PlayerVelocity = new Vector2(myRigidbody.velocity.x, jumpSpeed);
            myRigidbody.velocity = PlayerVelocity;
        }
    }
    /// <summary>
    /// 让角色下降一段时间后跳
    /// </summary>
    private void StayOnWallToJump(float time)
    {
        // Called every frame with 4 s. The handle of a timer that already fired stays set until
        // contact ends, so it fires at most once per wall contact.
        if (isWall || isBodyWall)
        {
            if (coStayOnWall == null)
            {
                coStayOnWall = StartCoroutine(StayOnWall(time));
            }
        }
        else
        {
            if (coStayOnWall != null)
            {
                StopCoroutine(coStayOnWall);
                coStayOnWall = null;
            }
        }
    }
    /// <summary>
    /// 让角色落地播放动画
    /// </summary>
    IEnumerator StopHurtFly(float time)
    {
        // Re-checks both conditions after the wait, because the state or speed may have changed.
        // The ground impact effect plays only when the feet touch ground.
        yield return new WaitForSeconds(time);
        if (CheckAnimationIsPlaying("HurtFly2") == 1 || CheckAnimationIsPlaying("HurtFly1") == 1 || CheckAnimationIsPlaying("HittenDown") == 1)
        {
            if(Mathf.Abs(myRigidbody.velocity.y) <= 0.5)
            {
                GotoAndPlay("LieDown");
                if (isGround)
                {
                    GetComponent<EffectCharacter>().DoHitFloor2Effect();
                }
            }
        }
    }

    private void ToStopHurtFly(float time)
    {
        // Called every frame with 3 s. A character in a hurt-fly state with |vy| ≤ 0.5 for 3 s is
        // forced to LieDown. Any faster vertical motion, or leaving those states, cancels the
        // timer.
        if (CheckAnimationIsPlaying("HurtFly2") == 1 || CheckAnimationIsPlaying("HurtFly1") == 1 || CheckAnimationIsPlaying("HittenDown") == 1)
        {
            if (Mathf.Abs(myRigidbody.velocity.y) <= 0.5)
            {
                if (coStopHurtFly == null)
                {
                    coStopHurtFly = StartCoroutine(StopHurtFly(time));
                }
            }
            else
            {
                if (coStopHurtFly != null)
                {
                    StopCoroutine(coStopHurtFly);
                    coStopHurtFly = null;
                }
            }
        }
        else
        {
            if (coStopHurtFly != null)
            {
                StopCoroutine(coStopHurtFly);
                coStopHurtFly = null;
            }
        }
    }
    /// <summary>
    /// 检查是否正在播放动画？
    /// </summary>
    public int CheckAnimationIsPlaying(string c)
    {
        // Checks only the current state of layer 0, so during a transition it still reports the
        // state being left. The result is 1 or 0, not a bool.
        if (myAnim.GetCurrentAnimatorStateInfo(0).IsName(c))
        {
            return 1;
        }
        return 0;
    }
    /// <summary>
    /// 让角色在LieDown动画状态下起来
    /// </summary>
    public int GetUp()
    {
        // With no ground or wall contact this does nothing, so a character in the air keeps lying.
        if (isGround || isWall || isBodyGround || isBodyWall)
        {
            GotoAndPlay("GetUp");
        }
        return 0;
    }
    /// <summary>
    /// 使用Isntantiate函数；
    /// </summary>
    public int AddAttacker(int a)
    {
        // The index's text names the spawn-point child, for example 2 looks up
        // AttackerComponent/Position/2.
        string number = a.ToString();
        // IsMoveToTarget is read from the prefab, not from an instance. Without a target the spawn
        // stays at this character's own point.
        if (Attacker[a].GetComponent<Attacker>().IsMoveToTarget == false||transform.GetComponent<Control>().targetCharacter == null)
        {
            Attacker1[a] = Instantiate(Attacker[a],
        gameObject.transform.Find("AttackerComponent").Find("Position").Find(number).position,
        transform.rotation) ;
        }
        else
        {
            // The spawn point's offset from this character is moved onto the target. Example:
            // point (3,1), self (1,1), target (10,0) give (12,0).
            Attacker1[a] = Instantiate(Attacker[a],
        gameObject.transform.Find("AttackerComponent").Find("Position").Find(number).position - transform.position + targetCharacter.position,
        transform.rotation);
        }
        // Facing, team and owner are assigned after Instantiate returns, so the instance's Awake
        // has already run without them.
        Attacker1[a].GetComponent<Attacker>().Direction1 = Direction1;
        Attacker1[a].GetComponent<Attacker>().team = team;
        Attacker1[a].GetComponent<Attacker>().ParentCharacter = gameObject;
        return 0;

    }
    public int AddFire(int a)
    {
        string number = a.ToString();
        // Same spawn lookup as AddAttacker under FireComponent/Position, but always at this
        // character's own point.
        Fire1[a] = Instantiate(Fire[a],
        gameObject.transform.Find("FireComponent").Find("Position").Find(number).position,
        transform.rotation);
        Fire1[a].GetComponent<Fire>().Direction1 = Direction1;
        Fire1[a].GetComponent<Fire>().team = team;
        Fire1[a].GetComponent<Fire>().ParentCharacter = gameObject;
        return 0;

    }
    /// <summary>
    /// 减少角色蓝量值
    /// </summary>
    public int CostMp(float a)
    {
        // Mp is spent only when a GameController exists with MpOn. Example: Mp 5 and a 8 leave Mp
        // at 5, halt horizontal motion and return to idle, which cancels the skill.
        if(GameController != null && GameController.GetComponent<GameControl>().MpOn)
        {
            if (transform.GetComponent<CharacterStatistic>().Mp >= a)
            {
                transform.GetComponent<CharacterStatistic>().Mp -= a;
            }
            else
            {
                StopMove();
                GoToIdle();
            }
        }
        return 0;
    }
    /// <summary>
    /// 减少角色范围蓝量值
    /// </summary>
    public int CostFireMp(float a)
    {
        // Unlike CostMp this does not check GameController or MpOn, so FireMp is spent in every
        // mode.
        if (transform.GetComponent<CharacterStatistic>().FireMp >= a)
        {
            transform.GetComponent<CharacterStatistic>().FireMp -= a;
        }
        else
        {
            StopMove();
            GoToIdle();
        }
        return 0;
    }
    /// <summary>
    /// 回复角色魔力，不能超过最大魔力
    /// </summary>
    public int RecoverMp(float a)
    {
        // Clamped to MpSum. Example: Mp 90, MpSum 100 and a 20 give 100 instead of 110.
        if (transform.GetComponent<CharacterStatistic>().Mp + a <= transform.GetComponent<CharacterStatistic>().MpSum)
        {
            transform.GetComponent<CharacterStatistic>().Mp += a;
        }
        else
        {
            transform.GetComponent<CharacterStatistic>().Mp = transform.GetComponent<CharacterStatistic>().MpSum;
        }
        return 0;
    }

    /// <summary>
    /// Adds one charge per DashCD seconds until full. The loop keeps ticking at full, and
    /// DashNumSubstract restarts it, so each period counts from the latest use. Example: DashCD 2
    /// with uses at 0 s and 1.5 s returns charges at 3.5 s and 5.5 s.
    /// </summary>
    IEnumerator DashCDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(DashCD);
            if (DashNum < DashNumSum)
            {
                DashNum++;
            }
        }
    }
    /// <summary>
    /// Every loop below matches DashCDRecover with its own counter, maximum and period.
    /// </summary>
    IEnumerator TKCDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(TKCD);
            if (TKNum < TKNumSum)
            {
                TKNum++;
            }
        }
    }
    IEnumerator TUCDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(TUCD);
            if (TUNum < TUNumSum)
            {
                TUNum++;
            }
        }
    }
    IEnumerator K1CDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(K1CD);
            if (K1Num < K1NumSum)
            {
                K1Num++;
            }
        }
    }
    IEnumerator KJ1CDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(KJ1CD);
            if (KJ1Num < KJ1NumSum)
            {
                KJ1Num++;
            }
        }
    }
    IEnumerator KJ2CDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(KJ2CD);
            if (KJ2Num < KJ2NumSum)
            {
                KJ2Num++;
            }
        }
    }
    IEnumerator L1CDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(L1CD);
            if (L1Num < L1NumSum)
            {
                L1Num++;
            }
        }
    }
    IEnumerator L2CDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(L2CD);
            if (L2Num < L2NumSum)
            {
                L2Num++;
            }
        }
    }
    IEnumerator L3CDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(L3CD);
            if (L3Num < L3NumSum)
            {
                L3Num++;
            }
        }
    }
    IEnumerator TLCDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(TLCD);
            if (TLNum < TLNumSum)
            {
                TLNum++;
            }
        }
    }
    IEnumerator U1CDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(U1CD);
            if (U1Num < U1NumSum)
            {
                U1Num++;
            }
        }
    }
    IEnumerator U2CDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(U2CD);
            if (U2Num < U2NumSum)
            {
                U2Num++;
            }
        }
    }
    IEnumerator U3CDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(U3CD);
            if (U3Num < U3NumSum)
            {
                U3Num++;
            }
        }
    }
    IEnumerator I1CDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(I1CD);
            if (I1Num < I1NumSum)
            {
                I1Num++;
            }
        }
    }
    IEnumerator I2CDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(I2CD);
            if (I2Num < I2NumSum)
            {
                I2Num++;
            }
        }
    }
    IEnumerator I3CDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(I3CD);
            if (I3Num < I3NumSum)
            {
                I3Num++;
            }
        }
    }
    IEnumerator TICDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(TICD);
            if (TINum < TINumSum)
            {
                TINum++;
            }
        }
    }
    // Update is called once per frame
    public void LateUpdate()
    {
        // Order matters. Flip reads input before CommonMoveable and Run use Direction. Contact
        // flags refresh only at CheckGetGrounded, after the movement, jump and hurt steps.
        // IsHurtToSetBoolFalse runs after the skill steps so it can override their bools.
        Flip();
        CommonMoveable();
        Run();
        DoJumpStop();
        Jump();
        Fall();
        StayOnWallToJump(4f);
        ToStopHurtFly(3f);
        HurtFall();
        HurtFlyToLieDown();
        CheckGetGrounded();
        CollidersControl();
        Idle();
        Dash();
        TK();
        TU();
        K1();
        KJ1();
        KJ2();
        L1();
        L2();
        L3();
        TL();
        U1();
        U2();
        U3();
        I1();
        I2();
        I3();
        TI();
        O1();
        IsHurtToSetBoolFalse();
        // Turns the through-collider back on every frame if something disabled it. It has no
        // effect on an inactive GameObject.
        if (myBodyThrough.isActiveAndEnabled == false)
        {
            myBodyThrough.enabled = true;
        }
        // Pins z to 0 after everything else, including MoveToBornPlace, which copies the spawn
        // point's z.
        if (transform.position.z != 0)
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, 0);
        }
    }
    private void CollidersControl()
    {
        // While touching friends myBody becomes a trigger, so allies overlap instead of pushing
        // each other.
        if (CharacterBody.GetComponent<CharacterBody>().isTouchingFriends == 1)
        {
            myBody.isTrigger = true;
        }
        else
        {
            myBody.isTrigger = false;
        }
    }
    /// <summary>
    /// 让角色播放Idle动作；
    /// </summary>
    public void Idle()
    {
        if (isGround)
        {
            myAnim.SetBool("Idle", true);
        }
        else
        {
            myAnim.SetBool("Idle", false);
        }
    }
    public void CommonMoveable()
    {
        // Input steering applies only in the four locomotion states. Attack and hurt states keep
        // whatever velocity their own code set, and the hurt speed flags are cleared here.
        if (CheckAnimationIsPlaying("idle") == 1 || CheckAnimationIsPlaying("run") == 1 || CheckAnimationIsPlaying("jump") == 1 || CheckAnimationIsPlaying("JumpFall") == 1)
        {
            Moveable();
            IsHurtFastFall = 0;
            IsHurtFastFly = 0;
        }
        // The ±0.1 dead zone keeps the last direction while nearly stopped.
        if (myRigidbody.velocity.x > 0.1f)
        {
            MovingDirection = 1;
        }
        else if (myRigidbody.velocity.x < -0.1f)
        {
            MovingDirection = -1;
        }
    }
    /// <summary>
    /// 当触碰到地面、平台时。设置isGround为1；
    /// </summary>
    public void CheckGetGrounded()
    {
        // Both Ground and Floor layers count as standing. Only Floor allows dropping through in
        // Jump.
        if (myFeet.IsTouchingLayers(LayerMask.GetMask("Ground")) || myFeet.IsTouchingLayers(LayerMask.GetMask("Floor")))
        {
            isGround = true;
        }
        else
        {
            isGround = false;
        }
        if (myFeet.IsTouchingLayers(LayerMask.GetMask("Wall")))
        {
            isWall = true;
        }
        else
        {
            isWall = false;
        }
        //假如角色身体在地面和平台上，isBodyGround =true；
        if (bdBody.IsTouchingLayers(LayerMask.GetMask("Ground")) || myBody.IsTouchingLayers(LayerMask.GetMask("Ground")) || myBodyThrough.IsTouchingLayers(LayerMask.GetMask("Ground")) || bdBody.IsTouchingLayers(LayerMask.GetMask("Floor")) || myBody.IsTouchingLayers(LayerMask.GetMask("Floor")) || myBodyThrough.IsTouchingLayers(LayerMask.GetMask("Floor")))
        {
            isBodyGround = true;
        }
        else
        {
            isBodyGround = false;
        }
        // Any of the three body colliders on the Wall layer counts as body-to-wall contact.
        if (bdBody.IsTouchingLayers(LayerMask.GetMask("Wall")) || myBody.IsTouchingLayers(LayerMask.GetMask("Wall")) || myBodyThrough.IsTouchingLayers(LayerMask.GetMask("Wall")))
        {
            isBodyWall = true;
        }
        else
        {
            isBodyWall = false;
        }
        
    }
    /// <summary>
    /// 让角色翻转
    /// </summary>
    public void Flip()
    {
        if (flipAble == 1)
        {
            // Only ±1 change facing. At 0 the old facing stays.
            Direction = GetComponent<InputManagerCharacter>().Horizontal;
            if (Direction == 1)
            {
                Direction1 = 1;
            }
            if (Direction == -1)
            {
                Direction1 = -1;
            }
        }
        // The rotation is reapplied even while locked, so the facing always matches Direction1.
        if (Direction1 == 1)
        {
            transform.rotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
        }
      if (Direction1 == -1)
        {
            transform.rotation = Quaternion.Euler(0.0f, 180.0f, 0.0f);
        }
    }
    /// <summary>
    /// 让角色Run动作
    /// </summary>
    public void Run()
    {
        // Set from input alone, even in the air or while turning is locked.
        if (Direction != 0)
        {
            myAnim.SetBool("Run", true);
        }
        else
        {
            myAnim.SetBool("Run", false);
        }
    }
    /// <summary>
    /// 让角色跳跃
    /// </summary>
    public void Jump()
    {

        // Jumping is allowed only from the four locomotion states. This overrides JumpAble and
        // JumpDisable every frame.
        if (CheckAnimationIsPlaying("idle") == 1 || CheckAnimationIsPlaying("jump") == 1 || CheckAnimationIsPlaying("JumpFall") == 1 || CheckAnimationIsPlaying("run") == 1)
        {
            jumpAble = 1;
        }
        else
        {
            jumpAble = 0;
        }
        // Ends a drop-through once the feet reach the Ground layer; Floor is ignored so the fall
        // continues through platforms.
        if (CheckAnimationIsPlaying("downstairs") == 1 && myFeet.IsTouchingLayers(LayerMask.GetMask("Ground")))
        {
            GetComponent<EffectCharacter>().DoJumpStopEffect();
            GotoAndPlay("JumpStop");
        }
        // Down plus jump on a Floor platform starts a drop-through instead of a jump in that
        // frame.
        if (GetComponent<InputManagerCharacter>().Vertical < 0 && GetComponent<InputManagerCharacter>().Jump == 1)//地面不是平地的话；
        {
            if ((CheckAnimationIsPlaying("idle") == 1 || CheckAnimationIsPlaying("jump") == 1 || CheckAnimationIsPlaying("JumpFall") == 1) && myFeet.IsTouchingLayers(LayerMask.GetMask("Floor")))//角色在地面状态 跳键在下 按跳键
            {
                GotoAndPlay("downstairs");
            }
        }
        else if (GetComponent<InputManagerCharacter>().Jump == 1 && jumpTimes > 0 && jumpAble == 1 && myRigidbody.velocity.y<= jumpSpeed/4)
        {
            // Reached only when vy ≤ jumpSpeed/4, so a rising character cannot jump again at once.
            // Example: jumpSpeed 20 allows the next jump once vy drops to 5.
            myAnim.SetBool("Jump", true); 
            GotoAndPlay("jump");
            if (isGround || isWall)
            {
                GetComponent<EffectCharacter>().DoJumpEffect();
            }
            else
            {
                GetComponent<EffectCharacter>().DoJumpEffectAir();
            }
            Vector2 PlayerVelocity = new Vector2(myRigidbody.velocity.x, jumpSpeed);
            // Vector2.up multiplies component-wise, giving (0, jumpSpeed), so every jump also
            // zeroes horizontal speed.
            myRigidbody.velocity = Vector2.up * PlayerVelocity;

            // Spent here and refilled only in Fall.
            jumpTimes--;
        }
    }
    public void Fall()
    {
        // A vy of exactly 0 leaves both bools as they were. Ground contact below overrides both.
        if (myRigidbody.velocity.y < 0)
        {
            myAnim.SetBool("Jump", false);
            myAnim.SetBool("Fall", true);
        }
        if (myRigidbody.velocity.y > 0)
        {
            myAnim.SetBool("Jump", true);
            myAnim.SetBool("Fall", false);
        }
        if (isGround)
        {
            myAnim.SetBool("Jump", false);
            myAnim.SetBool("Fall", false);
        }
        // Refilled only when not rising, so the upward velocity on the frame of a jump does not
        // refill the jump just spent.
        if (isGround || isBodyGround)
        {
            if (myRigidbody.velocity.y <= 0)
            {
                jumpTimes = jumpTimesSum;
            }
        }
    }
    public void DoJumpStop()//让角色播放落地动画
    {
        // Landing from JumpFall plays the heavy JumpStop when every jump was used or the fall was
        // faster than -20. Otherwise it goes to idle or run by input.
        if (isGround && CheckAnimationIsPlaying("JumpFall") == 1)
        {
            if (jumpTimes == 0 || myRigidbody.velocity.y < -20)
            {
                GetComponent<EffectCharacter>().DoJumpStopEffect();
                GotoAndPlay("JumpStop");
            }
            else if (Direction == 0)
            {
                GetComponent<EffectCharacter>().DoJumpStopEffect();
                GotoAndPlay("idle");
            }
            else
            {
                GetComponent<EffectCharacter>().DoJumpStopEffect();
                GotoAndPlay("run");
            }
        }
    }
    public void HurtFall()
    {
        // A vy of exactly -10 in the air keeps the previous bool.
        if (isGround == false)
        {
            if (myRigidbody.velocity.y < -10)
            {
                myAnim.SetBool("HurtFall", true);
            }
            if (myRigidbody.velocity.y > -10)
            {
                myAnim.SetBool("HurtFall", false);
            }
        }
        else if (isGround == true)
        {
            myAnim.SetBool("HurtFall", false);
        }
    }
    /// <summary>
    /// 在损伤状态下，假如在高速状态下碰到墙壁或者落地，可让角色顺便倒地。
    /// </summary>
    public void HurtFlyToLieDown()
    {
            // On contact with vy ≤ 1, these hurt states end in LieDown. IsHurtFastFall picks the
            // heavy floor effect and is then cleared. The wall effect needs both IsHurtFastFly and
            // body-to-wall contact.
            if (CheckAnimationIsPlaying("HurtFly1") == 1 || CheckAnimationIsPlaying("HittenDown") == 1)
            {
                if ((isGround || isWall || isBodyWall) && myRigidbody.velocity.y <= 1)
                {
                    if (IsHurtFastFall == 1)
                    {
                        if (isGround)
                        {
                            GetComponent<EffectCharacter>().DoHitFloorHeavyEffect();
                        }
                        if (IsHurtFastFly == 1)
                        {
                            if (isBodyWall)
                            {
                                GetComponent<EffectCharacter>().DoHitWallEffect();
                            }
                        }
                        GotoAndPlay("LieDown");
                        IsHurtFastFall = 0;
                    }
                    else
                    {
                        if (isGround)
                        {
                            GetComponent<EffectCharacter>().DoHitFloor1Effect();
                        }
                        if (IsHurtFastFly == 1)
                        {
                            if (isBodyWall)
                            {
                                GetComponent<EffectCharacter>().DoHitWallEffect();
                            }
                        }
                        GotoAndPlay("LieDown");
                    }
                }
            }
            else if (CheckAnimationIsPlaying("HurtFly2") == 1)
            {
                if ((isGround || isWall || isBodyWall) && myRigidbody.velocity.y <= 1)
                {
                    if (IsHurtFastFall == 1)
                    {
                        if (isGround)
                        {
                            GetComponent<EffectCharacter>().DoHitFloorHeavyEffect();
                        }
                        if (IsHurtFastFly == 1)
                        {
                            if (isBodyWall)
                            {
                                GetComponent<EffectCharacter>().DoHitWallEffect();
                            }
                        }
                        GotoAndPlay("LieDown");
                        IsHurtFastFall = 0;
                    }
                    else
                    {
                        if (isGround)
                        {
                            GetComponent<EffectCharacter>().DoHitFloor2Effect();
                        }
                        if (IsHurtFastFly == 1)
                        {
                            if (isBodyWall)
                            {
                                GetComponent<EffectCharacter>().DoHitWallEffect();
                            }
                        }
                        GotoAndPlay("LieDown");
                    }
                }
            }




        // A fast-flying hurt body that hits Wall or AirWall calls BeenHurt again with a horizontal
        // term of -Direction1*MovingDirection*25 and vy+30. Example: Direction1 1 and
        // MovingDirection 1 give -25.
        if (IsHurtFastFly == 1)
        {
            if (CheckAnimationIsPlaying("hurt") == 1 || CheckAnimationIsPlaying("HurtFly2") == 1 || CheckAnimationIsPlaying("HurtFly1") == 1 || CheckAnimationIsPlaying("HittenDown") == 1) //"hurt" "HurtFly2" "HurtFly1" "HittenDown"
            {
                if (bdBody.IsTouchingLayers(LayerMask.GetMask("Wall")) || bdBody.IsTouchingLayers(LayerMask.GetMask("AirWall")))
                {
                    GetComponent<EffectCharacter>().DoHitWallEffect();
                    GetComponent<CharacterStatistic>().BeenHurt(50, 50, 0, 2, 0, -Direction1 * MovingDirection * 25, myRigidbody.velocity.y + 30, -Direction1 * MovingDirection * 25, myRigidbody.velocity.y + 30);
                }
            }
        }
    }
    /// <summary>
    /// 角色执行Dash动作
    /// </summary>
    private void Dash()
    {
        // The bool can go true only while a charge remains. Spending it is left to
        // DashNumSubstract.
        if (DashNum > 0)
        {

            if (GetComponent<InputManagerCharacter>().Dash == 1)
            {
                myAnim.SetBool("Dash", true);
            }
            else
            {
                myAnim.SetBool("Dash", false);
            }
        }
        else
        {
            myAnim.SetBool("Dash", false);
        }
    }
    /// <summary>
    /// 混沌模式下CD机制下使角色Dash数量减少
    /// </summary>
    public void DashNumSubstract(int a)
    {
        // Charges are spent only when a GameController exists with CDOn; otherwise dashes are
        // unlimited. With too few charges nothing is spent and GoToIdle cancels the action.
        if (GameController != null && GameController.GetComponent<GameControl>().CDOn)
        {
            if (DashNum >= a)
            {
                DashNum -= a;
                // Restarting the loop makes the next refill a full DashCD after this use. Example:
                // DashCD 2 and a use at 1.9 s of a cycle refill at 3.9 s, not 2 s.
                StopCoroutine(coDashCD);
                coDashCD = StartCoroutine(DashCDRecover());
            }
            else
            {
                GoToIdle();
            }
        }
    }
    /// <summary>
    /// 让角色执行TK动作
    /// </summary>
    private void TK()
    {
        if (TKNum > 0)
        {

            // Shares the K1 button with K1, so in the air both bools can be true at once.
            if (GetComponent<InputManagerCharacter>().K1 == 1 && isGround == false)
            {
                myAnim.SetBool("TK", true);
            }
            else
            {
                myAnim.SetBool("TK", false);
            }
        }
        else
        {
            myAnim.SetBool("TK", false);
        }
    }
    /// <summary>
    /// 使角色TK数量减少
    /// </summary>
    public void TKNumSubstract(int a)
    {
        if (GameController != null && GameController.GetComponent<GameControl>().CDOn)
        {
            if (TKNum >= a)
            {
                TKNum -= a;
                StopCoroutine(coTKCD);
                coTKCD = StartCoroutine(TKCDRecover());
            }
            else
            {
                GoToIdle();
            }
        }
    }

    private void TU()
    {
        if (TUNum > 0)
        {

            // Driven by the U1 button in the air, so it can be true together with the U1 bool.
            if (GetComponent<InputManagerCharacter>().U1 == 1 && isGround == false)
            {
                myAnim.SetBool("TU", true);
            }
            else
            {
                myAnim.SetBool("TU", false);
            }
        }
        else
        {
            myAnim.SetBool("TU", false);
        }
    }
    public void TUNumSubstract(int a)
    {
        if (GameController != null && GameController.GetComponent<GameControl>().CDOn)
        {
            if (TUNum >= a)
            {
                TUNum -= a;
                StopCoroutine(coTUCD);
                coTUCD = StartCoroutine(TUCDRecover());
            }
            else
            {
                GoToIdle();
            }
        }
    }

    /// <summary>
    /// 角色执行K1动作；
    /// </summary>
    private void K1()
    {
        if (K1Num > 0)
        {

            if (GetComponent<InputManagerCharacter>().K1 == 1)
            {
                myAnim.SetBool("K1", true);
            }
            else
            {
                myAnim.SetBool("K1", false);
            }
        }
        else
        {
            myAnim.SetBool("K1", false);
        }
    }
    public void K1NumSubstract(int a)
    {
        if (GameController != null && GameController.GetComponent<GameControl>().CDOn)
        {
            if (K1Num >= a)
            {
                K1Num -= a;
                StopCoroutine(coK1CD);
                coK1CD = StartCoroutine(K1CDRecover());
            }
            else
            {
                GoToIdle();
            }
        }
    }

    /// <summary>
    /// 角色执行KJ1动作
    /// </summary>
    private void KJ1()
    {
        if (KJ1Num > 0)
        {

            if (GetComponent<InputManagerCharacter>().KJ1 == 1)
            {
                myAnim.SetBool("KJ1", true);
            }
            else
            {
                myAnim.SetBool("KJ1", false);
            }
        }
        else
        {
            myAnim.SetBool("KJ1", false);
        }
    }

    public void KJ1NumSubstract(int a)
    {
        if (GameController != null && GameController.GetComponent<GameControl>().CDOn)
        {
            if (KJ1Num >= a)
            {
                KJ1Num -= a;
                StopCoroutine(coKJ1CD);
                coKJ1CD = StartCoroutine(KJ1CDRecover());
            }
            else
            {
                GoToIdle();
            }
        }
    }
    /// <summary>
    /// 角色执行KJ2动作
    /// </summary>
    private void KJ2()
    {
        if (KJ2Num > 0)
        {

            if (GetComponent<InputManagerCharacter>().KJ2 == 1)
            {
                myAnim.SetBool("KJ2", true);
            }
            else
            {
                myAnim.SetBool("KJ2", false);
            }
        }
        else
        {
            myAnim.SetBool("KJ2", false);
        }
    }

    public void KJ2NumSubstract(int a)
    {
        if (GameController != null && GameController.GetComponent<GameControl>().CDOn)
        {
            if (KJ2Num >= a)
            {
                KJ2Num -= a;
                StopCoroutine(coKJ2CD);
                coKJ2CD = StartCoroutine(KJ2CDRecover());
            }
            else
            {
                GoToIdle();
            }
        }
    }

    /// <summary>
    /// 角色执行L1动作；
    /// </summary>
    private void L1()
    {
        // Mp is only checked here, not spent. The bool stays false while Mp is below L1Mp, even
        // with the button held.
        if (L1Num > 0 && GetComponent<CharacterStatistic>().Mp >= L1Mp)
        {

            if (GetComponent<InputManagerCharacter>().L1 == 1)
            {
                myAnim.SetBool("L1", true);
            }
            else
            {
                myAnim.SetBool("L1", false);
            }
        }
        else
        {
            myAnim.SetBool("L1", false);
        }
    }
    public void L1NumSubstract(int a)
    {
        if (GameController != null && GameController.GetComponent<GameControl>().CDOn)
        {
            if (L1Num >= a)
            {
                L1Num -= a;
                StopCoroutine(coL1CD);
                coL1CD = StartCoroutine(L1CDRecover());
            }
            else
            {
                GoToIdle();
            }
        }
    }

    /// <summary>
    /// 角色执行L2动作
    /// </summary>
    private void L2()
    {
        if (L2Num > 0 && GetComponent<CharacterStatistic>().Mp >= L2Mp)
        {

            if (GetComponent<InputManagerCharacter>().L2 == 1)
            {
                myAnim.SetBool("L2", true);
            }
            else
            {
                myAnim.SetBool("L2", false);
            }
        }
        else
        {
            myAnim.SetBool("L2", false);
        }
    }

    public void L2NumSubstract(int a)
    {
        if (GameController != null && GameController.GetComponent<GameControl>().CDOn)
        {
            if (L2Num >= a)
            {
                L2Num -= a;
                StopCoroutine(coL2CD);
                coL2CD = StartCoroutine(L2CDRecover());
            }
            else
            {
                GoToIdle();
            }
        }
    }
    /// <summary>
    /// 角色执行L3动作
    /// </summary>
    private void L3()
    {
        if (L3Num > 0 && GetComponent<CharacterStatistic>().Mp >= L3Mp)
        {

            if (GetComponent<InputManagerCharacter>().L3 == 1)
            {
                myAnim.SetBool("L3", true);
            }
            else
            {
                myAnim.SetBool("L3", false);
            }
        }
        else
        {
            myAnim.SetBool("L3", false);
        }
    }

    public void L3NumSubstract(int a)
    {
        if (GameController != null && GameController.GetComponent<GameControl>().CDOn)
        {
            if (L3Num >= a)
            {
                L3Num -= a;
                StopCoroutine(coL3CD);
                coL3CD = StartCoroutine(L3CDRecover());
            }
            else
            {
                GoToIdle();
            }
        }
    }

    private void TL()
    {
        if (TLNum > 0 && GetComponent<CharacterStatistic>().Mp >= TLMp)
        {

            // Shares the L1 button with L1 while airborne, and needs TLMp.
            if (GetComponent<InputManagerCharacter>().L1 == 1 && isGround == false)
            {
                myAnim.SetBool("TL", true);
            }
            else
            {
                myAnim.SetBool("TL", false);
            }
        }
        else
        {
            myAnim.SetBool("TL", false);
        }
    }
    public void TLNumSubstract(int a)
    {
        if (GameController != null && GameController.GetComponent<GameControl>().CDOn)
        {
            if (TLNum >= a)
            {
                TLNum -= a;
                StopCoroutine(coTLCD);
                coTLCD = StartCoroutine(TLCDRecover());
            }
            else
            {
                GoToIdle();
            }
        }
    }

    private void U1()
    {
        if (U1Num > 0)
        {

            if (GetComponent<InputManagerCharacter>().U1 == 1)
            {
                myAnim.SetBool("U1", true);
            }
            else
            {
                myAnim.SetBool("U1", false);
            }
        }
        else
        {
            myAnim.SetBool("U1", false);
        }
    }

    public void U1NumSubstract(int a)
    {
        if (GameController != null && GameController.GetComponent<GameControl>().CDOn)
        {
            if (U1Num >= a)
            {
                U1Num -= a;
                StopCoroutine(coU1CD);
                coU1CD = StartCoroutine(U1CDRecover());
            }
            else
            {
                GoToIdle();
            }
        }
    }
    private void U2()
    {
        if (U2Num > 0)
        {

            if (GetComponent<InputManagerCharacter>().U2 == 1)
            {
                myAnim.SetBool("U2", true);
            }
            else
            {
                myAnim.SetBool("U2", false);
            }
        }
        else
        {
            myAnim.SetBool("U2", false);
        }
    }

    public void U2NumSubstract(int a)
    {
        if (GameController != null && GameController.GetComponent<GameControl>().CDOn)
        {
            if (U2Num >= a)
            {
                U2Num -= a;
                StopCoroutine(coU2CD);
                coU2CD = StartCoroutine(U2CDRecover());
            }
            else
            {
                GoToIdle();
            }
        }
    }

    private void U3()
    {
        if (U3Num > 0)
        {

            if (GetComponent<InputManagerCharacter>().U3 == 1)
            {
                myAnim.SetBool("U3", true);
            }
            else
            {
                myAnim.SetBool("U3", false);
            }
        }
        else
        {
            myAnim.SetBool("U3", false);
        }
    }

    public void U3NumSubstract(int a)
    {
        if (GameController != null && GameController.GetComponent<GameControl>().CDOn)
        {
            if (U3Num >= a)
            {
                U3Num -= a;
                StopCoroutine(coU3CD);
                coU3CD = StartCoroutine(U3CDRecover());
            }
            else
            {
                GoToIdle();
            }
        }
    }

    private void I1()
    {
        // Needs a charge, Mp at or above I1Mp and FireMp at or above I1FireMp before the button
        // counts.
        if (I1Num > 0 && GetComponent<CharacterStatistic>().Mp >= I1Mp && GetComponent<CharacterStatistic>().FireMp >= I1FireMp)
        {

            if (GetComponent<InputManagerCharacter>().I1 == 1)
            {
                myAnim.SetBool("I1", true);
            }
            else
            {
                myAnim.SetBool("I1", false);
            }
        }
        else
        {
            myAnim.SetBool("I1", false);
        }
    }

    public void I1NumSubstract(int a)
    {
        if (GameController != null && GameController.GetComponent<GameControl>().CDOn)
        {
            if (I1Num >= a)
            {
                I1Num -= a;
                StopCoroutine(coI1CD);
                coI1CD = StartCoroutine(I1CDRecover());
            }
            else
            {
                GoToIdle();
            }
        }
    }
    private void I2()
    {
        if (I2Num > 0 && GetComponent<CharacterStatistic>().Mp >= I2Mp && GetComponent<CharacterStatistic>().FireMp >= I2FireMp)
        {

            if (GetComponent<InputManagerCharacter>().I2 == 1)
            {
                myAnim.SetBool("I2", true);
            }
            else
            {
                myAnim.SetBool("I2", false);
            }
        }
        else
        {
            myAnim.SetBool("I2", false);
        }
    }

    public void I2NumSubstract(int a)
    {
        if (GameController != null && GameController.GetComponent<GameControl>().CDOn)
        {

            if (I2Num >= a)
            {
                I2Num -= a;
                StopCoroutine(coI2CD);
                coI2CD = StartCoroutine(I2CDRecover());
            }
            else
            {
                GoToIdle();
            }
        }
    }

    private void I3()
    {
        if (I3Num > 0 && GetComponent<CharacterStatistic>().Mp >= I3Mp && GetComponent<CharacterStatistic>().FireMp >= I3FireMp)
        {

            if (GetComponent<InputManagerCharacter>().I3 == 1)
            {
                myAnim.SetBool("I3", true);
            }
            else
            {
                myAnim.SetBool("I3", false);
            }
        }
        else
        {
            myAnim.SetBool("I3", false);
        }
    }

    public void I3NumSubstract(int a)
    {
        if (GameController != null && GameController.GetComponent<GameControl>().CDOn)
        {

            if (I3Num >= a)
            {
                I3Num -= a;
                StopCoroutine(coI3CD);
                coI3CD = StartCoroutine(I3CDRecover());
            }
            else
            {
                GoToIdle();
            }
        }
    }

    private void TI()
    {
        if (TINum > 0)
        {

            // Shares the I1 button with I1 while airborne. The Mp and FireMp checks sit inside the
            // input test.
            if (GetComponent<InputManagerCharacter>().I1 == 1 && isGround == false && GetComponent<CharacterStatistic>().Mp >= TIMp && GetComponent<CharacterStatistic>().FireMp >= TIFireMp)
            {
                myAnim.SetBool("TI", true);
            }
            else
            {
                myAnim.SetBool("TI", false);
            }
        }
        else
        {
            myAnim.SetBool("TI", false);
        }
    }
    public void TINumSubstract(int a)
    {
        if (GameController != null && GameController.GetComponent<GameControl>().CDOn)
        {
            if (TINum >= a)
            {
                TINum -= a;
                StopCoroutine(coTICD);
                coTICD = StartCoroutine(TICDRecover());
            }
            else
            {
                GoToIdle();
            }
        }
    }
    /// <summary>
    /// 角色执行O1动作（质疑）
    /// </summary>
    private void O1()
    {
        // Has no charge or cost, so the bool follows the button every frame.
        if (GetComponent<InputManagerCharacter>().O1 == 1)
        {
            myAnim.SetBool("O1", true);
        }
        else
        {
            myAnim.SetBool("O1", false);
        }
    }

    /// <summary>
    /// 角色移动至出生地。
    /// </summary>
    public void MoveToBornPlace()
    {
        // Finds the map by the "Map" tag and the spawn point CharacterPosition/TeamN. A team
        // outside 1 to 4, or a missing TeamN child, leaves the position unchanged.
        if (team == 1)
        {
            if (GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team1") != null)
            {
                // Copies the full position including z. LateUpdate then pins z to 0.
                transform.position = new Vector3(GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team1").position.x, GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team1").position.y, GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team1").position.z);
            }
        }
        if (team == 2)
        {
            if (GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team2") != null)
            {
                transform.position = new Vector3(GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team2").position.x, GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team2").position.y, GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team2").position.z);
            }
        }
        if (team == 3)
        {
            if (GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team3") != null)
            {
                transform.position = new Vector3(GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team3").position.x, GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team3").position.y, GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team3").position.z);
            }
        }
        if (team == 4)
        {
            if (GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team4") != null)
            {
                transform.position = new Vector3(GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team4").position.x, GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team4").position.y, GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team4").position.z);
            }

        }
    }
    /// <summary>
    /// 让角色受伤后动作不会循环。
    /// </summary>
    private void IsHurtToSetBoolFalse()
    {
        // Any locomotion state ends the hurt lock, even before the WaitForSecondsToIdle timer
        // finishes.
        if(CheckAnimationIsPlaying("idle") == 1|| CheckAnimationIsPlaying("run") == 1 || CheckAnimationIsPlaying("jump") == 1 || CheckAnimationIsPlaying("JumpFall") == 1)
        {
            IsHurt = 0;
        }
        // Runs after every skill step, so while hurt the button presses of this frame cannot leave
        // a skill bool set. The Dash and O1 bools are not in this list.
        if (IsHurt == 1)
        {
            myAnim.SetBool("TK", false);
            myAnim.SetBool("TU", false);
            myAnim.SetBool("K1", false);
            myAnim.SetBool("KJ1", false);
            myAnim.SetBool("KJ2", false);
            myAnim.SetBool("L1", false);
            myAnim.SetBool("L2", false);
            myAnim.SetBool("L3", false);
            myAnim.SetBool("TL", false);
            myAnim.SetBool("U1", false);
            myAnim.SetBool("U2", false);
            myAnim.SetBool("U3", false);
            myAnim.SetBool("I1", false);
            myAnim.SetBool("I2", false);
            myAnim.SetBool("I3", false);
            myAnim.SetBool("TI", false);
        }
    }
}
