/*
 * Makes the AI's virtual controls for ControlNarutoYFS each frame from positions instead of player
 * input. With no enemy target, it steers the Position child toward the map's target point; with a
 * target, toward that enemy. Horizontal, Vertical and Jump come from the x and y gaps. K1 and K2
 * are only reset in Start and are otherwise set by AtmAINarutoYFS triggers.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Cinemachine;

public class InputManagerNarutoYFS : MonoBehaviour
{
    /// <summary>
    /// Horizontal and Vertical take -1, 0 or 1; Jump, K1 and K2 take 0 or 1.
    /// </summary>
    public int Horizontal;
    public int Vertical;
    public int Jump;
    public int K1;
    public int K2;
    // Start is called before the first frame update
    void Start()
    {
        Horizontal = 0;
        Vertical = 0;
        Jump = 0;
        K1 = 0;
        K2 = 0;
    }

    // Update is called once per frame
    void Update()
    {
        Input();
    }
    void Input()
    {
        // Map mode. The AI runs while the x gap is larger than 5 units. Within 5 units across, a
        // goal more than 5 below makes it drop (Vertical -1 with Jump), and a goal more than 5
        // above makes it jump. Example: a gap of (3, -8) gives Horizontal 0, Vertical -1 and Jump
        // 1.
        if (transform.GetComponent<ControlNarutoYFS>().targetCharacter == null && transform.GetComponent<ControlNarutoYFS>().targetMapPos != null)
        {
            if (transform.GetComponent<ControlNarutoYFS>().targetMapPos.position.x - transform.Find("Position").position.x > 5)
            {
                Horizontal = 1;
            }
            else if (transform.GetComponent<ControlNarutoYFS>().targetMapPos.position.x - transform.Find("Position").position.x < -5)
            {
                Horizontal = -1;
            }
            else
            {
                Horizontal = 0;
            }
            if (-5 <= transform.GetComponent<ControlNarutoYFS>().targetMapPos.position.x - transform.Find("Position").position.x && transform.GetComponent<ControlNarutoYFS>().targetMapPos.position.x - transform.Find("Position").position.x <= 5)
            {
                if (transform.GetComponent<ControlNarutoYFS>().targetMapPos.position.y - transform.Find("Position").position.y < -5)
                {
                    Vertical = -1;
                    Jump = 1;
                }
                else if (transform.GetComponent<ControlNarutoYFS>().targetMapPos.position.y - transform.Find("Position").position.y > 5)
                {
                    Vertical = 0;
                    Jump = 1;
                }
                else
                {
                    Vertical = 0;
                    Jump = 0;
                }
            }
            else
            {
                Vertical = 0;
                Jump = 0;
            }
        }
        // Enemy mode stops at a 2-unit x gap but uses the same 5-unit jump and drop rules.
        // Example: a gap of (4, 7) gives Horizontal 1 and Jump 1. When neither the target nor the
        // map point exists, the last values stay.
        if (transform.GetComponent<ControlNarutoYFS>().targetCharacter != null)
        {
            if (transform.GetComponent<ControlNarutoYFS>().targetCharacter.position.x - transform.Find("Position").position.x > 2)
            {
                Horizontal = 1;
            }
            else if (transform.GetComponent<ControlNarutoYFS>().targetCharacter.position.x - transform.Find("Position").position.x < -2)
            {
                Horizontal = -1;
            }
            else
            {
                Horizontal = 0;
            }
            if (-5 <= transform.GetComponent<ControlNarutoYFS>().targetCharacter.position.x - transform.Find("Position").position.x && transform.GetComponent<ControlNarutoYFS>().targetCharacter.position.x - transform.Find("Position").position.x <= 5)
            {
                if (transform.GetComponent<ControlNarutoYFS>().targetCharacter.position.y - transform.Find("Position").position.y < -5)
                {
                    Vertical = -1;
                    Jump = 1;
                }
                else if (transform.GetComponent<ControlNarutoYFS>().targetCharacter.position.y - transform.Find("Position").position.y > 5)
                {
                    Vertical = 0;
                    Jump = 1;
                }
                else
                {
                    Vertical = 0;
                    Jump = 0;
                }
            }
            else
            {
                Vertical = 0;
                Jump = 0;
            }
        }
    }
}
