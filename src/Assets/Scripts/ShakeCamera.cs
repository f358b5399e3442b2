/*
 * Bobs the things transform vertically for a given time, then restores it. Awake saves the start
 * position and disables the component, so Update runs only after Shake enables it.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{
    public static ShakeCamera instance = null;

    void Awake()
    {
        instance = this;
        srcPos = shakePos = things.position;
        enabled = false;
    }

    public Transform things;

    Vector3 srcPos;
    Vector3 shakePos;
    float Duration;
    public float Magnitude = 1.6f;

    public void Shake(float duration)
    {
        enabled = true;
        Duration = duration;
    }

    void Update()
    {
        Duration -= Time.deltaTime;
        // y is set outright rather than added to the start y, so it swings between -Magnitude and
        // +Magnitude, for example ±1.6; x and z stay at their start values.
        shakePos.y = Mathf.Sin(1000f * Time.time) * Magnitude;
        things.position = shakePos;
        // Once Duration drops below zero, the component turns itself off and puts the transform
        // back at the saved start.
        if (Duration < 0f)
        {
            enabled = false;
            things.position = srcPos;
        }
    }
}
