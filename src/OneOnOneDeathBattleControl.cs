/*
 * Runs a one-on-one match. While the game is paused for character selection, it hands the picker
 * over to team 2 once team 1 has a character. It ends the match when either team reaches 4 kills,
 * showing the winner and pausing.
 */
using UnityEngine;
using UnityEngine.UI;

public class OneOnOneDeathBattleControl : MonoBehaviour
{
    public GameObject Characters;
    public GameObject SelectYourCharacter;
    public GameObject SelectEnemy;
    public GameObject GameEndUI;
    public int WinTeam;
    public Text WinTeamNum;
    public GameObject GameStageControl;

    void Start()
    {
       
    }

    void Update()
    {
        SelectUICtrl();
        GameEndUICtrl();
    }


    public void SelectUICtrl()
    {
        // Setting team to 2 and PlayMode to 3 makes this condition false, so the switch happens
        // once.
        if(Characters != null && GameStageControl != null && GameStageControl.GetComponent<UIGameStart>().GameIsPaused && Characters.GetComponent<SelectDefinitionForCharacters>().CharacterInScenceTeam1[0] != null && Characters.GetComponent<SelectDefinitionForCharacters>().team != 2 && Characters.GetComponent<SelectDefinitionForCharacters>().PlayMode != 3)
        {
            Characters.GetComponent<SelectDefinitionForCharacters>().team = 2;
            Characters.GetComponent<SelectDefinitionForCharacters>().PlayMode = 3;

            if (SelectYourCharacter != null && SelectEnemy != null)
            {
                SelectYourCharacter.SetActive(false);
                SelectEnemy.SetActive(true);
            }
        }
    }

    public void GameEndUICtrl()
    {
        if(Characters != null)
        {
            // Team 1 is checked first, so it wins if both teams reach 4 in the same frame. After a
            // win this runs again every frame and keeps calling Pause. DeathBattleScore must be on
            // the same object.
            if (transform.GetComponent<DeathBattleScore>().Team1Score >= 4 || transform.GetComponent<DeathBattleScore>().Team2Score >= 4)
            {
                if (transform.GetComponent<DeathBattleScore>().Team1Score >= 4)
                {
                    WinTeam = 1;
                }
                else
                {
                    WinTeam = 2;
                }
                if (GameEndUI != null)
                {
                    GameEndUI.SetActive(true);
                    WinTeamNum.text = WinTeam.ToString();
                }
                GameStageControl.GetComponent<UIGameStart>().Pause();
            }
        }

    }
}
