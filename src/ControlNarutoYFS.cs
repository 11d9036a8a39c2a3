/*
 * Runs the body of a timed AI fighter: movement, jumps, animation states and two skills with
 * limited charges, all on one Rigidbody2D and Animator. Each LateUpdate reads the
 * InputManagerNarutoYFS on the same object, sets velocity and Animator bools, and switches states
 * by name. Start must run first: it caches the colliders, starts a lifetime timer that forces
 * death after StayTime, and starts two loops that refill K1 and K2 charges. The public
 * int-returning methods change speed, facing, animation or timers only when called from elsewhere.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Cinemachine;

public class ControlNarutoYFS : MonoBehaviour
{
    /// <summary>
    /// Seconds the fighter lives before WaitForSecondsToDie sets health to 0.
    /// </summary>
    public float StayTime;
    /// <summary>
    /// healthSum is copied into health in Start. BdBodyNarutoYFS lowers health, and death plays
    /// once it is 0 or below.
    /// </summary>
    public float healthSum, health;
    /// <summary>
    /// Only 1 (face right) and -1 (rotated 180 degrees about Y) have an effect in Start; any other
    /// value leaves rotation and Direction1 unchanged.
    /// </summary>
    public int startDirection;
    /// <summary>
    /// Direction is the raw horizontal input (-1, 0 or 1) and scales speed. Direction1 is the
    /// facing: it keeps the last nonzero Direction and gives MoveX its sign.
    /// </summary>
    public int Direction,Direction1;
    public float runSpeed,jumpSpeed;// move speed,jump speed
    /// <summary>
    /// Horizontal speed used while airborne; see Moveable.
    /// </summary>
    public float jumpMoveSpeed;
    public float downStairTime;
    Rigidbody2D myRigidbody;
    Animator myAnim;
    CapsuleCollider2D myBody;
    CapsuleCollider2D myBodyThrough;
    BoxCollider2D myFeet;
    bool isGround;
    /// <summary>
    /// jumpAble gates jumping. downstairs is 1 only while WaitForSecondsDownstairs runs. jumpTimes
    /// counts the jumps left and is refilled to jumpTimesSum on landing.
    /// </summary>
    int jumpAble,downstairs,jumpTimes;
    public int jumpTimesSum;
    /// <summary>
    /// While 0, Flip stops reading input, so Direction and the facing stay frozen.
    /// </summary>
    int flipAble;
    /// <summary>
    /// Set by AISightNarutoYFS. InputManagerNarutoYFS steers toward it and falls back to
    /// targetMapPos when it is null.
    /// </summary>
    public Transform targetCharacter;
    public Transform targetMapPos;
    /// <summary>
    /// Skill charges. K1Num starts at K1NumSum and gets one charge back every K1CD seconds, up to
    /// that cap. K1() raises its Animator bool only while a charge is left. The K2 fields work the
    /// same way.
    /// </summary>
    public int K1NumSum;
    int K1Num;
    public float K1CD;
    public int K2NumSum;
    int K2Num;
    public float K2CD;
    /// <summary>
    /// The handles are kept so the coroutines can be stopped. co1 to co3 hold only the latest
    /// delayed speed, play and idle timers.
    /// </summary>
    public Coroutine co;
    public Coroutine coK1CD, coK2CD;
    public Coroutine co1,co2,co3;

    // Start is called before the first frame update
    void Start()
    {
        health = healthSum;
        myRigidbody = GetComponent<Rigidbody2D>();
        myAnim = GetComponent<Animator>();
        // These children must exist under BodyComponent as Body, BodyThrough and Feet.
        myBody = transform.Find("BodyComponent").Find("Body").GetComponent<CapsuleCollider2D>();
        myBodyThrough = transform.Find("BodyComponent").Find("BodyThrough").GetComponent<CapsuleCollider2D>();
        myFeet = transform.Find("BodyComponent").Find("Feet").GetComponent<BoxCollider2D>();
        jumpAble = 1;
        downstairs = 0;
        jumpTimes = jumpTimesSum;
        flipAble = 1;
        if (startDirection == 1)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
            Direction1 = 1;
        }
        if (startDirection == -1)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
            Direction1 = -1;
        }
        co = StartCoroutine(WaitForSecondsToDie(StayTime));
        // targetMapPos stays null when no object is tagged Map, and the AI then has no fallback
        // goal.
        if (GameObject.FindGameObjectWithTag("Map") != null)
        {
            targetMapPos = GameObject.FindGameObjectWithTag("Map").transform.Find("Target").Find("Position");
        }
        K1Num = K1NumSum;
        K2Num = K2NumSum;
        coK1CD = StartCoroutine(K1CDRecover());
        coK2CD = StartCoroutine(K2CDRecover());
    }

    /// <summary>
    /// Lifetime timer: after time seconds it zeroes health and plays the death state, whatever
    /// damage was taken.
    /// </summary>
    IEnumerator WaitForSecondsToDie(float time)
    {
        yield return new WaitForSeconds(time);
        health = 0;
        GotoAndPlay("YFSDeath");
    }

    /// <summary>
    /// Refills one K1 charge every K1CD seconds, never above K1NumSum. Example: with K1NumSum 2 and
    /// K1CD 3, spending both charges at once restores one after 3 seconds and the other after 6.
    /// </summary>
    IEnumerator K1CDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(K1CD);
            if (K1Num < K1NumSum)
            {
                K1Num = K1Num + 1;
            }
        }
    }
    IEnumerator K2CDRecover()
    {
        while (true)
        {
            yield return new WaitForSeconds(K2CD);
            if (K2Num < K2NumSum)
            {
                K2Num = K2Num + 1;
            }
        }
    }


    //MoveX
    public int Moveable()
    {
        // On the ground, x velocity becomes Direction * runSpeed only while the current speed is
        // within ±runSpeed, so a larger push, such as one from MoveX, is not overwritten.
        if (isGround == true)
        {
            if (-runSpeed <= myRigidbody.velocity.x && myRigidbody.velocity.x <= runSpeed)
            {
                Vector2 velocityVector = new Vector2(Direction * runSpeed, myRigidbody.velocity.y);
                myRigidbody.velocity = velocityVector;
            }
        }
        else
        {
            // In the air, full jumpMoveSpeed applies when the body is slower than half of it, or
            // when input points the way it already moves; otherwise x decays by 1% a call.
            // Example: jumpMoveSpeed 10, x -8, Direction 1: -8 is outside ±5 and 1 * -8 is not
            // positive, so x becomes -7.92.
            if (Direction != 0 && -jumpMoveSpeed * 0.5f <= myRigidbody.velocity.x && myRigidbody.velocity.x <= jumpMoveSpeed * 0.5f)
            {
                Vector2 velocityVector = new Vector2(Direction * jumpMoveSpeed, myRigidbody.velocity.y);
                myRigidbody.velocity = velocityVector;
            }
            else if (Direction * myRigidbody.velocity.x > 0)
            {
                Vector2 velocityVector = new Vector2(Direction * jumpMoveSpeed, myRigidbody.velocity.y);
                myRigidbody.velocity = velocityVector;
            }
            else
            {
                Vector2 velocityVector = new Vector2(myRigidbody.velocity.x * 0.99f, myRigidbody.velocity.y);
                myRigidbody.velocity = velocityVector;
            }
        }   
        return 0;
    }

    public int StopMove()
    {
        // Only horizontal velocity is zeroed; vertical motion is kept.
        Vector2 velocityVector = new Vector2(0, myRigidbody.velocity.y);
        myRigidbody.velocity = velocityVector;
        return 1;
    }
    public int JumpAble()
    {
        // Jump() overwrites jumpAble from the animation state every frame, so this and JumpDisable
        // last at most until the next LateUpdate.
        jumpAble = 1;
        return 0;
    }
    public int JumpDisable()
    {
        jumpAble = 0;
        return 0;
    }
    public int FlipAble()
    {
        // flipAble is cleared only by FlipDisable and restored here or by GoToIdle.
        flipAble = 1;
        return 0;
    }
    public int FlipDisable()
    {
        flipAble = 0;
        return 0;
    }

    public int GoToIdle()
    {
        // Restores flipping and normal animation speed before playing idle.
        flipAble = 1;
        myAnim.speed = 1;
        GotoAndPlay("idle");
        return 0;
    }
    // x方向移动操作
    public int MoveX(float x)
    {
        // x is measured along the facing: with Direction1 -1 and x 5, the body moves left at 5.
        // Vertical speed is kept.
        Vector2 velocityVector = new Vector2(Direction1 * x, myRigidbody.velocity.y);
        myRigidbody.velocity = velocityVector;
        return 1;
    }
    // y方向移动操作
    public int MoveY(float y)
    {
        Vector2 velocityVector = new Vector2(myRigidbody.velocity.x, y);
        myRigidbody.velocity = velocityVector;
        return 1;
    }
    // x方向反转
    public int turnX()
    {
        // Swaps facing and rotation together; if Direction1 is neither 1 nor -1, nothing changes.
        // Flip keeps the new facing only while flipAble is 0 or the input is 0.
        if (Direction1 == -1)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
            Direction1 = 1;
        }
        else if (Direction1 == 1)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
            Direction1 = -1;
        }
        return 0;
    }
    // 暂停角色动画
    public int Stop()
    {
        // Freezes the Animator by setting its speed to 0; GotoAndPlay and GoToIdle set speed back
        // to 1.
        myAnim.speed = 0;
        return 0;
    }
    // 角色播放c动画
    public int GotoAndPlay(string c)
    {
        // Speed is reset to 1 first, so a state started after Stop or ChangeAnimSpeed runs at the
        // normal rate.
        myAnim.speed = 1;
        myAnim.Play(c);
        return 0;
    }

    public int ChangeAnimSpeed(float n) {
        myAnim.speed = n;
        return 0;
    }
    /// <summary>
    /// Helper for ChangeAnimSpeedForSeconds: sets speed m after time seconds.
    /// </summary>
    IEnumerator WaitForSeconds(float time, float m)
    {
        yield return new WaitForSeconds(time);
        myAnim.speed = m;
    }
    public int ChangeAnimSpeedForSeconds(float n, float time, float m)
    {
        // co1 holds only the newest timer; an earlier one is not stopped and still applies its m
        // when it ends.
        myAnim.speed = n;
        // Speed n lasts the given time, then the coroutine sets m.
        co1  = StartCoroutine(WaitForSeconds(time, m));
        return 0;
    }
    IEnumerator WaitForSecondsTo(float time, string c)
    {
        yield return new WaitForSeconds(time);
        GotoAndPlay(c);
    }
    public int WaitForSecondsToPlay(float time, string c)
    {
        // Plays state c after time seconds; StopWaitForSecondsToPlay cancels the timer through
        // co2.
        co2 = StartCoroutine(WaitForSecondsTo(time, c));
        return 0;
    }
    public int StopWaitForSecondsToPlay()
    {
        // Stops only the timer last stored in co2, so WaitForSecondsToPlay must have run first.
        StopCoroutine(co2);
        return 0;
    }
    IEnumerator WaitForSecondsToIdle(float time)
    {
        // Goes to idle if grounded, otherwise to jumpfall, using isGround as CheckGetGrounded last
        // set it.
        yield return new WaitForSeconds(time);
        if (isGround == true)
        {
            GotoAndPlay("idle");
        }
        else
        {
            GotoAndPlay("jumpfall");
        }
    }
    public int WaitForSecondsToPlayIdle(float time)
    {
        co3 = StartCoroutine(WaitForSecondsToIdle(time));
        return 0;
    }
    public int StopWaitForSecondsToPlayIdle()
    {
        StopCoroutine(co3);
        return 0;
    }
    // 判断角色当前动画是否是 c
    public int CheckAnimationIsPlaying(string c)
    {
        // Checks only layer 0; returns 1 when c is the current state, else 0.
        if (myAnim.GetCurrentAnimatorStateInfo(0).IsName(c) == true)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    // Update is called once per frame
    public void LateUpdate()
    {
        // Order matters. Flip reads input into Direction before movement and Run use it. Jump,
        // Fall and DoJumpStop use the previous frame's isGround, because CheckGetGrounded runs
        // after them. Die is last, so a death state replaces any state started earlier in the
        // frame.
        Flip();
        CommonMoveable();
        Run();
        Jump();
        Fall();
        DoJumpStop();
        CollidersControl();
        CheckGetGrounded();
        Idle();
        K1();
        K2();
        Die();
    }
    public void Idle()
    {
        // Copies isGround into the Animator's Idle bool.
        if (isGround == true)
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
        //Move
        if (CheckAnimationIsPlaying("idle") == 1 || CheckAnimationIsPlaying("run") == 1 || CheckAnimationIsPlaying("jump") == 1 || CheckAnimationIsPlaying("jumpfall") == 1)
        {
            // Input moves the body only in the idle, run, jump and jumpfall states; in any other
            // state, input does not drive velocity.
            Moveable();
        }
    }
    public void CheckGetGrounded()
    {
        // Grounded means the Feet box touches the Ground or the Floor layer.
        isGround = myFeet.IsTouchingLayers(LayerMask.GetMask("Ground"));
        if (isGround == false)
        {
            isGround = myFeet.IsTouchingLayers(LayerMask.GetMask("Floor"));
        }
    }
    public void Flip()
    {
        //Flip
        if (flipAble == 1)
        {
            // Direction follows input only while flipAble is 1. With flipAble 0 it keeps its last
            // value, and Moveable and Run still act on it. Rotation is set from Direction1 every
            // frame, which overrides any rotation applied elsewhere.
            Direction = transform.GetComponent<InputManagerNarutoYFS>().Horizontal;
            if (Direction == 1)
            {
                Direction1 = 1;
            }
            if (Direction == -1)
            {
                Direction1 = -1;
            }
        }
        if (Direction1 == 1)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        if (Direction1 == -1)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
    }
    public void Run()
    {
        //Run
        if (Direction != 0)
        {
            // The Run bool follows Direction, including a Direction frozen by FlipDisable.
            myAnim.SetBool("Run", true);
        }
        else
        {
            myAnim.SetBool("Run", false);
        }
    }
    IEnumerator WaitForSecondsDownstairs(float time)
    {
        // Sets downstairs to 1 for time seconds.
        downstairs = 1;
        yield return new WaitForSeconds(time);
        downstairs = 0;
    }
    public void Jump()
    {
        //control
        if (CheckAnimationIsPlaying("idle") == 1 || CheckAnimationIsPlaying("jump") == 1 || CheckAnimationIsPlaying("jumpfall") == 1 || CheckAnimationIsPlaying("run") == 1)
        {
            // jumpAble is recomputed every frame, so jumping is allowed only from the idle, jump,
            // jumpfall or run states.
            jumpAble = 1;
        }
        else
        {
            jumpAble = 0;
        }
        //Down stairs
        if (CheckAnimationIsPlaying("downstairs") == 1 && myFeet.IsTouchingLayers(LayerMask.GetMask("Ground")))
        {
            // A downstairs drop ends with the jumpstop landing once the feet reach Ground;
            // touching Floor alone does not end it.
            transform.GetComponent<EffectCharacter>().DoJumpStopEffect();
            GotoAndPlay("jumpstop");
        }
        // Down plus jump drops through a Floor instead of jumping. This works only from idle, jump
        // or jumpfall while standing on Floor, and it uses no jump.
        if (transform.GetComponent<InputManagerNarutoYFS>().Vertical < 0 && transform.GetComponent<InputManagerNarutoYFS>().Jump == 1)
        {
            if ((CheckAnimationIsPlaying("idle") == 1 || CheckAnimationIsPlaying("jump") == 1 || CheckAnimationIsPlaying("jumpfall") == 1) && myFeet.IsTouchingLayers(LayerMask.GetMask("Floor")))
            {
                GotoAndPlay("downstairs");
            }
        }
        //Jump
        else
        {
            // A jump needs a press, a jump left and an upward speed of at most a quarter of
            // jumpSpeed, so a second jump can't start at once. Example: with jumpSpeed 20, a new
            // jump can start once y velocity is 5 or less.
            if (transform.GetComponent<InputManagerNarutoYFS>().Jump == 1 && jumpTimes > 0 && jumpAble == 1 && myRigidbody.velocity.y <= jumpSpeed / 4)
            {
                GotoAndPlay("jump");
                myAnim.SetBool("Jump", true);
                if (isGround == true)
                {
                    transform.GetComponent<EffectCharacter>().DoJumpEffect();
                }
                else
                {
                    transform.GetComponent<EffectCharacter>().DoJumpEffectAir();
                }
                
                Vector2 jumpVelocityToAdd = new Vector2(myRigidbody.velocity.x, jumpSpeed);
                // Vector2.up times (x, jumpSpeed) multiplies each component, giving (0,
                // jumpSpeed), so horizontal speed is cleared at takeoff.
                myRigidbody.velocity = Vector2.up * jumpVelocityToAdd;
                jumpTimes--;
            }
        }
    }
    public void Fall()
    {
        //Fall
        if (myRigidbody.velocity.y < 0)
        {
            // The Jump and Fall bools follow the sign of y velocity, and both are cleared on
            // ground.
            myAnim.SetBool("Jump", false);
            myAnim.SetBool("Fall", true);
        }
        if (myRigidbody.velocity.y > 0)
        {
            myAnim.SetBool("Jump", true);
            myAnim.SetBool("Fall", false);
        }
        if (isGround == true)
        {
            myAnim.SetBool("Jump", false);
            myAnim.SetBool("Fall", false);
        }
        // Jumps refill only when grounded and not rising, so the takeoff frame does not refill
        // them.
        if (isGround == true && myRigidbody.velocity.y <= 0)
        {
            jumpTimes = jumpTimesSum;
        }
    }
    public void DoJumpStop()
    {
        //DoJumpStop
        if (isGround == true && CheckAnimationIsPlaying("jumpfall") == 1)
        {
            // A hard landing (no jumps left, or falling at 20 or faster) plays jumpstop; otherwise
            // the body goes to idle or run based on input. The landing effect plays in every case.
            if (jumpTimes == 0 || myRigidbody.velocity.y <= -20f)
            {
                transform.GetComponent<EffectCharacter>().DoJumpStopEffect();
                GotoAndPlay("jumpstop");
            }
            else if (Direction == 0)
            {
                transform.GetComponent<EffectCharacter>().DoJumpStopEffect();
                GotoAndPlay("idle");
            }
            else
            {
                transform.GetComponent<EffectCharacter>().DoJumpStopEffect();
                GotoAndPlay("run");
            }
        }
    }
    public void CollidersControl()
    {
        if (CheckAnimationIsPlaying("idle") == 1 || CheckAnimationIsPlaying("run") == 1 || CheckAnimationIsPlaying("jump") == 1 || CheckAnimationIsPlaying("jumpfall") == 1)
        {
            // Turns the body collider back on in the basic movement states; this method never
            // turns it off.
            myBody.enabled = true;
        }
    }
    //K1
    public void K1()
    {
        // The K1 bool rises only while input asks for it and a charge remains; charges are spent
        // through K1NumSubstract, not here.
        if (K1Num > 0) {
            if (transform.GetComponent<InputManagerNarutoYFS>().K1 == 1)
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

    public int K1NumSubstract(int a)
    {
        // Spending restarts the refill timer, so the next charge returns K1CD seconds after the
        // latest use. K1Num is not clamped at 0.
        K1Num = K1Num - a;
        StopCoroutine(coK1CD);
        coK1CD = StartCoroutine(K1CDRecover());
        return 0;
    }


    //K2
    public void K2()
    {
        if (K2Num > 0)
        {
            if (transform.GetComponent<InputManagerNarutoYFS>().K2 == 1)
            {
                myAnim.SetBool("K2", true);
            }
            else
            {
                myAnim.SetBool("K2", false);
            }
        }
        else
        {
            myAnim.SetBool("K2", false);
        }
    }

    public int K2NumSubstract(int a)
    {
        // Same as K1NumSubstract, for the K2 charges and K2CD.
        K2Num = K2Num - a;
        StopCoroutine(coK2CD);
        coK2CD = StartCoroutine(K2CDRecover());
        return 0;
    }
    //角色行为（死亡）
    public void Die()
    {
        // Health reaches 0 through damage or through the lifetime timer.
        if (health <= 0)
        {
            GotoAndPlay("YFSDeath");
        }
    }
}
