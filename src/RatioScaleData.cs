/*
 * Scale data that can be interpolated; GetInterpolated lerps the uniform factor and the X/Y
 * factors, so 0.5 between 1 and 2 gives 1.5, and the defaults of 1 leave the scale unchanged.
 */
using System;
using UnityEngine;

[Serializable]
public class RatioScaleData : RatioInterpolable<RatioScaleData>
{
	public float uniformScale = 1f;

	public Vector2 notUniformScale = Vector3.one;

	public RatioScaleData GetInterpolated(RatioScaleData from, RatioScaleData to, float factor)
	{
		return new RatioScaleData
		{
			uniformScale = Mathf.Lerp(from.uniformScale, to.uniformScale, factor),
			notUniformScale = Vector2.Lerp(from.notUniformScale, to.notUniformScale, factor)
		};
	}
}
