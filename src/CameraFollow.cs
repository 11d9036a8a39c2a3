/*
 * Eases the camera toward target every LateUpdate, clamping the goal so the camera's half-extents
 * CamSizeX and CamSizeY stay inside minPosition and maxPosition; SetCamPosLimit swaps those
 * bounds. Running in LateUpdate lets the target move first.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public Transform target;
    public float smoothing;
    public float CamSizeX;
    public float CamSizeY;
    public float CamSizeXOriginal;
    public float CamSizeYOriginal;

    public Vector2 minPosition;
    public Vector2 maxPosition;

    // Use this for initialization
    void Start()
    {
        CamSizeX = CamSizeXOriginal;
        CamSizeY = CamSizeYOriginal;
    }

    // Update is called once per frame
    void LateUpdate()
    {
        if (target != null)
        {
            if (transform.position != target.position)
            {
                Vector3 targetPosition = target.position;
                // With minPosition.x = 0 and CamSizeX = 8 the camera never goes left of x = 8; z
                // is not clamped and follows the target.
                targetPosition.x = Mathf.Clamp(targetPosition.x, minPosition.x + CamSizeX, maxPosition.x - CamSizeX);
                targetPosition.y = Mathf.Clamp(targetPosition.y, minPosition.y + CamSizeY, maxPosition.y - CamSizeY);

                transform.position = Vector3.Lerp(transform.position, targetPosition, smoothing);
            }
        }

        // Sizes above their originals are capped back; smaller sizes are left as they are.
        if (CamSizeX > CamSizeXOriginal)
            CamSizeX = CamSizeXOriginal;

        if (CamSizeY > CamSizeYOriginal)
            CamSizeY = CamSizeYOriginal;
    }

    public void SetCamPosLimit(Vector2 minPos, Vector2 maxPos)
    {
        minPosition = minPos;
        maxPosition = maxPos;
    }
}
