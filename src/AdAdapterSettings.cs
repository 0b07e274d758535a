/*
 * Serializable ad choice: an AdsType of Dummy or Demo, plus a showAlways flag.
 */
using System;

[Serializable]
public class AdAdapterSettings
{
    public enum AdsType
    {
        Dummy,
        Demo
    }

    public AdsType adsType;
    public bool showAlways;
}
