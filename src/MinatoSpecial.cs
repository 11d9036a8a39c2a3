/*
 * Drives the special moves of one character through its Control component, with public methods
 * that are called while the moves run. Marker objects for the L3, U1 and U2 moves are held in the
 * KuWu fields; MinatoU1KuWu on the markers fills and clears the U1 and U2 ones. Each teleport step
 * records the marker's position, draws a streak attacker from the previous point to it, moves the
 * character onto the marker and destroys it. Update switches the two special AI objects off again
 * once Control reports 0 for their animation.
 */
using UnityEngine;
using Cinemachine;

public class MinatoSpecial : MonoBehaviour
{
    public GameObject L3KuWu;
    public GameObject L3SpecialAI;
    public GameObject U1KuWu1;
    public GameObject U1KuWu2;
    /// <summary>
    /// Positions saved by the teleport steps, so the next step in the chain can start its streak
    /// from the previous marker.
    /// </summary>
    private float TempU1KuWu1x;
    private float TempU1KuWu1y;
    private float TempU1KuWu2x;
    private float TempU1KuWu2y;
    public GameObject U2KuWu1;
    public GameObject U2KuWu2;
    public GameObject U2KuWu3;
    public GameObject U2KuWu4;
    private float TempU2KuWu1x;
    private float TempU2KuWu1y;
    private float TempU2KuWu2x;
    private float TempU2KuWu2y;
    private float TempU2KuWu3x;
    private float TempU2KuWu3y;
    private float TempU2KuWu4x;
    private float TempU2KuWu4y;
    public GameObject U1SpecialAI;
    
    /// <summary>
    /// Length and angle in degrees of the last streak, set by AddToPointShunAttacker.
    /// </summary>
    private float ToPointDistance;
    public float ToPointAngle;

    // Start is called before the first frame update
    void Start()
    {
       
    }

    // Update is called once per frame
    void Update()
    {
        // The AI objects are only turned on by EnableL3SpecialAI and EnableU1SpecialAI. This check
        // turns each one off when CheckAnimationIsPlaying returns 0 for its animation name.
        if(transform.GetComponent<Control>().CheckAnimationIsPlaying("L3")==0)
        {
            if(L3SpecialAI.activeSelf==true)
            {
                L3SpecialAI.SetActive(false);
            }
            
        }
        if(transform.GetComponent<Control>().CheckAnimationIsPlaying("U1") == 0)
        {
            if (U1SpecialAI.activeSelf == true)
            {
                U1SpecialAI.SetActive(false);
            }

        }
    }

    public void L3AddKuWu()
    {
        transform.GetComponent<Control>().AddAttacker(0);
    }
    public void L3KuWuShun()
    {
        if (L3KuWu != null)
        {
            // The character lands 6 units above the marker, with z forced to 0. The reference is
            // cleared after the marker is destroyed, so a second call does nothing.
            transform.GetComponent<Control>().TempPos.position = new Vector3(L3KuWu.transform.position.x, L3KuWu.transform.position.y + 6, 0);
            transform.GetComponent<Control>().MovePos();
            L3KuWu.GetComponent<Attacker>().Destroy();
            L3KuWu = null;
        }
    }
    public void EnableL3SpecialAI()
    {
        L3SpecialAI.SetActive(true);
    }


    public void U1AddKuWu(int num)
    {
        transform.GetComponent<Control>().AddAttacker(num);
    }
    /// <summary>
    /// Spawns the attacker for the first empty U2 slot, using indices 10 to 13 for slots 1 to 4.
    /// With all four slots filled, nothing is spawned.
    /// </summary>
    public void U2AddKuWu()
    {
        if(U2KuWu1 == null)
        {
            transform.GetComponent<Control>().AddAttacker(10);
        }
        else if (U2KuWu2 == null)
        {
            transform.GetComponent<Control>().AddAttacker(11);
        }
        else if (U2KuWu3 == null)
        {
            transform.GetComponent<Control>().AddAttacker(12);
        }
        else if (U2KuWu4 == null)
        {
            transform.GetComponent<Control>().AddAttacker(13);
        }
    }

    /// <summary>
    /// Steps are meant to run in order. Step 1 draws the streak from the character's own position
    /// to marker 1; step 2 draws it from the position saved for marker 1 to marker 2. If the marker
    /// for a step is gone, the character is sent to idle instead. Any other value of a does
    /// nothing.
    /// </summary>
    public void U1KuWuShun(int a)
    {
        if(a == 1)
        {
            if(U1KuWu1 != null)
            {
                TempU1KuWu1x = U1KuWu1.transform.position.x;
                TempU1KuWu1y = U1KuWu1.transform.position.y;
                AddToPointShunAttacker(transform.position.x, transform.position.y, TempU1KuWu1x, TempU1KuWu1y,5);
                transform.GetComponent<Control>().TempPos.position = new Vector3(U1KuWu1.transform.position.x, U1KuWu1.transform.position.y, 0);
                transform.GetComponent<Control>().MovePos();
                U1KuWu1.GetComponent<Attacker>().Destroy();
                U1KuWu1 = null;
            }
            else
            {
                transform.GetComponent<Control>().GoToIdle();
            }
        }
        else if (a == 2)
        {
            if (U1KuWu2 != null)
            {
                TempU1KuWu2x = U1KuWu2.transform.position.x;
                TempU1KuWu2y = U1KuWu2.transform.position.y;
                // Uses the coordinates saved by step 1, so calling step 2 without step 1 earlier
                // starts the streak from whatever was last stored there.
                AddToPointShunAttacker(TempU1KuWu1x, TempU1KuWu1y, TempU1KuWu2x, TempU1KuWu2y, 5);
                transform.GetComponent<Control>().TempPos.position = new Vector3(U1KuWu2.transform.position.x, U1KuWu2.transform.position.y, 0);
                transform.GetComponent<Control>().MovePos();
                U1KuWu2.GetComponent<Attacker>().Destroy();
                U1KuWu2 = null;
            }
            else
            {
                transform.GetComponent<Control>().GoToIdle();
            }
        }
    }

    /// <summary>
    /// Same chain as U1KuWuShun, over four markers. Step n streaks from the position saved at step
    /// n-1 to marker n; step 1 starts from the character itself.
    /// </summary>
    public void U2KuWuShun(int a)
    {
        if (a == 1)
        {
            if (U2KuWu1 != null)
            {
                TempU2KuWu1x = U2KuWu1.transform.position.x;
                TempU2KuWu1y = U2KuWu1.transform.position.y;
                AddToPointShunAttacker(transform.position.x, transform.position.y, TempU2KuWu1x, TempU2KuWu1y,5);
                transform.GetComponent<Control>().TempPos.position = new Vector3(U2KuWu1.transform.position.x, U2KuWu1.transform.position.y, 0);
                transform.GetComponent<Control>().MovePos();
                U2KuWu1.GetComponent<Attacker>().Destroy();
                U2KuWu1 = null;
            }
            else
            {
                transform.GetComponent<Control>().GoToIdle();
            }
        }
        else if(a == 2)
        {
            if (U2KuWu2 != null)
            {
                TempU2KuWu2x = U2KuWu2.transform.position.x;
                TempU2KuWu2y = U2KuWu2.transform.position.y;
                AddToPointShunAttacker(TempU2KuWu1x, TempU2KuWu1y, TempU2KuWu2x, TempU2KuWu2y,5);
                transform.GetComponent<Control>().TempPos.position = new Vector3(U2KuWu2.transform.position.x, U2KuWu2.transform.position.y, 0);
                transform.GetComponent<Control>().MovePos();
                U2KuWu2.GetComponent<Attacker>().Destroy();
                U2KuWu2 = null;
            }
            else
            {
                transform.GetComponent<Control>().GoToIdle();
            }
        }
        else if(a == 3)
        {
            if (U2KuWu3 != null)
            {
                TempU2KuWu3x = U2KuWu3.transform.position.x;
                TempU2KuWu3y = U2KuWu3.transform.position.y;
                AddToPointShunAttacker(TempU2KuWu2x, TempU2KuWu2y, TempU2KuWu3x, TempU2KuWu3y,5);
                transform.GetComponent<Control>().TempPos.position = new Vector3(U2KuWu3.transform.position.x, U2KuWu3.transform.position.y, 0);
                transform.GetComponent<Control>().MovePos();
                U2KuWu3.GetComponent<Attacker>().Destroy();
                U2KuWu3 = null;
            }
            else
            {
                transform.GetComponent<Control>().GoToIdle();
            }
        }
        else if (a == 4)
        {
            if (U2KuWu4 != null)
            {
                TempU2KuWu4x = U2KuWu4.transform.position.x;
                TempU2KuWu4y = U2KuWu4.transform.position.y;
                AddToPointShunAttacker(TempU2KuWu3x, TempU2KuWu3y, TempU2KuWu4x, TempU2KuWu4y,5);
                transform.GetComponent<Control>().TempPos.position = new Vector3(U2KuWu4.transform.position.x, U2KuWu4.transform.position.y, 0);
                transform.GetComponent<Control>().MovePos();
                U2KuWu4.GetComponent<Attacker>().Destroy();
                U2KuWu4 = null;
            }
            else
            {
                transform.GetComponent<Control>().GoToIdle();
            }
        }
    }

    public void EnableU1SpecialAI()
    {
        U1SpecialAI.SetActive(true);
    }
    /// <summary>
    /// Computes the straight-line distance and angle from start to end, spawns attacker
    /// AttackerNum, and stretches and turns its main and AttackComponent children to span the gap.
    /// For start (0,0) and end (3,4) the distance is 5 and the angle about 53.13 degrees. main then
    /// gets x scale 5 / 33.75, about 0.148, and AttackComponent gets 5 / 34, about 0.147, both
    /// rotated to 53.13 about z. The children are looked up by name in Attacker1[AttackerNum] right
    /// after AddAttacker.
    /// </summary>
    public void AddToPointShunAttacker(float startX,float startY,float endX,float endY,int AttackerNum)
    {
        ToPointDistance = Mathf.Sqrt((endX - startX) * (endX - startX) + (endY - startY) * (endY - startY));
        // Atan2 keeps the correct quadrant, and the result ranges from -180 to 180 degrees.
        ToPointAngle = Mathf.Atan2((endY - startY), (endX - startX)) * 180f / Mathf.PI;
        transform.GetComponent<Control>().AddAttacker(AttackerNum);
        transform.GetComponent<Control>().Attacker1[AttackerNum].transform.Find("main").localScale = new Vector3(ToPointDistance/33.75f,1.5f,1);
        transform.GetComponent<Control>().Attacker1[AttackerNum].transform.Find("main").rotation = Quaternion.Euler(0, 0, ToPointAngle);
        transform.GetComponent<Control>().Attacker1[AttackerNum].transform.Find("AttackComponent").localScale = new Vector3(ToPointDistance / 34f, 1.5f, 1);
        transform.GetComponent<Control>().Attacker1[AttackerNum].transform.Find("AttackComponent").rotation = Quaternion.Euler(0, 0, ToPointAngle);
    }
}
