/*
 * Adds to the owning character's FireToRain counter. Once the counter reaches 100, it spawns the
 * attacker at index LeiMingAttackerNum through the owner's Control and records it as
 * SasukeJfzSpecial.LeiMing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Cinemachine;

public class SasukeJfzFxh : MonoBehaviour
{
    public int LeiMingAttackerNum;

    public void addFireToRain(int a)
    {
        transform.GetComponent<Fire>().ParentCharacter.GetComponent<SasukeJfzSpecial>().FireToRain += a;
    }

    public void DoLeiMing()
    {
        // Skipped while a LeiMing is recorded, so this path never adds a second one.
        if (transform.GetComponent<Fire>().ParentCharacter.GetComponent<SasukeJfzSpecial>().FireToRain >= 100 && transform.GetComponent<Fire>().ParentCharacter.GetComponent<SasukeJfzSpecial>().LeiMing == null)
        {
            transform.GetComponent<Fire>().ParentCharacter.GetComponent<Control>().AddAttacker(LeiMingAttackerNum);
            transform.GetComponent<Fire>().ParentCharacter.GetComponent<SasukeJfzSpecial>().LeiMing = transform.GetComponent<Fire>().ParentCharacter.GetComponent<Control>().Attacker1[LeiMingAttackerNum];
        }
    }
}
