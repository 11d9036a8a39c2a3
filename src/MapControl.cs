/*
 * Sets up a map when it starts: finds the game controller three parents up, passes it camera
 * limits taken from two marker transforms, and starts a weather loop. A coroutine rerolls Weather
 * on a fixed interval. Update applies the current value to the sun light, rain light and rain
 * objects, and keeps the background music paused while the game is paused and playing otherwise.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class MapControl : MonoBehaviour
{
    //相机最小位置
    public Transform MinCamPos;
    //相机最大位置
    public Transform MaxCamPos;
    //游戏管理者
    public GameObject GameController;
    //用来获取位置信息的对象
    public GameObject TargetMapPos;
    //天气,1是晴天，2是雨天
    public int Weather;
    //天气改变时间
    public float weatherChangeTime;
    /// <summary>
    /// Expected to have children named sun and rain, which WeatherControl looks up every frame.
    /// </summary>
    public GameObject Light;
    public GameObject rain;
    //下雨概率
    public float RainPossability;
    float temp;
    public GameObject BGM;
    public Coroutine coWeatherCtrl;
    void Start()
    {
        // If the tag does not match, GameController keeps whatever the inspector set and may stay
        // null, which turns off both the camera limits and the music control.
        if(transform.parent.parent.parent.gameObject.CompareTag("GameController"))
        {
            GameController = transform.parent.parent.parent.gameObject;
        }
        if (GameController != null && GameController.GetComponent<GameControl>().CameraFollow != null && MinCamPos != null && MaxCamPos != null)
        {
            GameController.GetComponent<GameControl>().CameraFollow.GetComponent<CameraFollow>().SetCamPosLimit(new Vector2(MinCamPos.position.x, MinCamPos.position.y), new Vector2(MaxCamPos.position.x, MaxCamPos.position.y));
        }
        // The coroutine runs to its first wait right away, so this sunny start is replaced by the
        // first roll within the same Start call.
        Weather = 1;
        coWeatherCtrl = StartCoroutine(ChangeWeather());
    }

    // Update is called once per frame
    void Update()
    {
        WeatherControl();
        BGMControl();
    }
    public void WeatherControl()
    {
        // Any value other than 2 counts as clear weather. The activeSelf checks make each change a
        // one-time switch instead of a call every frame.
        if (Weather == 2)
        {
            if (Light != null)
            {
                if (Light.transform.Find("sun").gameObject.activeSelf)
                {
                    Light.transform.Find("sun").gameObject.SetActive(false);
                }
                if (!Light.transform.Find("rain").gameObject.activeSelf)
                {
                    Light.transform.Find("rain").gameObject.SetActive(true);
                }
            }
            if (rain != null)
            {
                if (!rain.activeSelf)
                {
                    rain.SetActive(true);
                }
            }
        }
        else
        {
            if (Light != null)
            {
                if (!Light.transform.Find("sun").gameObject.activeSelf)
                {
                    Light.transform.Find("sun").gameObject.SetActive(true);
                }
                if (Light.transform.Find("rain").gameObject.activeSelf)
                {
                    Light.transform.Find("rain").gameObject.SetActive(false);
                }
            }
            if (rain != null)
            {
                if (rain.activeSelf)
                {
                    rain.SetActive(false);
                }
            }
        }
    }
    IEnumerator ChangeWeather()
    {
        while(true)
        {
            // This is the integer overload, so the roll is 0 to 99 and RainPossability acts as a
            // percent: 30 rains on rolls 0 to 29, 100 always rains, and 0 never does.
            temp = UnityEngine.Random.Range(0,100);
            if(RainPossability > temp)
            {
                Weather = 2;
            }
            else
            {
                Weather = 1;
            }
            yield return new WaitForSeconds(weatherChangeTime);
        }
    }
    public void BGMControl()
    {
        if(BGM != null && GameController != null)
        {
            if(GameController.GetComponent<GameControl>().GameIsPaused)
            {
                if(BGM.GetComponent<AudioSource>().isPlaying)
                {
                    BGM.GetComponent<AudioSource>().Pause();
                }
            }
            else
            {
                if (!BGM.GetComponent<AudioSource>().isPlaying)
                {
                    BGM.GetComponent<AudioSource>().Play();
                }
            }
        }
    }
}
