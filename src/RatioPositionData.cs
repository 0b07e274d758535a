/*
 * Inspector-editable offset. GetInterpolated returns a new instance lerped between its two
 * arguments, ignoring the instance it is called on; Vector3.Lerp clamps the factor to 0..1.
 */
using System;
using UnityEngine;

[Serializable]
public class RatioPositionData : RatioInterpolable<RatioPositionData>
{
    public Vector3 positionOffset;

    public RatioPositionData GetInterpolated(RatioPositionData from, RatioPositionData to, float factor)
    {
        return new RatioPositionData()
        {
            positionOffset = Vector3.Lerp(from.positionOffset, to.positionOffset, factor),
        };
    }
}
