/*
 * Declares a menu group that adds nothing to its MenuGroup base.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Menu_ModeSelect : MenuGroup
{
}
