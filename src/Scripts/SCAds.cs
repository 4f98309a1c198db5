/*
 * Shows a rewarded ad through EasyMobile's Advertising and reports the outcome once. onWatched
 * runs when the ad completes; onFailed runs when no ad is ready or the ad is skipped.
 */
using EasyMobile;
using System;
using UnityEngine;

public class SCAds
{
    public void ShowRewarded(Action onWatched, Action onFailed)
    {
        if (!Advertising.IsRewardedAdReady())
        {
            Debug.Log("Rewarded ad not ready");
            if (onFailed != null)
                onFailed();
            return;
        }

        // Both handlers are declared before they are assigned so that each can remove both from
        // the static events. Otherwise a leftover handler would run this call's callbacks again
        // for a later ad.
        Action<RewardedAdNetwork, AdPlacement> completed = null;
        Action<RewardedAdNetwork, AdPlacement> skipped = null;
        completed = (network, placement) =>
        {
            Advertising.RewardedAdCompleted -= completed;
            Advertising.RewardedAdSkipped -= skipped;
            if (onWatched != null)
                onWatched();
        };
        skipped = (network, placement) =>
        {
            Advertising.RewardedAdCompleted -= completed;
            Advertising.RewardedAdSkipped -= skipped;
            if (onFailed != null)
                onFailed();
        };
        Advertising.RewardedAdCompleted += completed;
        Advertising.RewardedAdSkipped += skipped;
        Advertising.ShowRewardedAd();
    }
}
