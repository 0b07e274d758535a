/*
 * Scales the object from its starting local scale using interpolated RatioScaleData, either
 * uniformly on all axes or separately on X and Y.
 */
using UnityEngine;

public class RatioScale : RatioDependent<RatioScaleData>
{
	private Vector3 startScale;

	[SerializeField]
	private bool isUniformScale = true;

	protected override void Initialize()
	{
		startScale = transform.localScale;
		base.Initialize();
	}

	protected override RatioScaleData GetDefaultData()
	{
		return new RatioScaleData
		{
			uniformScale = 1f,
			notUniformScale = Vector3.one
		};
	}

	protected override void RefreshVisuals()
	{
		RatioScaleData interpolatedData = GetInterpolatedData();
		Vector3 localScale = startScale;
		if (isUniformScale)
		{
			localScale = startScale * interpolatedData.uniformScale;
		}
		else
		{
			// Z keeps its starting value; e.g. a start of (2,2,2) with (0.5,3) gives (1,6,2).
			localScale = localScale.MultiplyX(interpolatedData.notUniformScale.x);
			localScale = localScale.MultiplyY(interpolatedData.notUniformScale.y);
		}
		transform.localScale = localScale;
	}
}
