/*
 * Contract for rewarded-video backends; ShowRewardAd reports through its callback whether the
 * reward was earned.
 */
using System;
using UnityEngine;

namespace JalvoVio.Internal.Ads
{
    public interface IRewardAd
    {
        bool IsReady { get; }
        void InitializeAndRequest(string id);
        void ShowRewardAd(string placement, Action<bool> onFinishCallback);
    }
}
