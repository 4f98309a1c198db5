/*
 * Shows a reward's value and its type and subtype on two lines, and passes button clicks to
 * callbacks that callers add or clear.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIRewardCard : MonoBehaviour
{
    public Text txtValue;
    public Text txtType;
    public Button button;

    internal void Set(SCReward reward)
    {
        txtValue.text = reward.value.ToString();
        txtType.text = reward.rewardType + "\n" + reward.rewardSubtype;
    }

    /// <summary>
    /// Each call wraps the callback in a new lambda, so callers can detach it only through
    /// RemoveListeners.
    /// </summary>
    internal void AddListener(Action packButtonClicked) => button.onClick.AddListener(() => packButtonClicked());

    internal void RemoveListeners() => button.onClick.RemoveAllListeners();
}
