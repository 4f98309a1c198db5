/*
 * Empty component: it imports a tweening library but declares no members.
 */
using UnityEngine;

using DG.Tweening;

public class UIPackOpening : MonoBehaviour
{
}
