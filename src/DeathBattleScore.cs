/*
 * Keeps a live kill tally for four teams and writes it into a score panel. Every frame each team's
 * score is rebuilt from scratch as the sum of the KillNum values of the two characters in that
 * team's slots on the SelectDefinitionForCharacters component of Characters. The totals are then
 * copied to the UI. Because scores are recomputed rather than accumulated, they follow KillNum
 * directly, and other scripts such as OneOnOneDeathBattleControl can read the public totals at any
 * time.
 */
using UnityEngine;
using UnityEngine.UI;

public class DeathBattleScore : MonoBehaviour
{
    public GameObject Characters;
    public int Team1Score;
    public int Team2Score;
    public int Team3Score;
    public int Team4Score;
    /// <summary>
    /// Per-slot kill counts, named by team number then slot index: T21 holds team 2, slot 1.
    /// </summary>
    private int T10;
    private int T11;
    private int T20;
    private int T21;
    private int T30;
    private int T31;
    private int T40;
    private int T41;
    public GameObject ScoreUI;
    /// <summary>
    /// Totals start at zero, and Update overwrites them from the first frame on.
    /// </summary>
    void Start()
    {
        Team1Score = 0;
        Team2Score = 0;
        Team3Score = 0;
        Team4Score = 0;
    }

    // Update is called once per frame
    void Update()
    {
        GetTeam1Score();
        GetTeam2Score();
        GetTeam3Score();
        GetTeam4Score();

        ScoreUINum();
    }

    /// <summary>
    /// An empty slot counts as zero kills, so slot 0 with KillNum 3 and slot 1 null gives
    /// Team1Score = 3 + 0 = 3. Only slots 0 and 1 are read, and Characters must be assigned because
    /// it is used without a null check. The three methods below follow the same pattern for teams 2
    /// to 4.
    /// </summary>
    private void GetTeam1Score()
    {
        if(Characters.GetComponent<SelectDefinitionForCharacters>().CharacterInScenceTeam1[0] != null)
        {
            T10 = Characters.GetComponent<SelectDefinitionForCharacters>().CharacterInScenceTeam1[0].GetComponent<CharacterStatistic>().KillNum;
        }
        else
        {
            T10 = 0;
        }
        if (Characters.GetComponent<SelectDefinitionForCharacters>().CharacterInScenceTeam1[1] != null)
        {
            T11 = Characters.GetComponent<SelectDefinitionForCharacters>().CharacterInScenceTeam1[1].GetComponent<CharacterStatistic>().KillNum;
        }
        else
        {
            T11 = 0;
        }
        Team1Score = T10 + T11;
    }

    private void GetTeam2Score()
    {
        if (Characters.GetComponent<SelectDefinitionForCharacters>().CharacterInScenceTeam2[0] != null)
        {
            T20 = Characters.GetComponent<SelectDefinitionForCharacters>().CharacterInScenceTeam2[0].GetComponent<CharacterStatistic>().KillNum;
        }
        else
        {
            T20 = 0;
        }
        if (Characters.GetComponent<SelectDefinitionForCharacters>().CharacterInScenceTeam2[1] != null)
        {
            T21 = Characters.GetComponent<SelectDefinitionForCharacters>().CharacterInScenceTeam2[1].GetComponent<CharacterStatistic>().KillNum;
        }
        else
        {
            T21 = 0;
        }
        Team2Score = T20 + T21;
    }

    private void GetTeam3Score()
    {
        if (Characters.GetComponent<SelectDefinitionForCharacters>().CharacterInScenceTeam3[0] != null)
        {
            T30 = Characters.GetComponent<SelectDefinitionForCharacters>().CharacterInScenceTeam3[0].GetComponent<CharacterStatistic>().KillNum;
        }
        else
        {
            T30 = 0;
        }
        if (Characters.GetComponent<SelectDefinitionForCharacters>().CharacterInScenceTeam3[1] != null)
        {
            T31 = Characters.GetComponent<SelectDefinitionForCharacters>().CharacterInScenceTeam3[1].GetComponent<CharacterStatistic>().KillNum;
        }
        else
        {
            T31 = 0;
        }
        Team3Score = T30 + T31;
    }

    private void GetTeam4Score()
    {
        if (Characters.GetComponent<SelectDefinitionForCharacters>().CharacterInScenceTeam4[0] != null)
        {
            T40 = Characters.GetComponent<SelectDefinitionForCharacters>().CharacterInScenceTeam4[0].GetComponent<CharacterStatistic>().KillNum;
        }
        else
        {
            T40 = 0;
        }
        if (Characters.GetComponent<SelectDefinitionForCharacters>().CharacterInScenceTeam4[1] != null)
        {
            T41 = Characters.GetComponent<SelectDefinitionForCharacters>().CharacterInScenceTeam4[1].GetComponent<CharacterStatistic>().KillNum;
        }
        else
        {
            T41 = 0;
        }
        Team4Score = T40 + T41;
    }
    /// <summary>
    /// Skipped when ScoreUI is unset. Otherwise ScoreUI needs children named t1 to t4, each with a
    /// child named Text that carries a Text component.
    /// </summary>
    public void ScoreUINum()
    {
        if(ScoreUI != null)
        {
            ScoreUI.transform.Find("t1").Find("Text").GetComponent<Text>().text = Team1Score.ToString();
            ScoreUI.transform.Find("t2").Find("Text").GetComponent<Text>().text = Team2Score.ToString();
            ScoreUI.transform.Find("t3").Find("Text").GetComponent<Text>().text = Team3Score.ToString();
            ScoreUI.transform.Find("t4").Find("Text").GetComponent<Text>().text = Team4Score.ToString();
        }
    }
}
