/*
 * Serializable micro analytics settings holding only a debug mode flag.
 */
using System;

[Serializable]
public class MicroAnalyticsSettings
{
    public bool debugMode;
}
