/*
 * Moves the object away from its starting local position by a positionOffset that RatioDependent
 * interpolates; the default data is a zero offset, which leaves the object where it started.
 */
using UnityEngine;

public class RatioPositionInWorld : RatioDependent<RatioPositionInWorldData>
{
	private Vector3 startPosition;

	protected override void Initialize()
	{
		startPosition = this.transform.localPosition;
		base.Initialize();
	}

	protected override RatioPositionInWorldData GetDefaultData()
	{
		return new RatioPositionInWorldData
		{
			positionOffset = Vector3.zero
		};
	}

	protected override void RefreshVisuals()
	{
		RatioPositionInWorldData interpolatedData = GetInterpolatedData();
		transform.localPosition = startPosition + interpolatedData.positionOffset;
	}
}
