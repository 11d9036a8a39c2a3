/*
 * Spawns a character's effect prefabs for jumps, jump stops, floor hits and wall hits, each at the
 * marker child under EffectComponent/CommonPosition that has the same name as its prefab field.
 * Every spawn uses the character's localRotation, so the effect faces the way the character does.
 * Each Do method spawns nothing when its prefab field is unassigned, so a character may leave out
 * effects it lacks. DoImpulse shakes the camera through the named impulse source under
 * EffectComponent/ImpulseComponent.
 */
using Cinemachine;
using UnityEngine;

public class EffectCharacter : MonoBehaviour
{
    /// <summary>
    /// Each field's name must match a marker child name, since the Do methods look the marker up by
    /// that name.
    /// </summary>
    public GameObject JumpEffect;
    public GameObject JumpEffectAir;
    public GameObject JumpStopEffect;
    public GameObject HitFloor1Effect;
    public GameObject HitFloor2Effect;
    public GameObject HitFloorHeavyEffect;
    public GameObject HitWallEffect;

    public void DoJumpEffect()
    {
        // One instance is made per call; calling again spawns another copy.
        if(transform.Find("EffectComponent").Find("CommonPosition").Find("JumpEffect").gameObject != null && JumpEffect != null)
            Instantiate(JumpEffect, transform.Find("EffectComponent").Find("CommonPosition").Find("JumpEffect").position, transform.localRotation);
    }

    public void DoJumpEffectAir()
    {
        if (transform.Find("EffectComponent").Find("CommonPosition").Find("JumpEffectAir").gameObject != null && JumpEffectAir != null)
            Instantiate(JumpEffectAir, transform.Find("EffectComponent").Find("CommonPosition").Find("JumpEffectAir").position, transform.localRotation);
    }

    public void DoJumpStopEffect()
    {
        if (transform.Find("EffectComponent").Find("CommonPosition").Find("JumpStopEffect").gameObject != null && JumpStopEffect != null)
            Instantiate(JumpStopEffect, transform.Find("EffectComponent").Find("CommonPosition").Find("JumpStopEffect").position, transform.localRotation);
    }

    public void DoHitFloor1Effect()
    {
        if (transform.Find("EffectComponent").Find("CommonPosition").Find("HitFloor1Effect").gameObject != null && HitFloor1Effect != null)
            Instantiate(HitFloor1Effect, transform.Find("EffectComponent").Find("CommonPosition").Find("HitFloor1Effect").position, transform.localRotation);
    }

    public void DoHitFloor2Effect()
    {
        if (transform.Find("EffectComponent").Find("CommonPosition").Find("HitFloor2Effect").gameObject != null && HitFloor2Effect != null)
            Instantiate(HitFloor2Effect, transform.Find("EffectComponent").Find("CommonPosition").Find("HitFloor2Effect").position, transform.localRotation);
    }

    public void DoHitFloorHeavyEffect()
    {
        if (transform.Find("EffectComponent").Find("CommonPosition").Find("HitFloorHeavyEffect").gameObject != null && HitFloorHeavyEffect != null)
            Instantiate(HitFloorHeavyEffect, transform.Find("EffectComponent").Find("CommonPosition").Find("HitFloorHeavyEffect").position, transform.localRotation);
    }

    public void DoHitWallEffect()
    {
        // Placed at the HitWallEffect marker, so moving that child moves where the effect appears.
        if (transform.Find("EffectComponent").Find("CommonPosition").Find("HitWallEffect").gameObject != null && HitWallEffect != null)
            Instantiate(HitWallEffect, transform.Find("EffectComponent").Find("CommonPosition").Find("HitWallEffect").position, transform.localRotation);
    }

    public void DoImpulse(string c)
    {
        // Unlike the Do effect methods, this one has no check before using the named source.
        transform.Find("EffectComponent").Find("ImpulseComponent").Find(c).GetComponent<CinemachineImpulseSource>().GenerateImpulse();
    }
}
