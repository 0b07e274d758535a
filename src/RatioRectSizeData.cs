/*
 * Rect size data that can be interpolated; GetInterpolated lerps the size, so halfway between
 * 100×50 and 200×50 gives 150×50.
 */
using System;
using UnityEngine;

[Serializable]
public class RatioRectSizeData : RatioInterpolable<RatioRectSizeData>
{
	public Vector2 size;

	public RatioRectSizeData GetInterpolated(RatioRectSizeData from, RatioRectSizeData to, float factor)
	{
		return new RatioRectSizeData
		{
			size = Vector3.Lerp(from.size, to.size, factor)
		};
	}
}
