/*
 * Rotates from the local Euler angles captured at each Init by adding each axis curve's value at
 * the phase, in degrees, times ratio. E.g. ratio 2 with a Z curve value of 45 adds 90 degrees
 * about Z.
 */
using PmUtil;
using UnityEngine;

public class RotationAnimation : BaseAnimation
{
    [SerializeField] private AnimationCurve rotationX;
    [SerializeField] private AnimationCurve rotationY;
    [SerializeField] private AnimationCurve rotationZ;
    private Vector3 startRotation;

    [SerializeField] private float ratio = 1f;

    protected override void Init()
    {
        startRotation = transform.localRotation.eulerAngles;
    }

    protected override void Calculate(float phase)
    {
        transform.localRotation = Quaternion.Euler(startRotation + 
            new Vector3(rotationX.Evaluate(phase) * ratio, rotationY.Evaluate(phase) * ratio, rotationZ.Evaluate(phase) * ratio));
    }
}
