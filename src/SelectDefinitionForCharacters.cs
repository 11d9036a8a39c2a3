/*
 * Character selection for a match. UI calls ChangeTeam and ChangePlayMode to set the current team
 * and control mode, then AddCharacter spawns a prefab at that team's spawn point under the
 * Map-tagged object. Each spawn is recorded in its team's array, its head portrait is copied into
 * the matching selection slot, and that team's counter advances. Up to two characters per team and
 * six in total are allowed. Spawned characters become children of this object and may become the
 * camera's follow target.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectDefinitionForCharacters : MonoBehaviour
{
    /// <summary>
    /// Team used by the next AddCharacter call; values outside 1 to 4 send spawns to team 1.
    /// </summary>
    public int team;
    /// <summary>
    /// Copied into each character's Control at spawn time, so a later change affects only
    /// characters added afterwards.
    /// </summary>
    public int PlayMode; //0:观战模式 1：玩家模式 2：AI vs AI

    /// <summary>
    /// Prefabs, indexed by the argument passed to AddCharacter.
    /// </summary>
    public GameObject[] Character;
    private GameObject TempChara; //暂时储存对应角色人物
    public GameObject[] CharacterInScenceTeam1; //场景中的角色队伍1
    public GameObject[] CharacterBeenSelectedUITeam1; //场景中的角色队伍1的UI
    /// <summary>
    /// Each team counter is both the team size and the next free array index, so each team's arrays
    /// need at least two slots.
    /// </summary>
    private int charaTeam1Num; //队伍1当前人数
    public GameObject[] CharacterInScenceTeam2; //场景中的角色队伍2
    public GameObject[] CharacterBeenSelectedUITeam2; //场景中的角色队伍2的UI
    private int charaTeam2Num; //队伍2当前人数
    public GameObject[] CharacterInScenceTeam3; //场景中的角色队伍3
    public GameObject[] CharacterBeenSelectedUITeam3; //场景中的角色队伍3的UI
    private int charaTeam3Num; //队伍3当前人数
    public GameObject[] CharacterInScenceTeam4; //场景中的角色队伍4
    public GameObject[] CharacterBeenSelectedUITeam4; //场景中的角色队伍4的UI
    private int charaTeam4Num; //队伍4当前人数

    /// <summary>
    /// Resets the counters so the first character of each team goes into slot 0.
    /// </summary>
    public void Start(){
        charaTeam1Num = 0;
        charaTeam2Num = 0;
        charaTeam3Num = 0;
        charaTeam4Num = 0;
    }

    /// <summary>
    /// Takes a string so a UI event can pass it; anything other than "1" to "4" leaves team
    /// unchanged.
    /// </summary>
    public void ChangeTeam(string c){ //选择队伍
        if(string.Compare(c, "1", true) == 0){
            team = 1;
        }
        else if(string.Compare(c, "2", true) == 0){
            team = 2;
        }
        else if(string.Compare(c, "3", true) == 0){
            team = 3;
        }
        else if(string.Compare(c, "4", true) == 0){
            team = 4;
        }
    }


    /// <summary>
    /// Accepts "0" to "3"; any other string keeps the current mode.
    /// </summary>
    public void ChangePlayMode(string c){
        if(string.Compare(c, "1", true) == 0){
            PlayMode = 1;
        }
        else if(string.Compare(c, "2", true) == 0){
            PlayMode = 2;
        }
        else if(string.Compare(c, "3", true) == 0){
            PlayMode = 3;
        }
        else if(string.Compare(c, "0", true) == 0){
            PlayMode = 0;
        }
    }

    public void AddCharacter(int a){
        // Four teams of two could hold eight characters, so this total of six becomes the tighter
        // limit: counts of 2, 2, 2 and 0 block team 4.
        if(charaTeam1Num + charaTeam2Num + charaTeam3Num + charaTeam4Num < 6){ //如果角色总数小于6个，可以添加
            // The branches are exclusive, so a chosen team that is already full takes no new
            // character rather than spilling into another team.
            if(team == 1 && charaTeam1Num < 2){ //如果是1队，名额允许的话，添加角色。剩下队伍同理
                // The spawn point is found by name: the Map-tagged object, its child
                // CharacterPosition, then Team1. Both teammates appear at the same position and
                // rotation.
                TempChara = Instantiate(Character[a], GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team1").position, GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team1").rotation); //生成角色
                TempChara.transform.GetComponent<Control>().team = 1; //设置该角色所属队伍
                // Team and mode are written on the prefab's root Control right after Instantiate,
                // before the new character's Start runs.
                TempChara.transform.GetComponent<Control>().PlayMode = PlayMode;
                CharacterInScenceTeam1[charaTeam1Num] = TempChara; //将角色添加到队伍1的角色数组中
                CharacterBeenSelectedUITeam1[charaTeam1Num].transform.Find("Image").gameObject.SetActive(true); //启用对应角色的头像
                // The prefab must contain UIComponent/UI/HeadPortrait/HeadPortrait/Image; that
                // image's sprite becomes the selection slot's portrait.
                CharacterBeenSelectedUITeam1[charaTeam1Num].transform.Find("Image").gameObject.GetComponent<Image>().sprite = TempChara.transform.Find("UIComponent").Find("UI").Find("HeadPortrait").Find("HeadPortrait").Find("Image").GetComponent<Image>().sprite; //设置头像与场景中角色相同
                charaTeam1Num += 1; //队伍1角色数量+1
            }
            else if(team == 2 && charaTeam2Num < 2){
                TempChara = Instantiate(Character[a], GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team2").position, GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team2").rotation);
                TempChara.transform.GetComponent<Control>().team = 2;
                TempChara.transform.GetComponent<Control>().PlayMode = PlayMode;
                CharacterInScenceTeam2[charaTeam2Num] = TempChara;
                CharacterBeenSelectedUITeam2[charaTeam2Num].transform.Find("Image").gameObject.SetActive(true);
                CharacterBeenSelectedUITeam2[charaTeam2Num].transform.Find("Image").gameObject.GetComponent<Image>().sprite = TempChara.transform.Find("UIComponent").Find("UI").Find("HeadPortrait").Find("HeadPortrait").Find("Image").GetComponent<Image>().sprite;
                charaTeam2Num += 1;
            }
            else if(team == 3 && charaTeam3Num < 2){
                TempChara = Instantiate(Character[a], GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team3").position, GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team3").rotation);
                TempChara.transform.GetComponent<Control>().team = 3;
                TempChara.transform.GetComponent<Control>().PlayMode = PlayMode;
                CharacterInScenceTeam3[charaTeam3Num] = TempChara;
                CharacterBeenSelectedUITeam3[charaTeam3Num].transform.Find("Image").gameObject.SetActive(true);
                CharacterBeenSelectedUITeam3[charaTeam3Num].transform.Find("Image").gameObject.GetComponent<Image>().sprite = TempChara.transform.Find("UIComponent").Find("UI").Find("HeadPortrait").Find("HeadPortrait").Find("Image").GetComponent<Image>().sprite;
                charaTeam3Num += 1;
            }
            else if(team == 4 && charaTeam4Num < 2){
                TempChara = Instantiate(Character[a], GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team4").position, GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team4").rotation);
                TempChara.transform.GetComponent<Control>().team = 4;
                TempChara.transform.GetComponent<Control>().PlayMode = PlayMode;
                CharacterInScenceTeam4[charaTeam4Num] = TempChara;
                CharacterBeenSelectedUITeam4[charaTeam4Num].transform.Find("Image").gameObject.SetActive(true);
                CharacterBeenSelectedUITeam4[charaTeam4Num].transform.Find("Image").gameObject.GetComponent<Image>().sprite = TempChara.transform.Find("UIComponent").Find("UI").Find("HeadPortrait").Find("HeadPortrait").Find("Image").GetComponent<Image>().sprite;
                charaTeam4Num += 1;
            }
            else if((team < 1 || team > 4) && charaTeam1Num < 2){ //如果玩家未选择队伍，添加到队伍1
                TempChara = Instantiate(Character[a], GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team1").position, GameObject.FindGameObjectWithTag("Map").transform.Find("CharacterPosition").Find("Team1").rotation);
                TempChara.transform.GetComponent<Control>().team = 1;
                TempChara.transform.GetComponent<Control>().PlayMode = PlayMode;
                CharacterInScenceTeam1[charaTeam1Num] = TempChara;
                CharacterBeenSelectedUITeam1[charaTeam1Num].transform.Find("Image").gameObject.SetActive(true);
                CharacterBeenSelectedUITeam1[charaTeam1Num].transform.Find("Image").gameObject.GetComponent<Image>().sprite = TempChara.transform.Find("UIComponent").Find("UI").Find("HeadPortrait").Find("HeadPortrait").Find("Image").GetComponent<Image>().sprite;
                charaTeam1Num += 1;
            }

            // Camera handling runs only when this object's parent is tagged GameController and
            // carries GameControl.
            if(transform.parent.gameObject != null && transform.parent.gameObject.CompareTag("GameController")){
                // A player-controlled character always takes the camera. Any other character takes
                // it only if nothing is followed yet, so in spectator mode the first spawn becomes
                // the view.
                if(TempChara.transform.GetComponent<Control>().PlayMode == 1 || transform.parent.GetComponent<GameControl>().CameraFollow.GetComponent<CameraFollow>().target == null){
                    // The camera follows the child named Position, the same child AISightCharacter
                    // uses as a target.
                    transform.parent.GetComponent<GameControl>().CameraFollow.GetComponent<CameraFollow>().target = TempChara.transform.Find("Position");
                }
            }

            // Parenting happens after the camera step and keeps all selected characters under this
            // object.
            TempChara.transform.parent = gameObject.transform; //将角色作为该脚本的子物体
        }
    }
}
