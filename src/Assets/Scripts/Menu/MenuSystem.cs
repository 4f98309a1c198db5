using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The menus are this object's MenuGroup children. One screen shows at a time; the screens gone through stay (hidden) in
/// the history for going back. Popups (Menu_Popup*) open over the current screen, last opened in front.
/// </summary>
public class MenuSystem : MonoBehaviour
{
    List<MenuGroup> menus = new List<MenuGroup>();
    List<MenuGroup> history = new List<MenuGroup>();
    List<MenuGroup> popups = new List<MenuGroup>();

    MenuGroup CurrentScreen
    {
        get
        {
            return history.Count > 0 ? history[history.Count - 1] : null;
        }
    }

    public void Setup()
    {
        // Inactive children are included, since Setup hides every menu and a later Setup must
        // still find them.
        menus = new List<MenuGroup>(GetComponentsInChildren<MenuGroup>(true));
        history.Clear();
        popups.Clear();

        for (int i = 0; i < menus.Count; i++)
        {
            menus[i].menuSystem = this;
            menus[i].Setup(true);
        }

        Debug.Log("MenuSystem Setup: " + menus.Count + " menus");
    }

    MenuGroup InFront
    {
        get
        {
            return popups.Count > 0 ? popups[popups.Count - 1] : CurrentScreen;
        }
    }

    void Update()
    {
        //The device's back button goes to the menu in front, once a press
        if (Input.GetKeyDown(KeyCode.Escape) && InFront != null)
        {
            InFront.PressDeviceBackButton();
        }
    }

    public void GoToMenu(Type type, params object[] parameters)
    {
        Show(menus.Find(r => r.GetType() == type), parameters);
    }

    public void GoToMenu(string menuName)
    {
        Show(menus.Find(r => r.name == menuName || r.GetType().Name == menuName), null);
    }

    public void GoToMenu(MenuGroup menu)
    {
        Show(menu, null);
    }

    void Show(MenuGroup menu, object[] parameters)
    {
        if (menu == null)
        {
            Debug.LogError("MenuSystem: no such menu");
            return;
        }

        Debug.Log("GoToMenu " + menu.GetType().Name);

        if (menu.IsPopup)
        {
            // A popup that is already open is closed and moved to the front, so it is never listed
            // twice.
            if (popups.Remove(menu))
            {
                menu.Close();
            }
            popups.Add(menu);
        }
        else
        {
            CloseAllPopups();

            //Going to a screen already in the history goes back to it; otherwise the current screen hides under the new one
            int index = history.IndexOf(menu);
            if (index >= 0)
            {
                // For history A, B, C, going to B closes C and B and leaves A. B is then added
                // again and opened fresh.
                for (int i = history.Count - 1; i >= index; i--)
                {
                    history[i].Close();
                }
                history.RemoveRange(index, history.Count - index);
            }
            else if (CurrentScreen != null)
            {
                // The covered screen is only deactivated, not closed, so it keeps its state.
                // GoToPreviousMenu shows it again without Open, so it neither slides in nor gets
                // parameters.
                CurrentScreen.gameObject.SetActive(false);
            }
            history.Add(menu);
        }

        // Open never gets null; no parameters arrive as an empty array.
        menu.Open(parameters ?? new object[0]);

        //Opening may already have moved on to another menu
        if (menu == InFront)
        {
            menu.Focus();
        }
    }

    public void GoToPreviousMenu(bool makePrevMenuFocus = true)
    {
        CloseAllPopups();

        // With one screen or none there is nothing to go back to, but the popups have already been
        // closed.
        if (history.Count < 2)
        {
            Debug.Log("MenuSystem: no previous menu");
            return;
        }

        MenuGroup leaving = CurrentScreen;
        history.RemoveAt(history.Count - 1);
        leaving.Close();

        Debug.Log("GoToPreviousMenu " + CurrentScreen.GetType().Name);

        CurrentScreen.gameObject.SetActive(true);
        if (makePrevMenuFocus)
        {
            CurrentScreen.Focus();
        }
    }

    public void ClosePopupMenu(bool makePrevMenuFocus = true)
    {
        //Screens that close themselves like popups (Menu_PackOpening, Menu_LevelingUp) go back to the screen before them
        if (popups.Count == 0)
        {
            GoToPreviousMenu(makePrevMenuFocus);
            return;
        }

        MenuGroup popup = popups[popups.Count - 1];
        popups.RemoveAt(popups.Count - 1);
        popup.Close();

        if (makePrevMenuFocus && InFront != null)
        {
            //The menu behind takes focus once the popup has gone, after what the popup's button does
            StartCoroutine(FocusWhenClosed(InFront));
        }
    }

    IEnumerator FocusWhenClosed(MenuGroup menu)
    {
        // Waits one frame. If another menu came in front meanwhile, this one gets no Focus call.
        yield return null;

        if (menu == InFront)
        {
            menu.Focus();
        }
    }

    public void CloseMenu(Type type)
    {
        MenuGroup menu = menus.Find(r => r.GetType() == type);

        // An unknown type finds null, which Remove doesn't find, so nothing closes. A screen
        // closes only when it is the current one.
        if (popups.Remove(menu))
        {
            menu.Close();
        }
        else if (menu != null && menu == CurrentScreen)
        {
            GoToPreviousMenu();
        }
    }

    void CloseAllPopups()
    {
        while (popups.Count > 0)
        {
            MenuGroup popup = popups[popups.Count - 1];
            popups.RemoveAt(popups.Count - 1);
            popup.Close();
        }
    }
}
