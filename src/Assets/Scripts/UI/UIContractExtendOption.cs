/*
 * One contract extension choice showing a match count and a cash cost. Clicking it reports both
 * values to the given callback.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIContractExtendOption : MonoBehaviour
{

    public TextMeshProUGUI txtMatches;
    public UICurrencyButton btnCash;

    internal void SetContract(int matches, int cost, System.Action<int, int> onExtendClick)
    {
        txtMatches.text = "" + matches;
        btnCash.Set(SCUserData.CurrencyType.CR, (cost).ToString("n0"));
        // SetContract adds a listener on every call, so Clear must run before reuse or one click
        // fires every earlier callback.
        btnCash.button.onClick.AddListener(() => onExtendClick(matches, cost));
    }
    internal void Clear()
    {
        btnCash.button.onClick.RemoveAllListeners();
    }
}
