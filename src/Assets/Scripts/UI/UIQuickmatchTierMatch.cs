/*
 * Sets one match row's look and click action. The play and complete states follow the flags, and
 * the future state shows only when neither is set. Every index label shows the number as two
 * digits, for example 3 as "03".
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UIQuickmatchTierMatch : MonoBehaviour
{
    public Button button;
    public GameObject statePlay;
    public GameObject stateFuture;
    public GameObject stateComplete;
    public List<TextMeshProUGUI> txtIndex;

    public void Setup(int index, bool isComplete, bool isPlayable, System.Action onClick) {
        statePlay.gameObject.SetActive(isPlayable);
        stateComplete.gameObject.SetActive(isComplete);
        stateFuture.gameObject.SetActive(!isPlayable && !isComplete);
        for (int i = 0; i < txtIndex.Count; i++)
        {
            txtIndex[i].text = (index).ToString("00");
        }
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => {
            if (onClick != null) { onClick(); }
        });
    }
}
