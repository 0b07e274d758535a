/*
 * Shifts a RectTransform's anchored position by the interpolated offset, measured from the
 * position read at the start of each Initialize. The default zero offset leaves the element in
 * place.
 */
using UnityEngine;
using UnityEngine.UI;

public class RatioPosition : RatioDependent<RatioPositionData>
{
    private Vector3 startPosition;
    private RectTransform rectTransform;

    protected override void Initialize()
    {
        rectTransform = GetComponent<RectTransform>();
        startPosition = rectTransform.anchoredPosition;
        base.Initialize();
    }

    protected override RatioPositionData GetDefaultData()
    {
        return new RatioPositionData()
        {
            positionOffset = Vector3.zero,
        };
    }

    protected override void RefreshVisuals()
    {
        RatioPositionData data = GetInterpolatedData();
        rectTransform.anchoredPosition = startPosition + data.positionOffset;
    }
}
