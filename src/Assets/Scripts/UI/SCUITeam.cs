/*
 * Fills a team badge from a team or a squad, and restores its placeholder texts on Clear. Start
 * saves whatever the name and rating labels show at that moment, and Clear writes those saved
 * texts back, so Clear gives the earlier texts only after Start has run. Each label is optional
 * and is skipped when unassigned.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class SCUITeam : MonoBehaviour
{
    public SCLogoCreator logo;
    public TextMeshProUGUI txtName;
    public TextMeshProUGUI txtOvr;
    string nameCleared;
    string ovrCleared;

    public SCTeam Team;

    void Start()
    {
        if (txtName)
        {
            nameCleared = txtName.text;
        }

        if (txtOvr)
        {
            ovrCleared = txtOvr.text;
        }
    }

    internal void Set(SCTeam team)
    {
        if (logo)
        {
            logo.SetLogo(team);
        }

        if (txtName)
        {
            txtName.text = team.GetName();
        }

        if (txtOvr)
        {
            txtOvr.text =team.GetOvr() + "";
        }

        Team = team;
    }

    /// <summary>
    /// Name and logo come from the squad's team, but the rating comes from the squad itself.
    /// </summary>
    internal void Set(SCSquad squad)
    {
        if (logo)
        {
            logo.SetLogo(squad.myTeam);
        }

        if (txtName)
        {
            txtName.text = squad.myTeam.GetName();
        }

        if (txtOvr)
        {
            txtOvr.text =squad.GetOvr() + "";
        }

        Team = squad.myTeam;
    }

    internal void Clear()
    {

        logo.Clear();

        if (txtName)
        {
            txtName.text = nameCleared;
        }

        if (txtOvr)
        {
            txtOvr.text = ovrCleared;
        }
    }
}
