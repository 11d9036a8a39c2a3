/*
 * Keeps this object at the target of the sibling CameraFollow every frame and leaves it still when
 * there is no target.
 */
using UnityEngine;

public class SoundManagerCameraFollow : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        if(transform.parent.Find("CameraFollow").GetComponent<CameraFollow>().target != null)
        {
            transform.position = transform.parent.Find("CameraFollow").GetComponent<CameraFollow>().target.position;
        }
    }
}
