using System;
using UnityEngine;
using UnityEngine.UI;

public class UIRewardCard : MonoBehaviour
{
    public Text txtValue;
    public Text txtType;
    public Button button;

    internal void Set(SCReward sCReward)
    {
        txtValue.text = sCReward.value.ToString();
        txtType.text = sCReward.rewardType + "\n" + sCReward.rewardSubtype;
    }

    internal void AddListener(Action packButtonClicked) => button.onClick.AddListener(() => packButtonClicked());

    internal void RemoveListeners() => button.onClick.RemoveAllListeners();
}
