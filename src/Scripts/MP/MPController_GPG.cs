using System;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

/// <summary>
/// Signs in through Google Play Games and falls back to the device-ID login the base class uses.
/// </summary>
public class MPController_GPG : MPController
{



    public override bool IsAuthenticated
    {
        get
        {
            return PlayGamesPlatform.Instance.localUser.authenticated;
        }
    }

    /// <summary>
    /// Unlike the base SignIn, this sets no TitleId and does not count attempts. It sends whatever
    /// PlayFabSettings.TitleId already holds.
    /// </summary>
    public override void SignIn(Action onCompleteAction, Action<string> onFailAction)
    {
        this.onCompleteAction = onCompleteAction;
        this.onFailAction = onFailAction;
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
        // requests a server auth code be generated so it can be passed to an
        //  associated back end server application and exchanged for an OAuth token.

        // requests an ID token be generated.  This OAuth token can be used to
        //  identify the player to other services such as Firebase.
        .AddOauthScope("profile")
            .RequestIdToken()
            .RequestServerAuthCode(true)
            .Build();

        // The configuration must be initialised before Activate. Both must run before
        // Social.localUser.Authenticate so the call goes to Play Games.
        PlayGamesPlatform.InitializeInstance(config);
        PlayGamesPlatform.Activate();

        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                Debug.Log("Social.localUser.Authenticate((success)");


                // The token is requested in the configuration above and read only after
                // authentication succeeds.
                string idToken = PlayGamesPlatform.Instance.GetIdToken();


                PlayFabClientAPI.LoginWithGoogleAccount(new LoginWithGoogleAccountRequest()
                {
					TitleId = PlayFabSettings.TitleId,
                    ServerAuthCode = idToken,
                    CreateAccount = true
                }, OnLoginSuccess, OnLoginFailure);

            }
            else
            {
                // Falling back to the device ID still leaves the player with a PlayFab account
                // when Play Games is unavailable.
                Debug.Log("Social.localUser.Authenticate((failure). Try using deviceID to authenticate instead");

                PlayFabClientAPI.LoginWithAndroidDeviceID(new LoginWithAndroidDeviceIDRequest()
                {
                    AndroidDeviceId = PlayFabSettings.DeviceUniqueIdentifier,
                    CreateAccount = true
                }, OnLoginSuccess, OnLoginFailure);

            }
        });
    }
}
