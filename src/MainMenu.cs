/*
 * Main menu handlers. GameMode switches to the named scene, through an asynchronous load with a
 * progress panel when LoadScreen and LoadSlider are both assigned, and through a plain synchronous
 * load otherwise. ExitGame quits the application.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public GameObject LoadScreen;
    public Slider LoadSlider;

    public void GameMode(string c)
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
        // Unity reports progress only up to 0.9 while activation is held, so isDone stays false
        // until the else branch re-enables activation after filling the slider.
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

    public void ExitGame()
    {
        Application.Quit();
    }
}
