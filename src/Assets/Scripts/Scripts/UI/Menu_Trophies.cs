using UnityEngine;

public class Menu_Trophies : MenuGroup
{
    //The ladder; its btnPlay plays a trophies match and SetProgress shows the last match's points
    public UITrophiesHub trophiesHub;

    public override void Open(params object[] parameters)
    {
        base.Open(parameters);

        SCTrophiesProgressData trophiesProgress = SCMainData.file.progressData.trophiesProgress;
        Debug.Log("Trophies: " + trophiesProgress.points + " points, level " + trophiesProgress.level);

        trophiesHub.milestoneComplete.SetPack(SCData.pack.level2);
        trophiesHub.SetProgress(trophiesProgress);
    }
}
