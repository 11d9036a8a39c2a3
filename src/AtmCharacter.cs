/*
 * Resolves a hit when an attack collider first touches an enemy character's body. It shakes the
 * camera, plays a sound, credits the attacker's FireMp, and calls the target's
 * CharacterStatistic.BeenHurt with knockback scaled by the two weights and signed by facing. It
 * may then turn the target toward the attacker and spawns a hit effect at the target's surface.
 * Touching an enemy Fire object only passes damage to Fire.TakeDamage. While isCatching is set,
 * enemies inside the collider are dragged toward a CatchPosition child. The attacker is two
 * parents up from this collider, as is the target from its own.
 */
using Cinemachine;
using UnityEngine;

public class AtmCharacter : MonoBehaviour
{
    public float breakDefence;//对护甲的破坏
    public float damage;//伤害
    /// <summary>
    /// Passed straight through to BeenHurt; this class does not branch on it.
    /// </summary>
    public int hitType;

    /// <summary>
    /// Selects both the facing rule and where the hit effect spawns: 1 uses the bdPosition child, 2
    /// and 3 use bdPosition/HurtFly, and other values get no effect.
    /// </summary>
    public int hurtType;//受伤类型
    public float hurtTime;//受伤时间
    public float hitX;//x方向击退
    public float hitY;//y方向击退
    public float breakX;//x方向击退
    public float breakY;//y方向击退
    public GameObject HitEffect;//受击特效
    public GameObject HitEffect1;//受击特效
    /// <summary>
    /// Values for effect placement, overwritten on each hit.
    /// </summary>
    private float RelativeX, RelativeY, AddX, AddY;


    CinemachineImpulseSource MyImpulse;
    private void Start()
    {
        // Stays null when no impulse source is attached, and the shake is then skipped.
        MyImpulse = GetComponent<CinemachineImpulseSource>();
    }


    public AudioClip HitSound;//受击音效


    private void OnTriggerEnter2D(Collider2D other)
    {
        // Trigger-enter fires once per contact, so each overlap deals one hit no matter how long
        // it lasts.
        if (other.gameObject.CompareTag("bdCharacter") && other.transform.parent.parent.GetComponent<Control>().team != transform.parent.parent.GetComponent<Control>().team)
        {
            if(GameObject.FindGameObjectWithTag("Camera") != null && MyImpulse != null)
            {
                MyImpulse.GenerateImpulse();
            }
            if (HitSound != null)
            {
                AudioSource.PlayClipAtPoint(HitSound, transform.Find("Position").position);
            }
            //攻击方得失魔力
            transform.parent.parent.GetComponent<CharacterStatistic>().FireMp += damage;
            // The attacker is recorded on the target only when the target is still alive and the
            // hit does damage, and this happens before BeenHurt runs.
            if (other.transform.parent.parent.GetComponent<CharacterStatistic>().health > 0 && damage > 0)
            {
                other.transform.parent.parent.GetComponent<Control>().BeenAttackedCharacter = transform.parent.parent.gameObject;
            }
            //受伤
            if (other.transform.parent.parent.GetComponent<Control>().Direction1 == transform.parent.parent.GetComponent<Control>().Direction1)//如果受击方朝向和攻击方朝向相同攻击方向与攻击同向
            {

                // Each knockback component is multiplied by attacker weight divided by target
                // weight. For example, attacker 60, target 30 and hitX 10 give 20, while a heavier
                // target shrinks it. Same facing keeps the signs as given.
                other.transform.parent.parent.GetComponent<CharacterStatistic>().BeenHurt(breakDefence,
                    damage, hitType, hurtType, hurtTime, transform.parent.parent.GetComponent<CharacterStatistic>().weight / other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * hitX,
                    transform.parent.parent.GetComponent<CharacterStatistic>().weight / other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * hitY,
                    transform.parent.parent.GetComponent<CharacterStatistic>().weight / other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * breakX,
                    transform.parent.parent.GetComponent<CharacterStatistic>().weight / other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * breakY);
                if (hurtType == 2 || hurtType == 3)
                {
                    if (hitX >= 0)
                    {
                        other.transform.parent.parent.GetComponent<Control>().Direction1 = -1 * transform.parent.parent.GetComponent<Control>().Direction1;
                    }//翻转
                }
                // Health is read after BeenHurt, so a killing blow counts here. For example, hitX
                // 30 with weights 60 and 30 gives 60, which passes the 50 threshold, so the target
                // is turned to face the attacker.
                if (hurtType == 1 && (other.transform.parent.parent.GetComponent<CharacterStatistic>().health <= 0 || transform.parent.parent.GetComponent<CharacterStatistic>().weight / other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * hitX >= 50) && hitX >= 0)

                {
                    other.transform.parent.parent.GetComponent<Control>().Direction1 = -1 * transform.parent.parent.GetComponent<Control>().Direction1;
                }//翻转
            }
            else if (other.transform.parent.parent.GetComponent<Control>().Direction1 != transform.parent.parent.GetComponent<Control>().Direction1)//如果受击方朝向和攻击方朝向不同攻击方向与攻击逆向
            {
                // When the two face opposite ways, the x components are negated so the push still
                // goes away from the attacker; facing is not changed in this branch.
                other.transform.parent.parent.GetComponent<CharacterStatistic>().BeenHurt(breakDefence,
                    damage, hitType, hurtType, hurtTime, -(transform.parent.parent.GetComponent<CharacterStatistic>().weight / other.transform.parent.parent.GetComponent<CharacterStatistic>().weight) * hitX,
                    transform.parent.parent.GetComponent<CharacterStatistic>().weight / other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * hitY,
                    -(transform.parent.parent.GetComponent<CharacterStatistic>().weight / other.transform.parent.parent.GetComponent<CharacterStatistic>().weight) * breakX,
                    transform.parent.parent.GetComponent<CharacterStatistic>().weight / other.transform.parent.parent.GetComponent<CharacterStatistic>().weight * breakY);//其他原因直接击退
            }
            //受击特效
            if (HitEffect != null) 
            {
                if (hurtType == 1)
                {
                    if (this.transform.Find("Position").gameObject != null && other.transform.parent.parent.Find("Position").Find("bdPosition") != null)
                    {
                        RelativeX = transform.Find("Position").position.x - other.transform.parent.parent.Find("Position").Find("bdPosition").position.x;
                        RelativeY = transform.Find("Position").position.y - other.transform.parent.parent.Find("Position").Find("bdPosition").position.y;
                        // The effect is offset from the target's centre toward the attack point by
                        // the unit direction times half the body box. For example, relative (3, 4)
                        // has length 5, and a box of (2, 4) gives (0.6, 1.6).
                        AddX = RelativeX / Mathf.Sqrt(RelativeX * RelativeX + RelativeY * RelativeY) * other.transform.parent.parent.GetComponent<Control>().bdBody.size.x / 2;
                        AddY = RelativeY / Mathf.Sqrt(RelativeX * RelativeX + RelativeY * RelativeY) * other.transform.parent.parent.GetComponent<Control>().bdBody.size.y / 2;
                        // Clamping each axis to the relative distance keeps the effect from
                        // passing the attack point when that point is closer than the box edge.
                        if (Mathf.Abs(AddX) > Mathf.Abs(RelativeX))
                        {
                            AddX = RelativeX;
                        }
                        if (Mathf.Abs(AddY) > Mathf.Abs(RelativeY))
                        {
                            AddY = RelativeY;
                        }
                        // HitEffect1 is overwritten with the new instance, so only the latest
                        // spawn is kept; the z rotation is random.
                        HitEffect1 = Instantiate(HitEffect, new Vector3(other.transform.parent.parent.Find("Position").Find("bdPosition").position.x + AddX, other.transform.parent.parent.Find("Position").Find("bdPosition").position.y + AddY, 0), Quaternion.Euler(0, 0, Random.Range(0f, 360f)));
                    }
                }
                else if (hurtType == 2 || hurtType == 3)
                {
                    if (this.transform.Find("Position").gameObject != null && other.transform.parent.parent.Find("Position").Find("bdPosition").Find("HurtFly") != null)
                    {
                        RelativeX = transform.Find("Position").position.x - other.transform.parent.parent.Find("Position").Find("bdPosition").Find("HurtFly").position.x;
                        RelativeY = transform.Find("Position").position.y - other.transform.parent.parent.Find("Position").Find("bdPosition").Find("HurtFly").position.y;
                        AddX = RelativeX / Mathf.Sqrt(RelativeX * RelativeX + RelativeY * RelativeY) * other.transform.parent.parent.GetComponent<Control>().bdBody.size.x / 2;
                        AddY = RelativeY / Mathf.Sqrt(RelativeX * RelativeX + RelativeY * RelativeY) * other.transform.parent.parent.GetComponent<Control>().bdBody.size.y / 2;
                        if (Mathf.Abs(AddX) > Mathf.Abs(RelativeX))
                        {
                            AddX = RelativeX;
                        }
                        if (Mathf.Abs(AddY) > Mathf.Abs(RelativeY))
                        {
                            AddY = RelativeY;
                        }
                        HitEffect1 = Instantiate(HitEffect, new Vector3(other.transform.parent.parent.Find("Position").Find("bdPosition").Find("HurtFly").position.x + AddX, other.transform.parent.parent.Find("Position").Find("bdPosition").Find("HurtFly").position.y + AddY, 0), Quaternion.Euler(0, 0, Random.Range(0f, 360f)));
                    }
                }
            }
        }
        // Fire targets are checked separately from the character branch, using the team stored on
        // the Fire component.
        if (other.gameObject.CompareTag("bdFire") && other.transform.parent.parent.GetComponent<Fire>().team != transform.parent.parent.GetComponent<Control>().team)
        {
            other.transform.parent.parent.GetComponent<Fire>().TakeDamage( damage);
        }

    }
    
     private void OnTriggerStay2D(Collider2D other)//碰撞后移动到指定位置（跟随动作）
     {
         if (other.gameObject.CompareTag("bdCharacter") && other.transform.parent.parent.GetComponent<Control>().team != transform.parent.parent.GetComponent<Control>().team && isCatching)
         {
             // MoveTowards never overshoots, so the target settles exactly on CatchPosition. Each
             // physics step moves it at most CatchingSpeed times deltaTime, e.g. 25 × 0.02 = 0.5
             // units.
             other.transform.parent.parent.position = Vector3.MoveTowards(other.transform.parent.parent.position, this.transform.Find("CatchPosition").position, CatchingSpeed * Time.deltaTime);
         }

     }
    /// <summary>
    /// Nothing in this class sets it, so the pull stays off until another script or the Inspector
    /// turns it on.
    /// </summary>
    public bool isCatching = false; 
    public float CatchingSpeed = 25;




   
}
