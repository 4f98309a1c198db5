/*
 * Coordinates multiplayer sign-in. Setup stores the callbacks, makes sure an MPController and the
 * EasyMobile runtime exist, starts controller.SignIn and records the start time, which Update then
 * watches. If sign-in is not confirmed within three seconds, the failure callback gets "Timeout"
 * and the component retries SignIn every 15 seconds until a retry succeeds.
 */
using EasyMobile;
using SCDataTypes;
using System;
using UnityEngine;

public class MPCenter : MonoBehaviour
{
    public MPController controller;




    public static MPCenter Instance;

    protected DateTime timeWhenStartSignin;
    private Action onSignInPass;
    private Action<string> onSignInFail;

    private static bool isSetup = false;
    public static bool isLoggedIn = false;

    public static Action OnSignedOut;
    public static Action OnMatchesRefreshed;

    private bool hasTimedOut;

    public static string PlayerID = "Player";
    public static string CPUID = "CPU";

    public static string PlayerName = "";

    public static MPMatch CurrentMatch = new MPMatch();

    private DateTime lastTimeout = new DateTime(0);

    void Awake()
    {
        // The first instance to wake becomes the shared Instance; later ones copy its controller
        // if they have none.
        if (Instance == null)
        { 
            Instance = this;
        }

        if (controller == null && Instance != null)
        {
            controller = Instance.controller;
        }
    }

    public void Setup(System.Action onCompleteAction, System.Action<string> onFailedAction = null)
    {
        onSignInPass = onCompleteAction;
        onSignInFail = onFailedAction; 
             
        if (controller==null)
            controller = new MPController();

       

        Debug.Log("isSetup set to true");
        isSetup = true;
        isLoggedIn = false;

        if (!EasyMobile.RuntimeManager.IsInitialized())
        {
            EasyMobile.RuntimeManager.Init();
        }

        // The success callback reads onSignInPass when sign-in completes, so a later Setup call
        // replaces it.
        controller.SignIn(() =>
        {
            if (onSignInPass != null)
                onSignInPass();
        }, onFailedAction);

        
        timeWhenStartSignin = DateTime.Now;
    }

    public void LoadCurrentMatches()
    {
        if (OnMatchesRefreshed != null)
        {
            OnMatchesRefreshed();
        }
    }

    internal void AcceptInvite(string invitiationID)
    {
    }

    public void StartMatch(SCMatch match)
    {
    }

    public void CompleteTurn(SCMatch match)
    {
        // Only matches that have a result are passed on to FinishMatch.
        if (match.matchResult != SCMatchData.SCMatchResult.Unresolved)
            FinishMatch(match);
    }

    internal void PlayInvitationMatch(string inviteID)
    {
    }

    public void FinishMatch(SCMatch match)
    {
    }

    public void SignOut()
    {
        if (OnSignedOut != null)
            OnSignedOut();
    }

    void Update()
    {
        if (isSetup && !isLoggedIn)
        {
            // Once timed out, Update only retries and returns, so onSignInFail fires once per
            // timeout; lastTimeout starting at tick zero makes the first retry immediate.
            if (hasTimedOut && controller != null)
            {
                if ((DateTime.Now - lastTimeout) > TimeSpan.FromSeconds(15))
                {
                    lastTimeout = DateTime.Now;

                    controller.SignIn(()=> { hasTimedOut = false;}, null);
                }

                return;
            }

            if ((DateTime.Now - timeWhenStartSignin).TotalSeconds > 3)
            {
                if (onSignInFail != null)
                    onSignInFail("Timeout");
                hasTimedOut = true;
            }
        }
    }
}
