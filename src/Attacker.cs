/*
 * Drives a spawned attack object: it faces right or left from Direction1, sets its Rigidbody2D
 * velocity, plays Animator states, fires named camera impulses and spawns more attack prefabs.
 * Start caches the Animator and Rigidbody2D that the move and animation methods use. AddAttacker
 * gives each copy it spawns this object's Direction1, team and ParentCharacter, so chained attacks
 * share one owner and facing.
 */
using Cinemachine;
using UnityEngine;

public class Attacker : MonoBehaviour
{

    public GameObject ParentCharacter;
    public int team;
    public int Direction1;

    private Animator myAnim;
    private Rigidbody2D myRigidbody;

    //Creat Other Object
    public GameObject[] newAttacker;
    public GameObject[] newAttacker1;

    public Transform TempPos;

    public bool IsMoveToTarget;

    public float weight;

    // Use this for initialization
    void Start()
    {
        myAnim = GetComponent<Animator>();
        myRigidbody = GetComponent<Rigidbody2D>();
        Flip();
    }

    /// <summary>
    /// Index a picks both the prefab and its spawn marker, the child of AttackerComponent/Position
    /// named by a's digits (a = 2 finds "2"). A prefab flagged IsMoveToTarget, when the owner's
    /// Control has a target, spawns at the marker's offset from this object added to the target's
    /// position: marker (5,1), this (3,1), target (10,0) give (12,0). Slot a of newAttacker1 keeps
    /// only the latest copy.
    /// </summary>
    public int AddAttacker(int a)
    {
        string numberToString = a.ToString();

        if(newAttacker[a].GetComponent<Attacker>().IsMoveToTarget == false || ParentCharacter.GetComponent<Control>().targetCharacter == null)
        {
            newAttacker1[a] = Instantiate(newAttacker[a], transform.Find("AttackerComponent").Find("Position").Find(numberToString).position, transform.rotation);
        }
        else
        {
            newAttacker1[a] = Instantiate(newAttacker[a], transform.Find("AttackerComponent").Find("Position").Find(numberToString).position - transform.position + ParentCharacter.GetComponent<Control>().targetCharacter.position, transform.rotation);
        }

        newAttacker1[a].GetComponent<Attacker>().Direction1 = this.Direction1;
        newAttacker1[a].GetComponent<Attacker>().team = team;
        newAttacker1[a].GetComponent<Attacker>().ParentCharacter = ParentCharacter;
        return 0;
    }

    // Update is called once per frame
    void Update()
    {
        Flip();
    }

    public void DoImpulse(string c)
    {
        transform.Find("EffectComponent").Find("ImpulseComponent").Find(c).GetComponent<CinemachineImpulseSource>().GenerateImpulse();
    }

    public int GotoAndPlay(string c)
    {
        myAnim.speed = 1;
        myAnim.Play(c);
        return 0;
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
        // Only 1 and -1 change rotation; any other value keeps the current facing, and 180 degrees
        // about y mirrors the object.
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
        // Speed is scaled by Direction1, so Direction1 = -1 and x = 4 give a horizontal velocity
        // of -4.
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

    public void MovePos()
    {
        transform.position = new Vector3(TempPos.position.x, TempPos.position.y, TempPos.position.z);
    }

    public void MoveToTarget()
    {
        // Places the object at target + TempPos - current position, e.g. target (10,0,0), TempPos
        // (2,1,0) and current (1,0,0) give (11,1,0).
        if(ParentCharacter != null && ParentCharacter.GetComponent<Control>().targetCharacter != null)
        transform.position = new Vector3(ParentCharacter.GetComponent<Control>().targetCharacter.position.x + TempPos.position.x - transform.position.x, ParentCharacter.GetComponent<Control>().targetCharacter.position.y + TempPos.position.y - transform.position.y, ParentCharacter.GetComponent<Control>().targetCharacter.position.z + TempPos.position.z - transform.position.z);
    }
}
