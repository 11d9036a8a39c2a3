/*
 * Pauses the game by stopping time and showing the Pause panel, either while Cancel is held or
 * when DoPause is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Cinemachine;

public class PauseUI : MonoBehaviour
{
    public GameObject Pause;

    void Update()
    {
        if(Input.GetButton("Cancel"))
        {
            Time.timeScale = 0f;
            Pause.SetActive(true);
        }
    }


    public void DoPause()
    {
        Time.timeScale = 0f;
        Pause.SetActive(true);
    }
}
