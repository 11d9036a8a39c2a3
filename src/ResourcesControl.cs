/*
 * Every two seconds, a coroutine started here asks Unity to unload assets that nothing references.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ResourcesControl : MonoBehaviour
{
    public Coroutine coUnload;
    // Start is called before the first frame update
    void Start()
    {
        if (coUnload == null)
        {
            coUnload = StartCoroutine(CoUnload());
        }
    }
    IEnumerator CoUnload()
    {
        while(true)
        {
            // The wait uses scaled time, so the loop stalls while Time.timeScale is 0.
            yield return new WaitForSeconds(2f);
            Resources.UnloadUnusedAssets();
        }
    }
}
