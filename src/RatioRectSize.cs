/*
 * Sets a RectTransform's sizeDelta to a size that RatioDependent interpolates; the default data is
 * the size read in Initialize, so without other data the rect keeps its starting size.
 */
using UnityEngine;

public class RatioRectSize : RatioDependent<RatioRectSizeData>
{
	private Vector2 startRectSize;

	private RectTransform rectTransform;

	protected override void Initialize()
	{
		rectTransform = GetComponent<RectTransform>();
		startRectSize = rectTransform.sizeDelta;
		base.Initialize();
	}

	protected override RatioRectSizeData GetDefaultData()
	{
		return new RatioRectSizeData
		{
			size = startRectSize
		};
	}

	protected override void RefreshVisuals()
	{
		RatioRectSizeData interpolatedData = GetInterpolatedData();
		rectTransform.sizeDelta = interpolatedData.size;
	}
}
