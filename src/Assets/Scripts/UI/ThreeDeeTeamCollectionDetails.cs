/*
 * Shows two cricketers of a team side by side under their own camera, hiding the view first so
 * Show can be called repeatedly.
 */
using DG.Tweening;
using UnityEngine;

public class ThreeDeeTeamCollectionDetails : MonoBehaviour
{
    [Header("My Squad Cricketer")]
    public GameObject gameObjectMySquad;
    public Camera mySquadCamera;
    public CricketerCreator mySquadCricketer;
    public CricketerCreator mySquadCricketer2;


    public void HideAll()

    {
        mySquadCamera.enabled = false;
        gameObjectMySquad.gameObject.SetActive(false);
    }




    internal void Show(Cricketer cricketer, Cricketer cricketer2, SCTeam team)
    {
        HideAll();
        gameObjectMySquad.SetActive(true);
        mySquadCamera.enabled = true;
        mySquadCricketer.Create(cricketer, team, false, false, false, false);
        mySquadCricketer2.Create(cricketer2, team, false, false, false, false);
        mySquadCricketer.PlayAnimation(CricketerCreator.eAnimation.SuperIdle);
        // The second cricketer's idle starts 0.1 s after the first's, so the pair do not move in
        // step.
        DOVirtual.DelayedCall(0.1f, () =>
        {
            mySquadCricketer2.PlayAnimation(CricketerCreator.eAnimation.SuperIdle);
        });
    }
}
