/*
 * Tracks a fighting character's health, magic, stamina and SuperShield, and turns incoming hits
 * into damage, knockback and hurt animations on the sibling Control component. Each frame, Update
 * checks for death, regenerates stamina according to the current animation, and clears SuperShield
 * during idle, run, jump or JumpFall. BeenHurt spends SuperShield first; the resulting stamina and
 * shield then decide between the light break knockback and the full hit reaction. Die counts a
 * death once LieDown plays while deathDetection is 1, and Reborn may start a timed respawn that
 * re-runs Start on both components.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CharacterStatistic : MonoBehaviour
{
	public GameObject GameControl;
	private Animator myAnim;
	
	private Rigidbody2D myRigidbody;
	private int temp;
	
	public float RebornTime;

	public float healthSum;  // 生命值
	public float health;     // 生命值
    
	public float MpSum;   //魔力值
    public float Mp;      //魔力值
    public float FireMp;
	
	public float StaminaSum;  //体力值
	public float Stamina;     //体力值
	public float SuperShield; //霸体

	public float weight;  // 角色体重
	/// <summary>
	/// Set to 1 by DeathDetection, and back to 0 by EndDeathDetection or Start. Die only counts a
	/// death while it is 1.
	/// </summary>
	public int deathDetection; // 死亡检测，避免重复奖励击杀数

	public int KillNum;  //击杀数
	public int DeathNum; //死亡次数
	public GameObject[] walkEffectGround;
	
	public GameObject HurtSound1;
	public GameObject HurtSound2;
	public GameObject DeathSound;

	/// <summary>
	/// Set only when Reborn runs in GameMode 1.
	/// </summary>
	public Coroutine coReborn;
	
	// Use this for initialization
    void Start()
    {
	    // Start is re-run by WaitForSecondsToReborn, so these lines also refill resources on
	    // respawn. SuperShield, FireMp and the death and kill counts are not reset here.
	    health = healthSum;   //玩家复活后的初始生命值
	    Mp = MpSum;           //玩家复活后初始蓝量
	    Stamina = StaminaSum; //玩家复活后初始体力

        myAnim = GetComponent<Animator>();
        deathDetection = 0;                              // 死亡检测清零
		
		// GameControl
		if (GameObject.FindGameObjectWithTag("GameController") != null)
		{
			// If no object carries the tag, GameControl keeps whatever was assigned in the
			// Inspector.
			GameControl = GameObject.FindGameObjectWithTag("GameController");
		}

	}

	// If animation currrent playing is C then return 1;
	public int CheckAnimationIsPlaying(string c)
	{
		// Only Animator layer 0 is checked. The result is an int, so callers compare it with 1 or
		// 0.
		if (myAnim.GetCurrentAnimatorStateInfo(0).IsName(c))
		{
			return 1;
		}
		return 0;
	}

	// Go to frame and play with given animation name C
	public int GotoAndPlay(string c)
	{
		// Speed is forced back to 1, so an animator that was slowed or paused plays at normal
		// rate.
		myAnim.speed = 1f;
		myAnim.Play(c);
		return 0;
    }
    public int IsActive(int a)   //角色消失
    {
        if (a == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }

        return 0;
    }

    public int DeathDetection()
	{
		deathDetection = 1;
		return 0;
	}

	public int EndDeathDetection()
	{
		deathDetection = 0;
		return 0;
	}

	// 角色移动时，自动在站的地面上产生一个脚底粒子
	public int WalkEffectGround()
	{
		// Only the first prefab is used. An empty array, or a missing BodyComponent/RunFeet child,
		// throws here.
		Instantiate(walkEffectGround[0], transform.Find("BodyComponent").Find("RunFeet").position, transform.localRotation);
		return 0;
	}

	// Update is called once per frame
	void Update ()
    {
		// Die runs before StaminaRecover, so the death checks see this frame's health first.
		Die();
		StaminaRecover();
		// Any shield built by GenerateSuperShield only survives while some other animation, such
		// as an attack or hurt state, is playing.
		if (CheckAnimationIsPlaying("idle") == 1 || CheckAnimationIsPlaying("jump") == 1 || CheckAnimationIsPlaying("JumpFall") == 1 || CheckAnimationIsPlaying("run") == 1)
		{
			SuperShieldDelete();
		}
	}
	public void TakeDamage(int damage)
	{
		health -= damage;
		return;
	}
	public void StaminaRecover()
	{
		// Stamina regains a fixed amount per frame, with no Time.deltaTime scaling. From 0 with
		// StaminaSum 100, idle refills it in 250 frames and running takes 500.
		if (Stamina < StaminaSum)
		{
			if (CheckAnimationIsPlaying("idle") == 1 || CheckAnimationIsPlaying("JumpFall") == 1)
			{
				Stamina += 0.4f;
			}
			if (CheckAnimationIsPlaying("run") == 1 || CheckAnimationIsPlaying("jump") == 1)
			{
				Stamina += 0.2f;
			}
			if (Stamina > StaminaSum)
			{
				Stamina = StaminaSum;
			}
			// BeenHurt can drive Stamina below -100; this clamps it on the next frame that passes
			// the outer check.
			if(Stamina<-100)
			{
				Stamina = -100;
			}
		}
	}
	public void GenerateSuperShield(float a)   //霸体产生
	{
		// The shield is additive, so repeated calls stack until SuperShieldDelete or a hit uses it
		// up.
		SuperShield += a;
	}
	public void SuperShieldDelete()       //霸体抵消
	{
		SuperShield = 0;
	}

	public void BeenHurt(float breakDefence, float damage, int hitType, int hurtType, float hurtTime, float hitX, float hitY, float breakX, float breakY)
	{
		//霸体抵挡量
		if (SuperShield > 0)
		{
			//霸体能完全抵挡
			if (SuperShield >= damage)
			{
				// Example: shield 30 and damage 20 leave the shield at 10 and cost 4 health.
				SuperShield -= damage;
				health -= damage / 5;
			}
			//只能部分抵挡，破掉防御进行伤害结算
			else
			{
				// Example: shield 10 and damage 25 cost 2 health and then 15 more, 17 in all, and
				// the shield is emptied.
				health -= SuperShield / 5;
				health -= (damage - SuperShield);
				SuperShield = 0;
			}

		}
		//没有霸体状态
		else
		{
			health -= damage;
			SuperShield = 0;
		}
		// breakDefence drains stamina whether or not a shield absorbed the hit.
		Stamina -= breakDefence;
		// While stamina stays at or above 0, or any shield remains, only the break knockback is
		// applied, with no hurt animation and no element effect. Example: Stamina 10 and
		// breakDefence 15 give -5, so with no shield the full hit branch runs.
		if (Stamina >= 0 || SuperShield>0)
		{
			transform.GetComponent<Control>().MoveX(breakX);
			transform.GetComponent<Control>().MoveY(breakY);
		}
		else
		{
			transform.GetComponent<Control>().MoveX(hitX);
			transform.GetComponent<Control>().MoveY(hitY);
			// These flags on Control are set from the hit vector alone: a downward hitY of -50 or
			// less marks a fast fall, and a horizontal speed of 80 or more marks a fast fly.
			if (hitY<=-50 ) //这里判定伤害使人有向下的分速度
			{
				transform.GetComponent<Control>().IsHurtFastFall = 1;
			}
			else
			{
				transform.GetComponent<Control>().IsHurtFastFall = 0;
			}
			if (Mathf.Abs(hitX) >= 80)
			{
				transform.GetComponent<Control>().IsHurtFastFly = 1;
			}
			else
			{
				transform.GetComponent<Control>().IsHurtFastFly = 0;
			}
			transform.GetComponent<Control>().StopWaitForSecondsToPlayIdle();
			if (health > 0)
			{
				// hurtType values other than 1, 2 or 3 apply knockback but play no hurt animation.
				if (hurtType == 1)
				{
					if (CheckAnimationIsPlaying("HurtFly1") == 1 || CheckAnimationIsPlaying("HittenDown") == 1)  // 如果角色表现为被击飞，则表现方式如下
					{
						// Random.Range with ints returns 0 to 9, so temp <= 3 plays the sound 4
						// times in 10.
						temp = Random.Range(0, 10);
						if (temp <= 3 && HurtSound1!=null)
                        {
							HurtSound1.GetComponent<AudioSource>().PlayOneShot(HurtSound1.GetComponent<AudioSource>().clip);
						}
						// A target that is already airborne or down is relaunched only when hitY
						// is -10 or more, with extra upward speed when hitY is not negative.
						if (hitY >= -10)
						{
							transform.GetComponent<Control>().GotoAndPlay("HurtFly1");
							if (hitY >= 0)
							{
								transform.GetComponent<Control>().addSpeed(0f, 20f);
							}
						}
						else
						{
							// 如果被击打方向向下，则被击打后倒地，不能再次以被击飞形式表现
							transform.GetComponent<Control>().GotoAndPlay("HittenDown");
						}
					}
					else
					{
						transform.GetComponent<Control>().GotoAndPlay("hurt");
						transform.GetComponent<Control>().WaitForSecondsToPlayIdle(hurtTime);
						// 音效
						temp = Random.Range(0, 10);
						if (temp <= 3 && HurtSound1 != null)
						{
							HurtSound1.GetComponent<AudioSource>().PlayOneShot(HurtSound1.GetComponent<AudioSource>().clip);
						}
					}
				}
				if (hurtType == 2)
				{
					// 如果被击打方向向下，则被击打后倒地，不能再次以被击飞形式表现
					if (hitY >= -10)
					{
						temp = Random.Range(0, 10);
						if (temp <= 3 && HurtSound2 != null)
						{
							HurtSound2.GetComponent<AudioSource>().PlayOneShot(HurtSound2.GetComponent<AudioSource>().clip);
						}
						transform.GetComponent<Control>().GotoAndPlay("HurtFly1");
					}
					else
					{
						// 音效
						temp = Random.Range(0, 10);
						if (temp <= 3 && HurtSound2 != null)
						{
							HurtSound2.GetComponent<AudioSource>().PlayOneShot(HurtSound2.GetComponent<AudioSource>().clip);
						}
						transform.GetComponent<Control>().GotoAndPlay("HittenDown");
					}
				}
				if (hurtType == 3)
				{
					// 音效
					temp = Random.Range(0, 10);
					if (temp <= 3 && HurtSound2 != null)
					{
						HurtSound2.GetComponent<AudioSource>().PlayOneShot(HurtSound2.GetComponent<AudioSource>().clip);
					}
					transform.GetComponent<Control>().GotoAndPlay("HurtFly2");
				}
			}

			// The cast binds before the division: damage 25.7 becomes 25 and then 2. If
			// bdComponent or bdEffect is missing, the Find chain throws.
			if (hitType == 7 && transform.Find("bdComponent").Find("bdEffect").Find("Fire") != null)
			{
				transform.Find("bdComponent").Find("bdEffect").Find("Fire").gameObject.SetActive(true);
				transform.Find("bdComponent").Find("bdEffect").Find("Fire").GetComponent<SpecialHitEffect>().damage = (int)damage / 10;
			}
			if (hitType == 8 && transform.Find("bdComponent").Find("bdEffect").Find("Ice") != null)
			{
				transform.Find("bdComponent").Find("bdEffect").Find("Ice").gameObject.SetActive(true);
				transform.Find("bdComponent").Find("bdEffect").Find("Ice").GetComponent<SpecialHitEffect>().damage = (int)damage / 10;
			}
			if (hitType == 9 && transform.Find("bdComponent").Find("bdEffect").Find("Lightening") != null)
			{
				transform.Find("bdComponent").Find("bdEffect").Find("Lightening").gameObject.SetActive(true);
				transform.Find("bdComponent").Find("bdEffect").Find("Lightening").GetComponent<SpecialHitEffect>().damage = (int)damage / 10;
			}
		}
	}
	public void Die()   //角色死亡
	{
		// This runs every frame while health stays at or below 0, until Start refills it on
		// respawn.
		if (health <= 0)
		{
			if (CheckAnimationIsPlaying("hurt") == 1)
			{
				transform.GetComponent<Control>().StopWaitForSecondsToPlayIdle();
			}
				// 如果角色处在带侧翻的死亡状态，死亡检测数为1，则表示角色死亡
				if (CheckAnimationIsPlaying("LieDown") == 1 && deathDetection == 1)
				{
					// Playing "die" below leaves LieDown, so this block does not repeat on the
					// next frame.
					DeathNum++;
					if (transform.GetComponent<Control>().BeenAttackedCharacter != null)
					{
						transform.GetComponent<Control>().BeenAttackedCharacter.transform.GetComponent<CharacterStatistic>().KillNum++;
					}
                    if (DeathSound != null)
                    {
						DeathSound.GetComponent<AudioSource>().PlayOneShot(DeathSound.GetComponent<AudioSource>().clip);
					}
					Reborn();
					GotoAndPlay("die");
				}
			if (CheckAnimationIsPlaying("LieDown") == 0 && CheckAnimationIsPlaying("HurtFly1") == 0 && CheckAnimationIsPlaying("HurtFly2") == 0  //如果生命值为负，而不处于死亡动画时，显示为被击飞并且下落时始终被击飞状态
					&& CheckAnimationIsPlaying("HittenDown") == 0 && CheckAnimationIsPlaying("LieDown") == 0 && CheckAnimationIsPlaying("die") == 0)
			{
				GotoAndPlay("HurtFly2");
			}
		}
	}


	public int Reborn()
	{
		// Outside GameMode 1, or with no GameControl, the character stays dead.
		if (GameControl != null && GameControl.GetComponent<GameControl>().GameMode == 1)  // 如果是计时模式
		{
			coReborn = StartCoroutine(WaitForSecondsToReborn(RebornTime));    // 等待任意时间表演死亡演出
		}
		return 0;
	}

	IEnumerator WaitForSecondsToReborn(float time)  //复活时间
    {
		yield return new WaitForSeconds(time);
		//优先触发冷却时间为0
		transform.GetComponent<Control>().CDRecount();
		// Re-running Start refills health, which stops Die from triggering. Control is reset next,
		// and only then does the character move to its birth place and go idle.
		Start();
		transform.GetComponent<Control>().Start();
		transform.GetComponent<Control>().MoveToBornPlace();
		transform.GetComponent<Control>().GoToIdle();
	}
}
