/*
 * Controls pausing for a match scene. It pauses as soon as the scene starts and marks the game
 * paused whenever timeScale is 0. It also offers resume, a return to MainMenu, and scene changes
 * with optional load progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UIGameStart : MonoBehaviour
{
    public bool GameIsPaused;
    public GameObject LoadScreen;
    public Slider LoadSlider;

    void Start()
    {
        GameIsPaused = false;
        Pause();
        
    }

    /// <summary>
    /// This only ever sets the flag, so it catches pauses made elsewhere, such as by PauseUI. Only
    /// Resume or BackToMainMenu clear it.
    /// </summary>
    void Update()
    {
        if(Time.timeScale == 0f)
        {
            GameIsPaused = true;
        }
    }

    public void Pause()
    {
        GameIsPaused = true;
        Time.timeScale = 0f;
    }

    public void Resume()
    {
        GameIsPaused = false;
        Time.timeScale = 1f;
    }

    /// <summary>
    /// timeScale is restored before loading because it is global and would otherwise carry over
    /// into the menu scene.
    /// </summary>
    public void BackToMainMenu()
    {
        GameIsPaused = false;
        Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
    }

    public void ChangeScene(string c)
    {
        if (LoadScreen != null && LoadSlider != null)
        {
            StartCoroutine(LoadScenes(c));
        }
        else
        {
            SceneManager.LoadScene(c);
        }
    }
    IEnumerator LoadScenes(string c)
    {
        LoadScreen.SetActive(true);
        AsyncOperation operation = SceneManager.LoadSceneAsync(c);
        operation.allowSceneActivation = false;// 将允许场景切换设置为false
        while (!operation.isDone) // 场景加载中
        {
            if (operation.progress < 0.9f)// progress是加载进度，0.9是指加载结束的进度，即实际进度
            {
                LoadSlider.value = operation.progress; // 可以将滑动条当前值设置为实际进度
            }
            else
            {
                LoadSlider.value = 1; // 可以继续将滑动条当前值设置为100%
                operation.allowSceneActivation = true; // 将允许场景切换设置为true，可以切换场景
            }
            yield return null;
        }
    }
}
