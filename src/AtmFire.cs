/*
 * Resolves a projectile hitbox's contacts. On an enemy body it hands scaled velocity to its Fire
 * owner, sets the Animator's Hit bool, shakes the camera, plays a sound, adds damage to the
 * owner's FireMp, and applies damage and knockback scaled by weight. On an enemy projectile body
 * it deals damage only. A MapColliders-tagged collider only sets Hit. Team, weight, direction and
 * owner come from the Fire component two levels above, which also carries the Animator and
 * Rigidbody2D that Start caches before any trigger runs.
 */
using UnityEngine;
using Cinemachine;

public class AtmFire : MonoBehaviour
{
    public float breakDefence;
    public float damage;
    public int hitType;
    public int hurtType;
    public float hurtTime;
    public float hitX;
    public float hitY;
    /// <summary>
    /// Per-axis multipliers on the projectile's current velocity, passed to Fire.MoveX and MoveY
    /// when it strikes an enemy body.
    /// </summary>
    public float HitMoveXScale;
    public float HitMoveYScale;

    /// <summary>
    /// Like hitX and hitY, these are scaled by Fire weight over target weight before BeenHurt
    /// receives them, and X is negated when the two face opposite ways.
    /// </summary>
    public float breakX;
    public float breakY;

    /// <summary>
    /// Taken from the Fire root rather than this object. The only parameter this script sets on it
    /// is the Hit bool.
    /// </summary>
    private Animator anim;

    public GameObject HitEffect;
    public GameObject HitEffect1;

    /// <summary>
    /// Scratch values for placing the hit effect, overwritten on each hit.
    /// </summary>
    private float RelativeX;
    private float RelativeY;
    private float AddX;
    private float AddY;


    CinemachineImpulseSource MyImpulse;
    public AudioClip HitSound;

    /// <summary>
    /// Read only for its velocity at the moment of contact.
    /// </summary>
    private Rigidbody2D myRigidbody;

    public bool isCatching;
    public float CatchingSpeed;
    // Start is called before the first frame update
    void Start()
    {
        // The trigger callbacks use anim and myRigidbody directly, so the grandparent must carry
        // both an Animator and a Rigidbody2D.
        anim = transform.parent.parent.GetComponent<Animator>();
        MyImpulse = GetComponent<CinemachineImpulseSource>();
        myRigidbody = transform.parent.parent.GetComponent<Rigidbody2D>();

    }

    private void OnTriggerEnter2D(Collider2D other)
    {

        //如果是敌人身体
        if (other.gameObject.CompareTag("bdCharacter") 
            && other.transform.parent.parent.GetComponent<Control>().team != transform.parent.parent.GetComponent<Fire>().team)
        {
            // The projectile reacts before damage is dealt: its velocity at contact is scaled per
            // axis and handed to MoveX and MoveY. Example: velocity (10, 2) with scales 0.2 and 0
            // gives MoveX(2) and MoveY(0).
            transform.parent.parent.GetComponent<Fire>().MoveX(myRigidbody.velocity.x * HitMoveXScale);
            transform.parent.parent.GetComponent<Fire>().MoveY(myRigidbody.velocity.y * HitMoveYScale);
            // Also raised on terrain contact further down, so both paths lead into the same Hit
            // state.
            anim.SetBool("Hit", true);

            //震动
            if (GameObject.FindGameObjectWithTag("Camera") != null && MyImpulse != null)
            {
                // Needs both an object tagged Camera and an impulse source on this hitbox.
                MyImpulse.GenerateImpulse();
            }

            //击打声音
            if (HitSound != null)
            {
                // Needs a Position child on this object, because Find returns null without one.
                AudioSource.PlayClipAtPoint(HitSound, transform.Find("Position").position);
            }


            //攻击者给自己的攻击者组件里的父级，也就是该角色加怒气值
            transform.parent.parent.GetComponent<Fire>().ParentCharacter.transform.GetComponent<CharacterStatistic>().FireMp += damage;


            //只有大于零才设置敌方的攻击者是自己的父级
            if (other.transform.parent.parent.GetComponent<CharacterStatistic>().health > 0 && damage > 0)
            {
                //让敌人受到的攻击者是自己的父级
                other.transform.parent.parent.GetComponent<Control>().BeenAttackedCharacter = transform.parent.parent.GetComponent<Fire>().ParentCharacter;
            }



            // Same facing keeps the knockback sign, and opposite facing negates the X parts.
            // Example: Fire weight 1, target weight 2, hitX 80 gives 40 here and -40 in the else
            // branch. The health test above read the target's health before BeenHurt ran.
            if (other.transform.parent.parent.GetComponent<Control>().Direction1 == transform.parent.parent.GetComponent<Fire>().Direction1)
            {

                //攻击命中之后调用敌人的受伤函数
                other.transform.parent.parent.GetComponent<CharacterStatistic>().BeenHurt(
                breakDefence, damage, hitType, hurtType, hurtTime,
                transform.parent.parent.GetComponent<Fire>().weight /
                other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * hitX,
                transform.parent.parent.GetComponent<Fire>().weight /
                other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * hitY,
                transform.parent.parent.GetComponent<Fire>().weight /
                other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * breakX,
                transform.parent.parent.GetComponent<Fire>().weight /
                other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * breakY
                );


                // A non-negative hitX with hurtType 2 or 3 sets the target's Direction1 to the
                // negation of the Fire's, so they end up facing opposite ways.
                if (hurtType == 2 || hurtType == 3)
                {

                    if (hitX >= 0)
                    {
                        other.transform.parent.parent.GetComponent<Control>().Direction1 = -transform.parent.parent.GetComponent<Fire>().Direction1;
                    }
                }


                if (hurtType == 1)
                {
                    // hurtType 1 turns the target only if its health after BeenHurt is zero or
                    // less, or if the scaled hitX is at least 50. The 40 from the example above is
                    // not enough on its own.
                    if (other.transform.parent.parent.GetComponent<CharacterStatistic>().health <= 0 || (transform.parent.parent.GetComponent<Fire>().weight /
                        other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * hitX) >= 50)
                    {
                        if (hitX >= 0)
                        {
                            other.transform.parent.parent.GetComponent<Control>().Direction1 = -transform.parent.parent.GetComponent<Fire>().Direction1;
                        }
                    }
                }

            }
            else if (other.transform.parent.parent.GetComponent<Control>().Direction1 != transform.parent.parent.GetComponent<Fire>().Direction1)
            {

                //无论是击退型攻击还是爆炸型攻击，hitX永远是正数，所以对于角色是否受击后转过身，只用作上面的正面受击一种情况来判断。

                //攻击命中之后调用敌人的受伤函数
                other.transform.parent.parent.GetComponent<CharacterStatistic>().BeenHurt(
                breakDefence, damage, hitType, hurtType, hurtTime,
                -(transform.parent.parent.GetComponent<Fire>().weight /
                other.transform.parent.parent.GetComponent<CharacterStatistic>().weight)
                * hitX,

                transform.parent.parent.GetComponent<Fire>().weight /
                other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * hitY,
                
                -(transform.parent.parent.GetComponent<Fire>().weight /
                other.transform.parent.parent.GetComponent<CharacterStatistic>().weight)
                * breakX,

                transform.parent.parent.GetComponent<Fire>().weight /
                other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * breakY
                );


            }


            // The effect sits on an ellipse around the target anchor, with half-axes equal to half
            // of bdBody's size. hurtType 1 uses bdPosition, and hurtTypes 2 and 3 use its HurtFly
            // child. Other values spawn nothing.
            if (HitEffect != null)
            {
                if (hurtType == 1)
                {
                    if (transform.Find("Position").gameObject != null && other.transform.parent.parent.Find("Position").Find("bdPosition") != null)
                    {
                        RelativeX = transform.Find("Position").position.x - other.transform.parent.parent.Find("Position").Find("bdPosition").position.x;
                        RelativeY = transform.Find("Position").position.y - other.transform.parent.parent.Find("Position").Find("bdPosition").position.y;
                        // Example: Relative (-6, 8) has length 10, and with bdBody size (4, 2),
                        // AddX is -0.6 * 2 = -1.2 and AddY is 0.8 * 1 = 0.8.
                        AddX = RelativeX / Mathf.Sqrt((RelativeX * RelativeX) + (RelativeY * RelativeY)) * other.transform.parent.parent.GetComponent<Control>().bdBody.size.x / 2;
                        AddY = RelativeY / Mathf.Sqrt((RelativeX * RelativeX) + (RelativeY * RelativeY)) * other.transform.parent.parent.GetComponent<Control>().bdBody.size.y / 2;





                        // Clamping keeps each axis within the true offset. Example: Relative
                        // (-0.5, 0.1) with size (4, 2) first gives about (-1.96, 0.196) and clamps
                        // to (-0.5, 0.1), which is this hitbox's own Position.
                        if (Mathf.Abs(AddX) > Mathf.Abs(RelativeX))
                        {
                            AddX = RelativeX;
                        }
                        if (Mathf.Abs(AddY) > Mathf.Abs(RelativeY))
                        {
                            AddY = RelativeY;
                        }



                        // Random rotation about Z between 0 and 360 degrees, at z = 0.
                        HitEffect1 = Instantiate(HitEffect, new Vector3(other.transform.parent.parent.Find("Position").Find("bdPosition").position.x + AddX,
                                                                        other.transform.parent.parent.Find("Position").Find("bdPosition").position.y + AddY,
                                                                        0),
                                                                        Quaternion.Euler(0, 0, Random.Range(0.0f, 360.0f)));
                    }
                }
                else
                if (hurtType == 2 || hurtType == 3)
                {
                    // Both hurtTypes take the offset from the HurtFly child rather than from
                    // bdPosition.
                    if (transform.Find("Position").gameObject != null && other.transform.parent.parent.Find("Position").Find("bdPosition").Find("HurtFly") != null)
                    {
                        if (hurtType == 2)
                        {
                            RelativeX = transform.Find("Position").position.x - other.transform.parent.parent.Find("Position").Find("bdPosition").Find("HurtFly").position.x;
                            RelativeY = transform.Find("Position").position.y - other.transform.parent.parent.Find("Position").Find("bdPosition").Find("HurtFly").position.y;
                        }
                        else if (hurtType == 3)
                        {
                            RelativeX = transform.Find("Position").position.x - other.transform.parent.parent.Find("Position").Find("bdPosition").Find("HurtFly").position.x;
                            RelativeY = transform.Find("Position").position.y - other.transform.parent.parent.Find("Position").Find("bdPosition").Find("HurtFly").position.y;
                        }

                        AddX = RelativeX / Mathf.Sqrt((RelativeX * RelativeX) + (RelativeY * RelativeY)) * other.transform.parent.parent.GetComponent<Control>().bdBody.size.x / 2;
                        AddY = RelativeY / Mathf.Sqrt((RelativeX * RelativeX) + (RelativeY * RelativeY)) * other.transform.parent.parent.GetComponent<Control>().bdBody.size.y / 2;





                        if (Mathf.Abs(AddX) > Mathf.Abs(RelativeX))
                        {
                            AddX = RelativeX;
                        }
                        if (Mathf.Abs(AddY) > Mathf.Abs(RelativeY))
                        {
                            AddY = RelativeY;
                        }


                        if (hurtType == 2)
                        {
                            HitEffect1 = Instantiate(HitEffect, new Vector3(other.transform.parent.parent.Find("Position").Find("bdPosition").Find("HurtFly").position.x + AddX,
                                                                        other.transform.parent.parent.Find("Position").Find("bdPosition").Find("HurtFly").position.y + AddY,
                                                                        0),
                                                                        Quaternion.Euler(0, 0, Random.Range(0.0f, 360.0f)));
                        }
                        else if (hurtType == 3)
                        {
                            HitEffect1 = Instantiate(HitEffect, new Vector3(other.transform.parent.parent.Find("Position").Find("bdPosition").Find("HurtFly").position.x + AddX,
                                                                        other.transform.parent.parent.Find("Position").Find("bdPosition").Find("HurtFly").position.y + AddY,
                                                                        0),
                                                                        Quaternion.Euler(0, 0, Random.Range(0.0f, 360.0f)));
                        }
                    }

                }
            }
        }

        //碰撞到其他火弹
        if (other.gameObject.CompareTag("bdFire") && other.transform.parent.parent.GetComponent<Fire>().team != transform.parent.parent.GetComponent<Fire>().team)
        {
            // This contact leaves the projectile's own Hit flag and velocity untouched.
            other.transform.parent.parent.GetComponent<Fire>().TakeDamage(damage);
        }




        //碰到地板直接爆炸
        if(other.gameObject.CompareTag("MapColliders"))
        {
            // Terrain ends the projectile regardless of team, with no damage, sound or shake.
            anim.SetBool("Hit", true);
        }


    }

    /// <summary>
    /// Pulls only bodies of another team, and only while isCatching is true.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        //如果是敌人身体
        if (other.gameObject.CompareTag("bdCharacter") 
            && other.transform.parent.parent.GetComponent<Control>().team != transform.parent.parent.GetComponent<Fire>().team
            && isCatching )
        {
            // The target's root transform steps at most CatchingSpeed * deltaTime toward
            // CatchPosition each call and does not pass it.
            other.transform.parent.parent.position = Vector3.MoveTowards(other.transform.parent.parent.position, 
                transform.Find("CatchPosition").position, 
                CatchingSpeed * Time.deltaTime);

        }

    }





}
