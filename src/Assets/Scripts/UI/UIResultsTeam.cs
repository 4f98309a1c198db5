/*
 * Fills a results row with the team name, a score built from runs and wickets, and overs from
 * balls, left blank when no overs text comes back.
 */
using TMPro;
using UnityEngine;

public class UIResultsTeam : MonoBehaviour
{
    public TextMeshProUGUI teamName;
    public TextMeshProUGUI teamScore;
    public TextMeshProUGUI teamOvers;

    public void Set(string teamName, int runs, int wickets, int balls)
    {
        this.teamName.text = teamName;
        teamScore.text = SCUtil.CreateScoreFromData(runs, wickets);
        this.teamOvers.text = SCUtil.ConvertOvers(balls) ?? "";
    }



}
