/*
 * Plays the bowled or reset stump animation, clearing the opposite trigger so a pending one cannot
 * fire afterwards.
 */
using UnityEngine;

public class SCStumps : MonoBehaviour
{
    public Animator animator;

    public void Bowled()
    {
        animator.ResetTrigger("Reset");
        animator.SetTrigger("Bowled_OffStump");
    }

    public void Reset()
    {
        animator.ResetTrigger("Bowled_OffStump");
        animator.SetTrigger("Reset");
    }
}
