using System;
using UnityEngine;

[Serializable]
public class RatioRectSizeData : RatioInterpolable<RatioRectSizeData>
{
	public Vector2 size;

	public RatioRectSizeData GetInterpolated(RatioRectSizeData d1, RatioRectSizeData d2, float factor)
	{
		return new RatioRectSizeData
		{
			size = Vector3.Lerp(d1.size, d2.size, factor)
		};
	}
}
