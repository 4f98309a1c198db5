/*
 * While enabled, replays the explosion effect at the ball's position on each batter hit-ball
 * event.
 */
using UnityEngine;

public class SCVFX : MonoBehaviour
{

    public Transform explosionHit;

    void OnEnable()
    {
        SCGameBatter.OnHitBall += OnHitBall;
    }

    void OnDisable()
    {
        SCGameBatter.OnHitBall -= OnHitBall;
    }

    void OnHitBall(SCGameBatter.StructHitBall hitBall)
    {
        if (explosionHit)
        {
            // Switching it off and back on re-runs activation even if the effect is still showing
            // from an earlier hit.
            explosionHit.gameObject.SetActive(false);
            explosionHit.transform.position = hitBall.ballPosition;
            explosionHit.gameObject.SetActive(true);           
        }
    }

   
}
