/*
 * Runs a hit effect nested three levels below a character and uses that ancestor's Control,
 * SpriteRenderer and CharacterStatistic. Each LateUpdate sets the Animator bool "fade" while the
 * character shows none of its four hurt states, and clears it while one plays. The colour methods
 * tint the ancestor's sprite, and TakeDamage subtracts damage from its health.
 */
using UnityEngine;

public class SpecialHitEffect : MonoBehaviour
{
    public Animator myAnim;

    SpriteRenderer sr;

    public int damage;
    // Use this for initialization
    void Start()
    {
        myAnim = GetComponent<Animator>();

        // sr stays unset when the ancestor has no SpriteRenderer.
        if (transform.parent.parent.parent.GetComponent<SpriteRenderer>() != null)
        {
            sr = transform.parent.parent.parent.GetComponent<SpriteRenderer>();
        }
    }

    // Update is called once per frame
    void LateUpdate()
    {
        Fade();
    }

    public void Fade()
    {
        // Fades only when CheckAnimationIsPlaying returns 0 for every one of hurt, HurtFly1,
        // HurtFly2 and HittenDown.
        if (transform.parent.parent.parent.GetComponent<Control>().CheckAnimationIsPlaying("hurt") == 0 && transform.parent.parent.parent.GetComponent<Control>().CheckAnimationIsPlaying("HurtFly1") == 0 && transform.parent.parent.parent.GetComponent<Control>().CheckAnimationIsPlaying("HurtFly2") == 0 && transform.parent.parent.parent.GetComponent<Control>().CheckAnimationIsPlaying("HittenDown") == 0)
        {
            myAnim.SetBool("fade", true);
        }
        else
        {
            myAnim.SetBool("fade", false);
        }
    }

    public int ChangeAnimSpeed(float n)
    {
        myAnim.speed = n;
        return 0;
    }

    public int Destroy()
    {
        Destroy(gameObject);
        Resources.UnloadUnusedAssets();
        return 0;
    }

    public int IsActive(int a)
    {
        // 0 deactivates the object; any other value activates it.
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

    /// <summary>
    /// Sets one channel and resets the others to 1, so changeParentColorR(0.5) gives (0.5, 1, 1, 1)
    /// and drops any earlier tint.
    /// </summary>
    public int changeParentColorR(float a)
    {
        sr.color = new Color(a, 1, 1, 1);
        return 0;
    }

    public int changeParentColorG(float a)
    {
        sr.color = new Color(1, a, 1, 1);
        return 0;
    }

    public int changeParentColorB(float a)
    {
        sr.color = new Color(1, 1, a, 1);
        return 0;
    }

    public int changeParentColorA(float a)
    {
        sr.color = new Color(1, 1, 1, a);
        return 0;
    }

    public int TakeDamage()
    {
        // Each call subtracts damage once, so calling it twice takes double damage.
        transform.parent.parent.parent.GetComponent<CharacterStatistic>().health -= damage;
        return 0;
    }
}
