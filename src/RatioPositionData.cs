using System;
using UnityEngine;

[Serializable]
public class RatioPositionData : RatioInterpolable<RatioPositionData>
{
    public Vector3 positionOffset;

    public RatioPositionData GetInterpolated(RatioPositionData d1, RatioPositionData d2, float factor)
    {
        return new RatioPositionData()
        {
            positionOffset = Vector3.Lerp(d1.positionOffset, d2.positionOffset, factor),
        };
    }
}
