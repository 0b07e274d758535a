/*
 * Moves the object from the local position captured on the first Init by offset scaled by
 * moveCurve at the phase; later Init calls keep that first start. E.g. offset (0,2,0) with curve
 * value 0.5 gives start plus (0,1,0).
 */
using PmUtil;
using UnityEngine;

public class PositionAnimation : BaseAnimation
{
    [SerializeField] private AnimationCurve moveCurve;
    [SerializeField] private Vector3 offset;

    private Vector3 startPosition;

    private bool firstInit = true;

    public Vector3 Offset
    {
        get { return offset; }
        set { offset = value; }
    }

    protected override void Init()
    {
        if (firstInit)
        {
            phase = ownPhase;
            startPosition = transform.localPosition;
            firstInit = false;
        }
    }

    protected override void Restart()
    {
        base.Restart();
    }

    protected override void Calculate(float phase)
    {
        transform.localPosition = startPosition + offset * moveCurve.Evaluate(phase);
    }
}
