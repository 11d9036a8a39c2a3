/*
 * Holds per-match settings for other components to read. It copies the paused flag from the
 * UIGameStart on GameStageControl at start and every frame. It also keeps cooldown and MP switches
 * that start on and are set by CDCtrl and MpCtrl.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameControl : MonoBehaviour
{
    public int GameMode;
    public GameObject CameraFollow;
    public GameObject Map;
    public GameObject GameStageControl;
    public bool GameIsPaused;
    public bool CDOn;
    public bool MpOn;

    void Start()
    {
        if(GameStageControl != null)
        {
            GameIsPaused = GameStageControl.GetComponent<UIGameStart>().GameIsPaused;
        }
        CDOn = true;
        MpOn = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (GameStageControl != null)
        {
            GameIsPaused = GameStageControl.GetComponent<UIGameStart>().GameIsPaused;
        }
    }

    /// <summary>
    /// Sets CDOn to the passed value; MpCtrl does the same for MpOn.
    /// </summary>
    public void CDCtrl(bool a)
    {
        if (a)
        {
            CDOn = true;
        }
        else
        {
            CDOn = false;
        }
    }

    public void MpCtrl(bool a)
    {
        if (a)
        {
            MpOn = true;
        }
        else
        {
            MpOn = false;
        }
    }
}
