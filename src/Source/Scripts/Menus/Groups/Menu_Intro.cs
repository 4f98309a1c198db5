/*
 * Shows the intro loading screen and runs a finish callback once player data is ready. The first
 * Open starts populating MasterCricketerList if it is not loaded, then calls LoadGameComplete
 * directly. The OnPlayerDataLoaded event, subscribed while the menu is enabled, calls it too, but
 * the static hasLoaded flag lets only the first call act. Later Opens skip loading and run the
 * callback passed as their first parameter.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Menu_Intro : MenuGroup {
    /// <summary>
    /// Static, so every instance shares it and it stays set once loading completes.
    /// </summary>
    public static bool hasLoaded = false;
    public TextMeshProUGUI loadingText;
    public Button btnStartGame;
    public Image popupSignInPanel;
    System.Action onFinishLoad;
    private int timesShown;

    
    private void OnEnable()
    {
        MasterCricketerList.OnPlayerDataLoaded += LoadGameComplete;
    }

    private void OnDisable()
    {
        MasterCricketerList.OnPlayerDataLoaded -= LoadGameComplete;
    }

    public override void Open(params object[] parameters)
    {
        base.Open(parameters);

        Debug.Log("OPENED INTRO");

        if (hasLoaded) 
        {    
            Debug.Log("has loaded!");
            loadingText.text = "Loading...";
            if (parameters.Length > 0) {
                Debug.Log("has a loaded parameter!");
                onFinishLoad = (System.Action)parameters[0];
            }
            if (onFinishLoad != null) 
            {
                Debug.Log("FINISH LOAD!");
                onFinishLoad();
            }
        }
        else 
        {
            //DOWNLOAD DATA(first time only)
            loadingText.text = "Downloading data...";
            if (!MasterCricketerList.IsLoaded)
            {
                MasterCricketerList.Instance.PopulateList();
            }

            LoadGameComplete();
        }
    }

    public override void Focus()
    {
        base.Focus();
        timesShown += 1;
        // StartMenuClick runs on the third Focus and on every Focus after that.
        if (timesShown > 2) {
            MenuSystemController.Instance.StartMenuClick();
        }
    }

    void LoadGameComplete()
    {
        if (!hasLoaded)
        {
            btnStartGame.gameObject.SetActive(true);
            popupSignInPanel.gameObject.SetActive(false);
            hasLoaded = true;
            if (onFinishLoad != null) {
                onFinishLoad();
            }
            FinishedChecks();
        }
    }

    void FinishedChecks()
    {
        popupSignInPanel.gameObject.SetActive(true);
       MenuSystemController.Instance.StartMenuClick();
    }
}
