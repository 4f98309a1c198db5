/*
 * Shows a squad's title, subtitle, overall rating and logo, and wires the Team button to the squad
 * menu and the Customise button to team customisation for that squad.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class Menu_MyTeam : MenuGroup {
    public Button btnCustomise;
    public Button btnTeam;

    [Header("Team name and ovr")]
    public Text txtName1;
    public Text txtName2;
    public Text txtOvr;
    public SCLogoCreator logo;

    [Header("Buttons for team colors")]
    public Button[] btnColors;

    [Header("Buttons for team names")]
    public Button btnName1;
    public Button btnName2;

    private SCSquad squad;

    public override void Open(params object[] parameters) {
        base.Open(parameters);
        // When no SCSquad is passed, the squad kept from an earlier Open is reused.
        if (parameters != null && parameters.Length > 0) {
            SCSquad scs = (SCSquad)parameters[0];
            if (scs != null) {
                squad = scs;
            }
        }
        btnTeam.onClick.RemoveAllListeners();
        btnTeam.onClick.AddListener(() => {
            MenuSystemController.Instance.GoToMySquad();
        });

        btnCustomise.onClick.RemoveAllListeners();
        btnCustomise.onClick.AddListener(() => {
            MenuSystemController.Instance.GoToCustomiseTeam(squad);
        });

        txtName1.text = squad.GetTitle();
        txtName2.text = squad.GetSubtitle();
        // Appending an empty string turns the rating into text.
        txtOvr.text = squad.GetOvr() + "";
        logo.SetLogo(squad.myTeam);
    }
}
