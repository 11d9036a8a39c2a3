/*
 * Controls a standalone effect object: its Animator speed, its removal, and camera shake from
 * named impulse sources under "ImpulseComponent".
 */
using Cinemachine;
using UnityEngine;

public class Effect : MonoBehaviour
{
    public Animator myAnim;

    // Use this for initialization
    void Start()
    {
        myAnim = GetComponent<Animator>();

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

    public int Impulse(string c)
    {
        // The impulse fires only while an object tagged "Camera" exists.
        if (transform.Find("ImpulseComponent").Find(c).gameObject != null && GameObject.FindGameObjectWithTag("Camera") != null)
        {
            transform.Find("ImpulseComponent").Find(c).GetComponent<CinemachineImpulseSource>().GenerateImpulse();
        }
        return 0;
    }
}
