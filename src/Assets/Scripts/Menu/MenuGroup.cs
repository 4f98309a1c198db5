using System;
using UnityEngine;

/// <summary>
/// One screen or popup of the menu (every Menu_*). MenuSystem finds it among its children, shows it with Open and hides it with Close.
/// A Menu_Popup* opens over the current screen; any other menu is a screen and replaces the current one.
/// </summary>
public class MenuGroup : MonoBehaviour
{
    //Opening slides the menu in from distanceOfTravel to its place at speedOfTravel (popups set 0 distance to appear at once)
    public float speedOfTravel = 4000f;
    public float distanceOfTravel = 400f;

    //Seconds since the menu was opened
    protected float timeInScreen;

    internal MenuSystem menuSystem;

    Vector3 restPosition;
    bool hasBackButtonFunction;
    Action backButtonFunction;

    internal bool IsPopup
    {
        get
        {
            // Popup or screen is decided by the class name alone, so renaming a Menu_Popup* class
            // turns it into a screen that replaces the current one.
            return GetType().Name.StartsWith("Menu_Popup");
        }
    }

    internal virtual void Setup(bool hideGameObject)
    {
        // Open offsets from this position, so Setup must run before the first Open.
        restPosition = transform.localPosition;

        if (hideGameObject)
        {
            gameObject.SetActive(false);
        }
    }

    public virtual void Open(params object[] parameters)
    {
        timeInScreen = 0;
        // Opening always starts distanceOfTravel to the right of the rest position. With the
        // defaults, 400 at 4000 per second, the slide takes 0.1 s.
        transform.localPosition = restPosition + Vector3.right * distanceOfTravel;
        gameObject.SetActive(true);
    }

    public virtual void Close()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Called when the menu becomes the one in front: after opening, or when what covered it closes
    /// </summary>
    public virtual void Focus()
    {
    }

    protected virtual void Update()
    {
        timeInScreen += Time.deltaTime;
        transform.localPosition = Vector3.MoveTowards(transform.localPosition, restPosition, speedOfTravel * Time.deltaTime);
    }

    //The device's back button, sent by MenuSystem to the menu in front
    internal void PressDeviceBackButton()
    {
        PressBackButton();
    }

    /// <summary>
    /// What the back button does on this menu; null makes it do nothing
    /// </summary>
    protected void SetBackButtonFunction(Action function)
    {
        // The flag keeps a null function apart from no function at all. Null disables the back
        // button; no function closes the popup or goes back.
        hasBackButtonFunction = true;
        backButtonFunction = function;
    }

    protected virtual void PressBackButton()
    {
        //A closed menu (a late callback) has no back button
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        if (hasBackButtonFunction)
        {
            if (backButtonFunction != null)
            {
                backButtonFunction();
            }
        }
        else if (IsPopup)
        {
            menuSystem.ClosePopupMenu();
        }
        else
        {
            menuSystem.GoToPreviousMenu();
        }
    }
}
