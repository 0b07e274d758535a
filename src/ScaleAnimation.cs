/*
 * Sets local scale between from and to by the curve value without clamping; a value of 1.5 from
 * (1,1,1) to (2,2,2) gives (2.5,2.5,2.5).
 */
using PmUtil;
using UnityEngine;

public class ScaleAnimation : BaseAnimation {

    [SerializeField] protected AnimationCurve scaleCurve;
    [SerializeField] protected Vector3 from;
    [SerializeField] protected Vector3 to;
   
    protected override void Init()
    {
        
    }

    protected override void Calculate(float phase)
    {
        transform.localScale = Vector3.LerpUnclamped(from, to, scaleCurve.Evaluate(phase));
    }

}
