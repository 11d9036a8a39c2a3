/*
 * Forces an upright world rotation every frame, whatever the parent's rotation is.
 */
using UnityEngine;

public class CharacterUIImages : MonoBehaviour
{
    void Update()
    {
        transform.rotation = Quaternion.Euler(0f,0f,0f);
    }
}
