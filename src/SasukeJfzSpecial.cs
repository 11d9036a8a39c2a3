/*
 * Tracks its character's FireToRain counter and reacts to it. At 100 or more it sets the map's
 * weather to 2; below 100 it marks the recorded LeiMing for removal by setting its LeiM to 0. A
 * coroutine drains the counter by 5 every 5 seconds, with a floor of 0. Every frame,
 * CheckIsInLeiMing records whether the character is within 100 units of the LeiMing on both axes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Cinemachine;

public class SasukeJfzSpecial : MonoBehaviour
{
    public int FireToRain;
    public GameObject map;
    public GameObject LeiMing;
    public int IsinLeiMing;
    public Coroutine coFireSubstract;

    // Start is called before the first frame update
    void Start()
    {
        FireToRain = 0;
        if (GameObject.FindGameObjectWithTag("Map") != null)
        {
            map = GameObject.FindGameObjectWithTag("Map");
        }
        coFireSubstract = StartCoroutine(FireSubstract());
        IsinLeiMing = 0;
    }

    // Update is called once per frame
    void Update()
    {
        ChangeWeather();
        CheckIsInLeiMing();
    }

    void ChangeWeather()
    {
        if (FireToRain >= 100)
        {
            if (map.GetComponent<MapControl>() != null)
            {
                map.GetComponent<MapControl>().Weather = 2;
            }
        }
        else if (LeiMing != null)
        {
            LeiMing.GetComponent<SasukeJfzLeiMing>().LeiM = 0;
        }
    }

    IEnumerator FireSubstract()
    {
        while (true)
        {
            yield return new WaitForSeconds(5f);
            // Example: 7 drops to 2, then 2 drops to 0.
            if (FireToRain >= 5)
            {
                FireToRain -= 5;
            }
            else
            {
                FireToRain = 0;
            }
        }
    }

    void CheckIsInLeiMing()
    {
        if (LeiMing != null)
        {
            if (Mathf.Abs(transform.Find("Position").position.x - LeiMing.transform.Find("Position").position.x) <= 100
                && Mathf.Abs(transform.Find("Position").position.y - LeiMing.transform.Find("Position").position.y) <= 100)
            {
                IsinLeiMing = 1;
            }
            else
            {
                IsinLeiMing = 0;
            }
        }
        else
        {
            IsinLeiMing = 0;
        }
    }

    public void QiLinCheck()
    {
        // Without a nearby LeiMing, the character is sent to state I10.
        if (IsinLeiMing == 0)
        {
            transform.GetComponent<Control>().GotoAndPlay("I10");
        }
    }

    public void UsingQiLin()
    {
        // Spending 100 takes the counter below the threshold, so the next ChangeWeather marks the
        // current LeiMing with LeiM 0.
        FireToRain -= 100;
    }
}
