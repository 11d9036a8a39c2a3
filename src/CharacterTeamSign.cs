/*
 * Each frame, shows the one team marker of four that matches the team on Character's Control and
 * hides the other three; a team outside 1 to 4 hides all four. Character and every sign must be
 * assigned.
 */
using UnityEngine;

public class CharacterTeamSign : MonoBehaviour
{
    public GameObject Character;//这个队伍标志属于哪一个角色

    public GameObject Team1Sign;//队伍1的标志  也就是玩家自己
    public GameObject Team2Sign;//队伍2的标志
    public GameObject Team3Sign;//队伍3的标志
    public GameObject Team4Sign;//队伍4的标志

    // Update is called once per frame
    void Update()
    {
        //如果队伍1
        if(Character.GetComponent<Control>().team== 1)
        {
            Team1Sign.SetActive(true);
        }
        else
        {
            Team1Sign.SetActive(false);
        }

        // Each team is tested separately, so every sign's active state is rewritten each frame.
        if (Character.GetComponent<Control>().team == 2)
        {
            Team2Sign.SetActive(true);
        }
        else
        {
            Team2Sign.SetActive(false);
        }


        if (Character.GetComponent<Control>().team == 3)
        {

            Team3Sign.SetActive(true);
        }
        else
        {
            Team3Sign.SetActive(false);
        }

        if (Character.GetComponent<Control>().team == 4)
        {
            Team4Sign.SetActive(true);
        }
        else
        {
            Team4Sign.SetActive(false);
        }
    }
}
