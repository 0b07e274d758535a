using System;
using UnityEngine;

[Serializable]
public class RatioPositionInWorldData : RatioInterpolable<RatioPositionInWorldData>
{
	public Vector3 positionOffset;

	public RatioPositionInWorldData GetInterpolated(RatioPositionInWorldData d1, RatioPositionInWorldData d2, float factor)
	{
		return new RatioPositionInWorldData
		{
			positionOffset = Vector3.Lerp(d1.positionOffset, d2.positionOffset, factor)
		};
	}
}
