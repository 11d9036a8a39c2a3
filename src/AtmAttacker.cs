/*
 * Resolves a melee hitbox touching other colliders. An enemy body takes damage and knockback
 * scaled by weight, and may be turned; it also triggers camera shake, a sound and a spawned hit
 * effect. An enemy projectile body only takes damage. Team, weight, direction and owner come from
 * the Attacker two levels above this object, while the target's Control and CharacterStatistic sit
 * two levels above the touched collider. Unity calls OnTriggerEnter2D once per new overlap and
 * OnTriggerStay2D every physics step while the overlap lasts.
 */
using UnityEngine;
using Cinemachine;

public class AtmAttacker : MonoBehaviour
{
    /// <summary>
    /// The fields from here through breakY go to CharacterStatistic.BeenHurt. The four knockback
    /// values are first multiplied by attacker weight over target weight.
    /// </summary>
    public float breakDefence;
    public float damage;
    public int hitType;
    public int hurtType;
    public float hurtTime;
    public float hitX;
    public float hitY;
    public float breakX;
    public float breakY;

    /// <summary>
    /// Prefab cloned on each qualifying hit. HitEffect1 is overwritten with the newest clone every
    /// time one is spawned.
    /// </summary>
    public GameObject HitEffect;
    public GameObject HitEffect1;

    /// <summary>
    /// Scratch values for placing the hit effect, recomputed on every hit and not read anywhere
    /// else.
    /// </summary>
    private float RelativeX;
    private float RelativeY;
    private float AddX;
    private float AddY;

    CinemachineImpulseSource MyImpulse;

    public AudioClip HitSound;

    /// <summary>
    /// While true, enemy bodies that stay inside this trigger are dragged toward the CatchPosition
    /// child at CatchingSpeed world units per second.
    /// </summary>
    public bool isCatching;
    public float CatchingSpeed;

    // Start is called before the first frame update
    void Start()
    {

        // Stays null if this object has no CinemachineImpulseSource; the shake step checks for
        // that before using it.
        MyImpulse = GetComponent<CinemachineImpulseSource>();        

    }

    //碰撞攻击
    private void OnTriggerEnter2D(Collider2D other)
    {
        //如果是敌人身体
        if (other.gameObject.CompareTag("bdCharacter") 
            && other.transform.parent.parent.GetComponent<Control>().team != transform.parent.parent.GetComponent<Attacker>().team)
        {

            //震动
            if (GameObject.FindGameObjectWithTag("Camera") != null && MyImpulse != null)
            {
                // Shakes only when an object tagged Camera exists in the scene and the impulse
                // source was found.
                MyImpulse.GenerateImpulse();
            }

            //击打声音
            if (HitSound != null)
            {
                // Plays at the world position of this object's Position child, which has to exist
                // because Find returns null otherwise.
                AudioSource.PlayClipAtPoint(HitSound,transform.Find("Position").position);
            }

            //攻击者给自己的攻击者组件里的父级，也就是是该角色加怒气值
            transform.parent.parent.GetComponent<Attacker>().ParentCharacter.transform.GetComponent<CharacterStatistic>().FireMp += damage;

            //只有大于零才设置敌方的攻击者是自己的父级
            if (other.transform.parent.parent.GetComponent<CharacterStatistic>().health > 0 && damage > 0)
            {
                //让敌人受到的攻击者是自己的父级
                other.transform.parent.parent.GetComponent<Control>().BeenAttackedCharacter = transform.parent.parent.GetComponent<Attacker>().ParentCharacter;
            }


            // When both face the same Direction1, knockback keeps its configured sign; the else
            // branch negates the X parts. Example: attacker weight 2, target weight 4, hitX 100
            // gives 50 here and -50 there. The health check above ran before BeenHurt, so it saw
            // the target's health from before this hit.
            if (other.transform.parent.parent.GetComponent<Control>().Direction1 == transform.parent.parent.GetComponent<Attacker>().Direction1)
            {

                //攻击命中之后调用敌人的受伤函数
                other.transform.parent.parent.GetComponent<CharacterStatistic>().BeenHurt(
                breakDefence, damage, hitType, hurtType, hurtTime,
                transform.parent.parent.GetComponent<Attacker>().weight /
                other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * hitX,
                transform.parent.parent.GetComponent<Attacker>().weight /
                other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * hitY,
                transform.parent.parent.GetComponent<Attacker>().weight /
                other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * breakX,
                transform.parent.parent.GetComponent<Attacker>().weight /
                other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * breakY
                );


                // For hurtType 2 or 3 with a non-negative hitX, the target's Direction1 becomes
                // the negation of the attacker's, so the two end up facing opposite ways.
                if (hurtType == 2 || hurtType == 3)
                {

                    if (hitX >= 0)
                    {
                        other.transform.parent.parent.GetComponent<Control>().Direction1 = -transform.parent.parent.GetComponent<Attacker>().Direction1;
                    }
                }


                if (hurtType == 1)
                {
                    // hurtType 1 turns the target only if health is at or below zero after
                    // BeenHurt has run, or if the scaled hitX reaches 50. With weights 2 and 4
                    // that needs hitX of at least 100.
                    if (other.transform.parent.parent.GetComponent<CharacterStatistic>().health <= 0 || (transform.parent.parent.GetComponent<Attacker>().weight /
                        other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * hitX) >= 50)
                    {
                        if (hitX >= 0)
                        {
                            other.transform.parent.parent.GetComponent<Control>().Direction1 = -transform.parent.parent.GetComponent<Attacker>().Direction1;
                        }
                    }
                }


            }
            else if (other.transform.parent.parent.GetComponent<Control>().Direction1 != transform.parent.parent.GetComponent<Attacker>().Direction1)
            {

                //无论是击退型攻击还是爆炸型攻击，hitX永远是正数，所以对于角色是否受击后转过身，只用作上面的正面受击一种情况来判断。

                //攻击命中之后调用敌人的受伤函数
                other.transform.parent.parent.GetComponent<CharacterStatistic>().BeenHurt(
                breakDefence, damage, hitType, hurtType, hurtTime,
                -(transform.parent.parent.GetComponent<Attacker>().weight /
                other.transform.parent.parent.GetComponent<CharacterStatistic>().weight)
                * hitX,
                transform.parent.parent.GetComponent<Attacker>().weight /
                other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * hitY,

                -(transform.parent.parent.GetComponent<Attacker>().weight /
                other.transform.parent.parent.GetComponent<CharacterStatistic>().weight)
                * breakX,

                transform.parent.parent.GetComponent<Attacker>().weight /
                other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * breakY
                );
            }


            // The effect goes on an ellipse around the target's anchor, whose half-axes are half
            // the bdBody size. hurtType 1 anchors on bdPosition, and hurtTypes 2 and 3 anchor on
            // its HurtFly child. Any other hurtType spawns nothing.
            if (HitEffect != null)
            {
                if (hurtType == 1)
                {
                    if (transform.Find("Position").gameObject != null && other.transform.parent.parent.Find("Position").Find("bdPosition") != null)
                    {
                        RelativeX = transform.Find("Position").position.x - other.transform.parent.parent.Find("Position").Find("bdPosition").position.x;
                        RelativeY = transform.Find("Position").position.y - other.transform.parent.parent.Find("Position").Find("bdPosition").position.y;
                        // Takes the unit vector from the anchor toward this hitbox's Position and
                        // scales it by half the body width and height. Example: Relative (3, 4)
                        // has length 5, and with bdBody size (2, 4), Add becomes (0.6, 1.6).
                        AddX = RelativeX / Mathf.Sqrt((RelativeX * RelativeX) + (RelativeY * RelativeY)) * other.transform.parent.parent.GetComponent<Control>().bdBody.size.x / 2;
                        AddY = RelativeY / Mathf.Sqrt((RelativeX * RelativeX) + (RelativeY * RelativeY)) * other.transform.parent.parent.GetComponent<Control>().bdBody.size.y / 2;





                        // Each axis is clamped to the real offset so the effect does not land past
                        // the hitbox. Example: Relative (0.3, 0.4) first gives (0.6, 1.6), which
                        // clamps to (0.3, 0.4) and places the effect on the hitbox Position
                        // itself.
                        if (Mathf.Abs(AddX) > Mathf.Abs(RelativeX))
                        {
                            AddX = RelativeX;
                        }
                        if (Mathf.Abs(AddY) > Mathf.Abs(RelativeY))
                        {
                            AddY = RelativeY;
                        }



                        // Spawned at z = 0, rotated about Z by a random angle from 0 to 360
                        // degrees.
                        HitEffect1 = Instantiate(HitEffect, new Vector3(other.transform.parent.parent.Find("Position").Find("bdPosition").position.x + AddX,
                                                                        other.transform.parent.parent.Find("Position").Find("bdPosition").position.y + AddY,
                                                                        0),
                                                                        Quaternion.Euler(0, 0, Random.Range(0.0f, 360.0f)));
                    }
                }
                else
                if (hurtType == 2 || hurtType == 3)
                {
                    // Both hurtTypes measure the same offset, taken from the HurtFly point instead
                    // of bdPosition.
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
        if (other.gameObject.CompareTag("bdFire") &&
            other.transform.parent.parent.GetComponent<Fire>().team != transform.parent.parent.GetComponent<Attacker>().team)
        {
            // An enemy projectile body takes the full damage value, with no knockback, shake,
            // sound or FireMp credit.
            other.transform.parent.parent.GetComponent<Fire>().TakeDamage(damage);
        }
    }


    /// <summary>
    /// Runs every physics step while overlapping, and pulls only while isCatching is set and the
    /// body belongs to another team.
    /// </summary>
    private void OnTriggerStay2D(Collider2D other)
    {
        //如果是敌人身体
        if (other.gameObject.CompareTag("bdCharacter") 
            && other.transform.parent.parent.GetComponent<Control>().team != transform.parent.parent.GetComponent<Attacker>().team
            && isCatching )
        {
            // MoveTowards moves at most CatchingSpeed * deltaTime per call and stops exactly on
            // CatchPosition without overshooting. The target's root transform position is written
            // directly.
            other.transform.parent.parent.position = Vector3.MoveTowards(other.transform.parent.parent.position, 
                transform.Find("CatchPosition").position, 
                CatchingSpeed * Time.deltaTime);

        }
    }

}
