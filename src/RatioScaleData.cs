using System;
using UnityEngine;

[Serializable]
public class RatioScaleData : RatioInterpolable<RatioScaleData>
{
	public float uniformScale = 1f;

	public Vector2 notUniformScale = Vector3.one;

	public RatioScaleData GetInterpolated(RatioScaleData d1, RatioScaleData d2, float factor)
	{
		return new RatioScaleData
		{
			uniformScale = Mathf.Lerp(d1.uniformScale, d2.uniformScale, factor),
			notUniformScale = Vector2.Lerp(d1.notUniformScale, d2.notUniformScale, factor)
		};
	}
}
