/*
 * Plays sounds for its object, either a clip from AC at child "Position" or a named AudioSource
 * under "AudioComponent".
 */
using UnityEngine;

public class AudioDefinition : MonoBehaviour
{
    public AudioClip[] AC;

    public void PlayAudioClip(int a)
    {
        AudioSource.PlayClipAtPoint(AC[a], transform.Find("Position").position);
    }

    public void PlayAudioSource(string c)
    {
        transform.Find("AudioComponent").Find(c).GetComponent<AudioSource>().PlayOneShot(transform.Find("AudioComponent").Find(c).GetComponent<AudioSource>().clip, 1f);
    }
}
