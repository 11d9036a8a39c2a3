//这个脚本专门处理角色头上的血条

using UnityEngine;

/// <summary>
/// Each frame, scales this object's x to the health fraction of the CharacterStatistic three
/// parents up, from 1 when full to 0 when empty.
/// </summary>
public class CharacterHp : MonoBehaviour
{

    //更新血量
    private void Update()
    {
        // The ratio applies only while health is strictly between 0 and healthSum; a healthSum at
        // or below a positive health falls through to full width.
        if (transform.parent.parent.parent.GetComponent<CharacterStatistic>().health > 0 && transform.parent.parent.parent.GetComponent<CharacterStatistic>().healthSum > transform.parent.parent.parent.GetComponent<CharacterStatistic>().health)
        {
            transform.localScale = new Vector3(transform.parent.parent.parent.GetComponent<CharacterStatistic>().health / transform.parent.parent.parent.GetComponent<CharacterStatistic>().healthSum, 1f, 1f);
        }
        else
        if(transform.parent.parent.parent.GetComponent<CharacterStatistic>().health <= 0)
        {
            transform.localScale = new Vector3(0f, 1f, 1f);
        }
        else
        if(transform.parent.parent.parent.GetComponent<CharacterStatistic>().health >= transform.parent.parent.parent.GetComponent<CharacterStatistic>().healthSum)
        {
            transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }
}
