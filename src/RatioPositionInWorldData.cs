/*
 * Position offset data that can be interpolated; GetInterpolated lerps one offset toward another
 * by factor, so 0.5 between (0,0,0) and (10,0,0) gives (5,0,0).
 */
using System;
using UnityEngine;

[Serializable]
public class RatioPositionInWorldData : RatioInterpolable<RatioPositionInWorldData>
{
	public Vector3 positionOffset;

	public RatioPositionInWorldData GetInterpolated(RatioPositionInWorldData from, RatioPositionInWorldData to, float factor)
	{
		return new RatioPositionInWorldData
		{
			positionOffset = Vector3.Lerp(from.positionOffset, to.positionOffset, factor)
		};
	}
}
