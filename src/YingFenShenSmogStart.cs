/*
 * Spawns attackers from YfsAttacker when AddYfsAttacker is called while isAddAttacker is 1. Each
 * copy appears at the Position child with this object's rotation, takes its Attacker's facing,
 * team and ParentCharacter, and is stored at the same index of YfsAttacker1. Destroy removes this
 * object and unloads unused assets.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Cinemachine;

public class YingFenShenSmogStart : MonoBehaviour
{
    Animator myAnim;
    public int isAddAttacker;
    public GameObject[] YfsAttacker;
    public GameObject[] YfsAttacker1;

    // Start is called before the first frame update
    void Start()
    {
        myAnim = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public int AddYfsAttacker(int a)
    {
        if (isAddAttacker == 1)
        {
            // YfsAttacker1 needs at least a + 1 slots. A later call with the same index replaces
            // the stored reference.
            YfsAttacker1[a] = Instantiate(YfsAttacker[a], transform.Find("Position").position, transform.rotation);
            YfsAttacker1[a].GetComponent<Attacker>().Direction1 = transform.GetComponent<Attacker>().Direction1;
            YfsAttacker1[a].GetComponent<Attacker>().team = transform.GetComponent<Attacker>().team;
            YfsAttacker1[a].GetComponent<Attacker>().ParentCharacter = transform.GetComponent<Attacker>().ParentCharacter;
        }
        return 0;
    }
    // 改变动画速度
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
}
