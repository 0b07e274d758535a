/*
 * Chooses per-aspect inspector data for a UI element and blends it with subclass defaults.
 * GetRatioInfo classifies the screen as Squared or Panoramic and derives a 0..1 factor. Initialize
 * picks the squared or panoramic data, or the defaults when that type is not supported, and
 * interpolates from the defaults toward it by the factor. Awake and ForceRefresh both run
 * Initialize and then RefreshVisuals, which subclasses implement to apply GetInterpolatedData.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class RatioDependent<TData> : MonoBehaviour
    where TData : RatioInterpolable<TData>
{
    [SerializeField] private TData squaredData;
    [SerializeField] private bool supportSquared = true;

    [SerializeField] private bool supportPanoramic;
    [SerializeField] private TData panoramicData;

    private TData defaultData;
    private RatioInfo ratioInfo;
    private TData interpolatedData;

    private void Awake()
    {
        Initialize();
        RefreshVisuals();
    }

    protected virtual void Initialize()
    {
        defaultData = GetDefaultData();
        ratioInfo = GetRatioInfo();

        TData data = ratioInfo.RatioType == RatioType.Squared ? squaredData : panoramicData;

        if (ratioInfo.RatioType == RatioType.Squared)
        {
            if (supportSquared)
            {
                data = squaredData;
            }
            else
            {
                data = defaultData;
            }
        }
        else if (ratioInfo.RatioType == RatioType.Panoramic)
        {
            if (supportPanoramic)
            {
                data = panoramicData;
            }
            else
            {
                data = defaultData;
            }
        }
        else
        {
            Debug.LogError("NotDefinedBehaviour");
        }

        // A factor of 0 gives the defaults; a factor of 1 gives the chosen data.
        interpolatedData = data.GetInterpolated(defaultData, data, ratioInfo.Factor);
    }

    private RatioInfo GetRatioInfo()
    {
        float minimalRatio;
        float maximalRatio;
        float supportedRatio;

        // Portrait bounds are height/width ratios; the landscape bounds are their reciprocals.
        if (IsPortrait())
        {
            minimalRatio = 16f / 9f;
            maximalRatio = 4f / 3f;
            supportedRatio = 2f;
        }
        else
        {
            minimalRatio = 9f / 16f;
            maximalRatio = 3f / 4f;
            supportedRatio = 1f / 2f;
        }

        float currentRatio = (float)Screen.height / Screen.width;

        bool isHighlyPanoramic;

        // Portrait example: a 4:3 tablet gives 1.333 < 1.778, so the flag is true, the type is
        // Squared and the factor is InverseLerp(1.778, 1.333, 1.333) = 1; a ratio of 1.5 gives
        // 0.625. A 2.167 phone is Panoramic, with InverseLerp(1.778, 2, 2.167) clamped to 1.
        if (IsPortrait())
        {
            isHighlyPanoramic = currentRatio < minimalRatio;
        }
        else
        {
            // A square screen is not portrait, so 1.0 > 0.5625 makes it Squared with the factor
            // clamped to 1.
            isHighlyPanoramic = currentRatio > minimalRatio;
        }

        float clampValue;

        if (isHighlyPanoramic)
        {
            clampValue = maximalRatio;
        }
        else
        {
            clampValue = supportedRatio;
        }

        float factor = Mathf.InverseLerp(minimalRatio, clampValue, currentRatio);
        return new RatioInfo(isHighlyPanoramic ? RatioType.Squared : RatioType.Panoramic, factor);
    }

    /// <summary>
    /// The base default is default(TData); subclasses override it with a neutral value.
    /// </summary>
    protected virtual TData GetDefaultData()
    {
        return default(TData);
    }

    protected virtual void RefreshVisuals()
    {
    }

    protected TData GetInterpolatedData()
    {
        return interpolatedData;
    }

    private bool IsPortrait()
    {
        return Screen.height > Screen.width;
    }

    public void ForceRefresh()
    {
        Initialize();
        RefreshVisuals();
    }

    protected class RatioInfo
    {
        private RatioType ratioType;
        private float factor;

        public RatioInfo(RatioType ratioType, float factor)
        {
            this.ratioType = ratioType;
            this.factor = factor;
        }

        public RatioType RatioType => ratioType;
        public float Factor => factor;
    }

    protected enum RatioType
    {
        Squared,
        Panoramic,
    }
}
