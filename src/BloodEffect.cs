/*
 * Removes its effect object timeToDestroy seconds after it starts.
 */
using UnityEngine;

public class BloodEffect : MonoBehaviour
{

    public float timeToDestroy;

    void Start()
    {
        Destroy(this.gameObject, timeToDestroy);
        Resources.UnloadUnusedAssets();
    }
}
