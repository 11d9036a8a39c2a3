/*
 * Runs a projectile with its own health: Start copies healthSum into health, launches the body at
 * (Direction1 * startX, startY) and starts the Fade coroutine. Both the timed fade and health
 * running out set the Animator bool "Hit", so the Animator decides how the projectile ends.
 * TakeDamage is the only way health drops, and Update checks it every frame.
 */
using Cinemachine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fire : MonoBehaviour
{
    public GameObject ParentCharacter;
    public float FadeTime;

    public int team;
    public int Direction1;

    private Animator myAnim;
    private Rigidbody2D myRigidbody;

    public float weight;
    public float healthSum;
    float health;

    public float startX;
    public float startY;

    /// <summary>
    /// Kept so the timed fade can be stopped later.
    /// </summary>
    public Coroutine coFade;

    // Use this for initialization
    void Start()
    {
        myAnim = GetComponent<Animator>();
        myRigidbody = GetComponent<Rigidbody2D>();
        Flip();
        health = healthSum;

        coFade = StartCoroutine(Fade());

        // Direction1 = -1, startX = 6 and startY = 2 give an initial velocity of (-6, 2).
        Vector2 PlayerMove = new Vector2(Direction1 * startX, startY);
        myRigidbody.velocity = PlayerMove;
    }

    IEnumerator Fade()
    {
        // A FadeTime of zero or less skips the timed fade, leaving health as the only way to end.
        if(FadeTime > 0)
        {
            yield return new WaitForSeconds(FadeTime);
            myAnim.SetBool("Hit", true);
        }
    }

    // Update is called once per frame
    void Update()
    {
        Flip();
        CheckDelete();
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

    public void Flip()
    {
        if (Direction1 == 1)
        {
            transform.rotation = Quaternion.Euler(0, 0, 0);
        }
        if (Direction1 == -1)
        {
            transform.rotation = Quaternion.Euler(0, 180, 0);
        }
    }

    public int StopMove()
    {
        Vector2 PlayerMove = new Vector2(0, myRigidbody.velocity.y);
        myRigidbody.velocity = PlayerMove;
        return 1;
    }

    public int MoveX(float x)
    {
        Vector2 PlayerMove = new Vector2(Direction1 * x, myRigidbody.velocity.y);
        myRigidbody.velocity = PlayerMove;
        return 1;
    }

    public int MoveY(float y)
    {
        Vector2 PlayerMove = new Vector2(myRigidbody.velocity.x, y);
        myRigidbody.velocity = PlayerMove;
        return 1;
    }

    public int TakeDamage(float damage)
    {
        // Damage may drive health below zero; CheckDelete reacts on the next Update.
        health -= damage;

        return 0;
    }

    public void CheckDelete()
    {
        if(health <= 0)
        {
            myAnim.SetBool("Hit", true);
        }
    }
}
