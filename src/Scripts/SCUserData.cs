/*
 * Holds a player's wallet and pending rewards: integer balances per currency type, rewards waiting
 * to be shown, the ids of the series and match whose rewards are pending, plus purchase,
 * notification and ad helpers. Balance changes go through AddCurrency, which raises the static
 * OnValueChanged event and forwards CR, GD and MR changes to SCBackend. Purchases pass from the
 * store helper to the backend and back to the caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SCUserData
{
    public List<string> matchesWon;
    public int lastRandomisedMatch;
    public List<SCReward> pendingRewards;

    /// <summary>
    /// Reset fills in a zero for every CurrencyType, so Get finds each key.
    /// </summary>
    public Dictionary<CurrencyType, int> currencies;

    public SCIAP iap;

    public SCNotifications notifications = new SCNotifications();
    public SCAds ads = new SCAds();

    public string pendingSeriesCompleted;

    public string pendingMatchCompleted;

    public static Action<SCPack> OnNewPackAwarded;
    public float newness = 0;

    public SCUserData()
    {
        matchesWon = new List<string>();
        currencies = new Dictionary<CurrencyType, int>();
        pendingRewards = new List<SCReward>();

        iap = new SCIAP();

        ads = new SCAds();

        notifications = new SCNotifications();

        Reset();
    }

    public enum CurrencyType
    {
        XP,
        Level,
        CR,
        GD,
        MR,
        RM,
        Trophies
    }

    /// <summary>
    /// Only adds missing types, so existing balances are kept.
    /// </summary>
    public void Reset()
    {
        foreach (string curType in Enum.GetNames(typeof(CurrencyType)))
        {
            if (!currencies.ContainsKey((CurrencyType)Enum.Parse(typeof(CurrencyType), curType)))
            {
                currencies.Add((CurrencyType)Enum.Parse(typeof(CurrencyType), curType), 0);
            }
        }
    }

    /// <summary>
    /// Raises OnValueChanged for every currency with a change of 0, letting listeners redraw
    /// current balances.
    /// </summary>
    internal void RefreshCurrencies()
    {
        foreach (var curValue in currencies)
        {
            if (OnValueChanged != null)
                OnValueChanged(curValue.Key, curValue.Value, 0);
        }
    }

    public int Get(CurrencyType type)
    {
        return currencies[type];
    }

    public void Set(CurrencyType type, int value)
    {
        currencies[type] = value;
    }

    /// <summary>
    /// The backend receives the change amount, not the new balance.
    /// </summary>
    public void AddCurrency(CurrencyType type, int amount)
    {
        Debug.Log("Add " + type + " amount " + amount);

        Set(type, Get(type) + amount);

        if (OnValueChanged != null)
            OnValueChanged(type, Get(type), amount);

        if (type == CurrencyType.CR || type == CurrencyType.GD || type == CurrencyType.MR)
        {
            SCBackend.SetCurrency(type, amount);
        }
    }

    /// <summary>
    /// RM is never subtracted here.
    /// </summary>
    public void Subtract(CurrencyType type, int amount)
    {
        if (type == CurrencyType.RM)
            return;

        AddCurrency(type, -amount);
    }

    /// <summary>
    /// In debug mode, any RM amount counts as available.
    /// </summary>
    public bool Has(CurrencyType type, int amount)
    {
        if (SCUtil.isDebugMode && type == CurrencyType.RM)
            return true;

        return Get(type) >= amount;
    }

    /// <summary>
    /// The store purchase's receipt and signature go to SCBackend for checking. onComplete gets the
    /// result first, and the purchase is confirmed with the store only when the result is true.
    /// </summary>
    public void PurchaseItem(string id, System.Action<bool> onComplete)
    {
        iap.PurchaseItem(id, (receipt, signature) =>
        {
            SCBackend.PurchaseItem(id, receipt, signature, (result) =>
            {
                if (onComplete != null)
                    onComplete(result);

                if (result)
                {
                    iap.ConfirmPurchase(signature);
                }
            });
        });
    }

    public delegate void ValueChanged(CurrencyType currencyType, int currentAmount, int amountChangedBy);

    /// <summary>
    /// Static, so listeners hear changes from every SCUserData instance.
    /// </summary>
    public static event ValueChanged OnValueChanged;

    internal void RewardGiven(SCReward sCReward)
    {
        pendingRewards.Remove(sCReward);
    }

    /// <summary>
    /// Creates the list if it is null and drops currency rewards with a value of 0.
    /// </summary>
    internal void AddPendingReward(SCReward sCReward)
    {
        if (pendingRewards == null)
            pendingRewards = new List<SCReward>();

        if ((sCReward.value == 0 && sCReward.rewardType == SCReward.eRewardType.Currency))
            return;

        pendingRewards.Add(sCReward);
    }

    internal void UpdateEnergyData(EnergyData obj)
    {
        Debug.Log("Used to have " + Get(CurrencyType.MR) + " ENERGY, now loaded " + obj.energyLeft);
    }

    internal void UpdateCurrencyData(int cash, int gold, int energy)
    {
        Set(CurrencyType.CR, cash);
        Set(CurrencyType.GD, gold);
    }

    internal void AddPendingSeriesRewards(SCSeries series)
    {
        if (series != null )
            pendingSeriesCompleted = series.id;
    }

    public void ShowPendingSeriesRewards()
    {
        pendingSeriesCompleted = null;
    }

    /// <summary>
    /// pendingSeriesCompleted and pendingMatchCompleted use null for nothing pending, and the Show
    /// methods clear them.
    /// </summary>
    internal bool HasPendingSeriesRewards()
    {
        return pendingSeriesCompleted != null;
    }

    internal void AddPendingMatchRewards(SCMatch match)
    {
        pendingMatchCompleted = match.id;
    }

    /// <summary>
    /// Only matches with a reward pack are marked pending.
    /// </summary>
    internal void AddPendingMatchRewards(SCMatchData match)
    {
        if (match.GetRewardPack() != null)
            pendingMatchCompleted = match.id;
    }

    public void ShowPendingRewards()
    {
        pendingMatchCompleted = null;
    }

    internal bool HasPendingMatchRewards()
    {
        return pendingMatchCompleted != null;
    }

    internal float GetNewnessRating()
    {
        return newness;
    }
    /// <summary>
    /// Clamped to 0..1, so 0.9 plus 0.3 stays at 1.
    /// </summary>
    internal void IncreaseNewnessRating(float amount)
    {
        newness += amount;
        newness = Mathf.Clamp(newness, 0, 1);
    }
}
