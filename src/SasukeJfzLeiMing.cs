/*
 * Lets its attacker destroy itself only after SasukeJfzSpecial sets LeiM to 0; Start sets it to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Cinemachine;

public class SasukeJfzLeiMing : MonoBehaviour
{
    public int LeiM;

    void Start()
    {
        LeiM = 1;
    }

    public void LeiDestroy()
    {
        if (LeiM == 0)
        {
            transform.GetComponent<Attacker>().Destroy();
        }
    }
}
