/*
 * Grid menu whose three overrides only call the MenuGroup base and add nothing of their own.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Menu_InternationalMode : MenuGroup {

    public GridLayoutGroup grid;



    public override void Open(params object[] parameters)
    {
        base.Open(parameters);

    }

    public override void Focus()
    {
        base.Focus();
    }

    protected override void Update()
    {
        base.Update();
    }

}
