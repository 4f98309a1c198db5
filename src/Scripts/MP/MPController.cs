/*
 * Signs in to PlayFab with the Android device ID, then checks the app version before play
 * continues. SignIn stores the completion and failure callbacks in fields that the later
 * asynchronous callbacks read. A successful login records the PlayFab ID, marks the player logged
 * in and requests the required and recommended version codes. OnVersionCheck then either shows an
 * update prompt or calls the completion callback.
 */
using System;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// Base MPController
/// DO NOT USE
/// </summary>
public class MPController
{
    protected Action onCompleteAction;
    protected Action<string> onFailAction;
    /// <summary>
    /// Counts SignIn calls on this instance; it only feeds the log line.
    /// </summary>
    protected int signInAttempts = 0;

    /// <summary>
    /// Always false here; overriding classes supply a real check.
    /// </summary>
    public virtual bool IsAuthenticated
    {
        get
        {
            return false;
        }
    }

    public void OnLoginSuccess(LoginResult result)
    {
        // A null result does nothing, so neither callback runs.
        if (result != null)
        {
            Debug.LogWarning("Logged in as PlayFabID: " + result.PlayFabId);
            MPCenter.PlayerID = result.PlayFabId;
            LoadedAndReady();
        }
    }

    public void OnLoginFailure(PlayFabError error)
    {
		Debug.LogError("PLAYFAB: error " + error.HttpCode + " : "+error.Error+" : "+error.ErrorMessage+" : "+error.ErrorDetails);
        if (onFailAction != null)
        {
            // The message puts the HTTP code and error name on the first line, then the error
            // message and details on their own lines.
            onFailAction ("Error " + error.HttpCode + ": " + error.Error + "\n" + error.ErrorMessage + "\n" + error.ErrorDetails  );
        }
    }

    public virtual void SignIn(Action onCompleteAction, Action<string> onFailAction)
    {
		PlayFabSettings.TitleId = "YOUR_PLAYFAB_TITLE_ID";
        this.onCompleteAction = onCompleteAction;
        this.onFailAction = onFailAction;
        signInAttempts++;

        Debug.Log("Attempt PlayFab signin, attempt " + signInAttempts);

        // CreateAccount set to true makes PlayFab create an account when this device ID has none.
        PlayFabClientAPI.LoginWithAndroidDeviceID(new LoginWithAndroidDeviceIDRequest()
            {
                AndroidDeviceId = PlayFabSettings.DeviceUniqueIdentifier,
                CreateAccount = true
            }, OnLoginSuccess, OnLoginFailure);
    }

    /// <summary>
    /// Called once the player logs in to server
    /// </summary>
    void OnVersionCheck(int[] versions)
    {
        Debug.Log("My version " + SCVersion.androidCode + ", required: " + versions[0] + ", recommended: " + versions[1]);

        // versions[0] is the required code and versions[1] the recommended one. With an own code
        // of 10, required 8 and recommended 12 gives the optional prompt, while required 11 gives
        // this branch. This branch never invokes the completion callback.
        if(versions[0] > SCVersion.androidCode)
        {
            //Out of date version
            Debug.Log("My version " + SCVersion.androidCode + " is lower than the required version: " + versions[0]);

            MenuSystemController.Instance.Question("Update Required", "Go to the Google Play Store to get the latest version",
                delegate { Application.OpenURL(SCBackend.STORE_LINK_GOOGLEPLAY);  Application.Quit();  }
            , null, true);
        }
        else if (versions[1] > SCVersion.androidCode)
        {
            Debug.Log("My version " + SCVersion.androidCode + " is lower than the recommended version: " + versions[1]);
            //newer version available
            MenuSystemController.Instance.Question("Update Available", "Get the latest version for the new features",
                delegate {
                    Application.OpenURL(SCBackend.STORE_LINK_GOOGLEPLAY);
                    // Both answers to the optional prompt continue through onCompleteAction.
                    if (onCompleteAction != null)
                        onCompleteAction.Invoke();
                },
            delegate
            {
                    if (onCompleteAction != null)
                        onCompleteAction.Invoke();
            }, false);

        }
        else
        {
            Debug.Log("My version is up to date");
            //latest version, continue as normal
            if (onCompleteAction != null)
                onCompleteAction.Invoke();
        }
    }

    public virtual void LoadedAndReady()
    {
        Debug.Log("LoadedAndReady MPController");
        // The flag is set before the version request, so it is already true while the version
        // check is pending.
        MPCenter.isLoggedIn = true;
        SCBackend.GetVersionsRequired(OnVersionCheck);
    }

}
