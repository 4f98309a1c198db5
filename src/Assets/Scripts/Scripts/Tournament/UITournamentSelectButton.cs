/*
 * Binds a button to a tournament: it loads the logo from the series-logos resource folder and
 * shows the title. A click passes the tournament to the callback, and earlier listeners are
 * removed so a reused button fires only the newest one.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using SCDataTypes;

public class UITournamentSelectButton : MonoBehaviour
{
    public RawImage icon;
    public TextMeshProUGUI txtName;

    public void Set(SCTournamentData data, Action<SCTournamentData> onClick)
    {
        icon.texture = Resources.Load<Texture>(SCData.storage.seriesLogos.path + "/" + data.iconResource);
        txtName.text = data.title;
        var btn= GetComponent<Button>();
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            onClick.Invoke(data);
        });
    }
}
