/*
 * Loads a battle scene by name from a menu button. When both LoadScreen and LoadSlider are
 * assigned it shows a loading panel with a progress slider; otherwise it switches scenes
 * synchronously.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BattleModeMenu : MonoBehaviour
{
    public GameObject LoadScreen;
    public Slider LoadSlider;

    public void GameMode(string c)
    {
        if(LoadScreen != null && LoadSlider != null)
        {
            StartCoroutine(LoadScenes(c));
        }
        else
        {
            SceneManager.LoadScene(c);
        }
    }
    /// <summary>
    /// Scene activation is held back until loading reaches 0.9. The slider is then filled and the
    /// switch is allowed. LoadScreen and LoadSlider must both be set, which GameMode checks before
    /// starting this.
    /// </summary>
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
