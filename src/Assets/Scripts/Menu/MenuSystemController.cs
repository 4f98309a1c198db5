using System;
using UnityEngine;

using System.Linq;
using System.Collections.Generic;

using SCDataTypes;
using SCMatchFormat;
using PlayFab;
using PlayFab.EconomyModels;
using PlayFab.ClientModels;

public class MenuSystemController : MonoBehaviour
{
    public MenuSystem menuSystem;
    public MenuTopBar topBar;
    public ThreeDeeMenuObjects threeDeeMenuObjects;

    private int pendingEnergyCost;

    /// <summary>
    /// These statics outlive the menu scene being reloaded after a match, which is how Start tells
    /// a return from a match from a first run.
    /// </summary>
    public static bool hasGameLoaded;
    static bool isSigningIn;

    public static MenuSystemController Instance;

    void Awake () 
    {
		// Unity's == treats a destroyed object as null, so after the scene reloads the new
		// controller takes over Instance.
		if(Instance == null)
        {
            Instance = this;
        }    
	}

    void Start()
    {
        //Cap frame rate, because we can't do this through the editor on Android ARGH
        Application.targetFrameRate = 60;

        topBar.Setup();
        menuSystem.Setup();

        if (hasGameLoaded)
        {
            UnityEngine.Debug.Log("RETURN FROM MATCH");
            FinishedSetup();
        }
        else
        {
            SCMenuAudio.Instance.Intro();
            UnityEngine.Debug.Log("FIRST RUN");

            // A method group can't be passed as object, so the tap goes through an Action variable
            // to reach Menu_Intro as its parameter.
            Action onTap = StartMenuClick;
            menuSystem.GoToMenu(typeof(Menu_Intro), onTap);

            // The tap and sign-in run side by side, and whichever finishes last reaches
            // FinishedSetup. An early tap only sets isWaitingForSignInToContinue, and
            // FinishedLoading picks it up.
            StartSignIn();

            if (SCUtil.isEditingGameplay)
            {
                StartMenuClick();
            }
        }
    }

    internal void GoBack()
    {
        menuSystem.GoToPreviousMenu();
    }

    internal void GoBack(bool makePrevMenuFocus)
    {
        menuSystem.GoToPreviousMenu(makePrevMenuFocus);
    }

    bool isWaitingForSignInToContinue;

    public void StartMenuClick()
    {
        UnityEngine.Debug.Log("StartMenuClick");
        if (hasGameLoaded)
        {
            UnityEngine.Debug.Log("hasGameLoaded");
            FinishedSetup();
        }
        else
        {
            UnityEngine.Debug.Log("isWaitingForSignInToContinue");
            isWaitingForSignInToContinue = true;
        }
    }

    public void StartSignIn()
    {
        // Blocks a second sign-in while one runs; both success and failure clear the flag.
        if(!isSigningIn)
        {
            isSigningIn = true;

            //WHY IS THIS NOT CALLED EVERY AWAKE
            UnityEngine.Debug.Log("StartSignIn");
            SCMainData.Setup();

            MPCenter.Instance.Setup(FinishedLoading, SetupFailed);
        }
    }

    public void SetupFailed(string error)
    {
        UnityEngine.Debug.Log("Couldn't sign in: " + error);

        isSigningIn = false;

        Instance.GoToSignInFailed(error);
        // A failed sign-in still counts as loaded, so hasGameLoaded is set and a waiting tap goes
        // on.
        FinishedLoading();
    }

    public void FinishedLoading()
    {
        UnityEngine.Debug.Log("FinishedLoading");

        SCServerSettings.DownloadSettings();

        hasGameLoaded = true;
        isSigningIn = false;

        if (isWaitingForSignInToContinue)
        {
            FinishedSetup();
        }
    }

    public void FinishedSetup()
    {
        UnityEngine.Debug.Log("FinishedSetup");

        // The first flow that returns true decides where the player goes, so the order of these
        // checks matters.
        threeDeeMenuObjects.HideAll();

        //First Match is Intro Match AKA Tutorial. Actually also first point to Access System.
        if (FirstEverMatchFlow())
        {
            // The tutorial match skips the match details popup.
            PlayMatch(SCData.match.tutorial_01, true);
        }

        //Second Match is Unboxing, it reveals the players and squad building systems
        else if (ReceiveFirstPackFlow()) { }

        //Third Flow happens for any match that has recently ended after match has exited
        else if (RewardsMatchFlow()) { }

        //Fourth Flow happens for any match that has recently ended after match has exited without giving a pack (losses, mostly)
        else if (FinishedMatchFlow()) { }
        //Player is back in main menu
        else
        {
            StandardFlow();
        }
    }

    /// <summary>
    /// City first, then team name, saving after each, then the first pack flow; returns true once
    /// the chain has started.
    /// </summary>
    bool CheckTeamDetailsSet()
    {
        if (SCMainData.file.progressData.HasNotCompletedTutorial(SCProgressData.TutorialProgress.SelectName))
        {
            PopupChooseCity(() =>
                {
                    SCMainData.SaveFile();
                    PopupChooseTeamName(() =>
                        {
                            SCMainData.SaveFile();
                            ReceiveFirstPackFlow();
                        });
                });

            return true;
        }
        return false;
    }

    /// <summary>
    /// Will handle things like Match matches, this will shouldn't do packs because they don't control the match end state
    /// </summary>
    /// <returns></returns>
    bool RewardsMatchFlow()
    {
        UnityEngine.Debug.Log("Rewards Match Flow");

        // FinishedMatchFlow tests the same condition, and this flow runs before it in
        // FinishedSetup.
        if (DidMatchRecentlyEnd)
        {
            GoToResults();
            return true;
        }

        return false;
    }

    void StandardFlow()
    {
        GoToMainMenu();

        //Should we start matchmaking again?
        SCBackend.GetCurrencyData(SCMainData.file.userData.UpdateCurrencyData);
        SCBackend.GetCatalog();
        SCBackend.GetPacks();
        SCBackend.GetQuickmatchData();
    }

    /// <summary>
    /// Will handle forcing the first ever match for the player
    /// </summary>
    public bool FirstEverMatchFlow()
    {
        if (SCMainData.file.progressData.HasNotCompletedTutorial(SCProgressData.TutorialProgress.FirstMatch))
        {
            //Start Intro. Leads to unboxing
            SCMainData.file.progressData.FinishedTutorialStep(SCProgressData.TutorialProgress.Start);
            SCMainData.SaveFile();
            return true;
        }

        return false;
    }


    /// <summary>
    /// Will handle forcng the intro pack for the player
    /// </summary>
    public bool ReceiveFirstPackFlow()
    {
        if (SCMainData.file.progressData.HasNotCompletedTutorial(SCProgressData.TutorialProgress.GetFirstPack))
        {
            UnityEngine.Debug.Log("INITIAL TUTORIAL FLOW");
            // The empty callback is replaced by TutorialPackOpenToMain in AwardPack while the
            // tutorial is at or before GetFirstPack.
            AwardPack(SCData.pack.introPack, () =>
                {
                });

            return true;
        }

        return false;
    }

    public void AfterMatchQueueRewards()
    {
        if (DidMatchRecentlyEnd)
        {
            UnityEngine.Debug.Log("MATCH RECENTLY ENDED, QUEUE REWARDS");

            SCSeriesProgress scp = SCMainData.file.progressData.GetSeriesFromMatch(SCMatchTracker.currentStaticMatch);

            // WonMatch adds the match id to matchesWon and raises newness by 0.05 on every call,
            // so call it once per match.
            if (WonMatch())
            {
                UnityEngine.Debug.Log("MATCH WON, now rewards");

                if (scp != null)
                {
                    //did we complete series with last match?
                    bool hadCompletedSeriesAlready = SCMainData.file.progressData.HasCompletedSeries(scp.GetSeries());

                    SCMainData.file.progressData.SetSeriesMatchComplete(scp, SCMatchTracker.currentStaticMatch);

                    UnityEngine.Debug.Log("SET MATCH REWARDS PENDING!");
                    SetPendingRewards(scp, SCMatchTracker.currentStaticMatch);

                    if (hadCompletedSeriesAlready == false && SCMainData.file.progressData.HasCompletedSeries(scp.GetSeries()))
                    {
                        UnityEngine.Debug.Log("SERIES COMPLETE REWARDS UNLOCKED!");
                    }
                }
                else if(SCQuickmatch.isPlaying)
                {
                    UnityEngine.Debug.Log("Complete quickmatch");
                    SCMainData.file.progressData.CompleteQuickMatch();
                }
            }
            else
            {
                UnityEngine.Debug.Log("LOST LAST MATCH, NOW RETURNING TO MENU");
            }

            // Tournament and trophies progress count both wins and losses.
            if(TournamentLogic.isPlaying)
            {
                UnityEngine.Debug.Log("Complete Tournament match");
                SCMainData.file.progressData.CompleteTournamentMatch(TournamentLogic.currentMatch, SCMatchTracker.currentStaticMatch);
            }

            if(SCTrophiesProgressData.isPlaying)
            {
                //Award items
                UnityEngine.Debug.Log("Complete Trophies match");
                SCMainData.file.progressData.trophiesProgress.CompleteMatch(SCMatchTracker.currentStaticMatch);
                SCMainData.file.userData.AddPendingMatchRewards(SCMatchTracker.currentStaticMatch);
            }

            //We no longer clean here, so we can access match result data from reward screen
        }
    }

    /// <summary>
    /// Will handle after match rewards have been earned
    /// </summary>
    /// <returns></returns>
    public bool FinishedMatchFlow()
    {
        if (DidMatchRecentlyEnd)
        {
            UnityEngine.Debug.Log("MATCH RECENTLY ENDED, WHERE DO WE GO?");

            SCSeriesProgress scp = SCMainData.file.progressData.GetSeriesFromMatch(SCMatchTracker.currentStaticMatch);
            SCMatch matchEnded = SCMatchTracker.currentStaticMatch;

            // scp and matchEnded are read before the match is cleared. After this
            // DidMatchRecentlyEnd is false, so this flow runs once per ended match.
            CleanRecentlyEndedMatch();

            SCMainData.SaveFile();

            //If we have pending challenges progress, handle those first
            if (SCMainData.file.userData.HasPendingSeriesRewards())
            {
                UnityEngine.Debug.Log("Go to main menu to show series rewards");

                GoToMainMenu(scp);
            }
            else if (scp != null)
            {
                UnityEngine.Debug.Log("Continue series");

                GoToSeriesDetails(scp);
            }
            else if (TournamentLogic.isPlaying)
            {
                // The main menu opens first so the next screen sits above it in the history, and
                // going back returns to the hub.
                GoToMainMenu();
                GoToTournament(TournamentLogic.progress);
            }
            else if (SCQuickmatch.isPlaying)
            {
                GoToMainMenu();
                GoToQuickmatches();
            }
            else if(RandomiseSingleplayerMatches.IsCurrentMatch())
            {
                //in the original SeriesMap -> Match flow we handle going back to the SeriesMap after a match with passing NO currentSeriesIndex -> SeriesChallenges (still called that.)
                //we use this knowledge to make sure that even for random matches (which have no attached series) we can safely jump directly back to the 'Map' - no menu structure changes needed
                GoToSeriesMap();
            }
            else if(SCTrophiesProgressData.isPlaying)
            {
                GoToMainMenu();
            }
            else
            {
                GoToMainMenu();
            }

            // Opened last so it lands on top of the destination screen. With pending rewards the
            // post-match squad screen isn't shown.
            if (SCMainData.file.userData.pendingRewards != null && SCMainData.file.userData.pendingRewards.Count > 0)
            {
                UnityEngine.Debug.Log("Show pending rewards");

                GoToRewards(SCMainData.file.userData.pendingRewards, matchEnded);
            }
            else if(matchEnded != null)
            {
                GoToPostMatchSquad(matchEnded);
            }

            return true;
        }

        return false;
    }

    void CleanRecentlyEndedMatch()
    {
        SCMatchTracker.currentStaticMatch = null;
    }

    void SetPendingRewards(SCSeriesProgress scp, SCMatch currentStaticMatch)
    {
        // scp must not be null; AfterMatchQueueRewards checks it before calling.
        SCMatchData match = scp.FindMatchDataByMatch(currentStaticMatch);
        SetRewardsForMatch(match);
    }

    public void SetRewardsForMatch(SCMatchData m)
    {
        // Null match data adds no rewards.
        if (m != null)
        {
            //Add to the rewards that are added to the pending rewards. The rewards list of the match, are the pending rewards from the match.
            List<SCReward> rewards = m.GetRewards();

            if (rewards != null)
            {
                for (int i = 0; i < rewards.Count; i++)
                {
                    SCMainData.file.userData.AddPendingReward(rewards[i]);
                }
            }

            SCMainData.file.userData.AddPendingMatchRewards(m);
        }
    }

    void SetPendingRewards(SCSeries series)
    {
        SCMainData.file.userData.AddPendingSeriesRewards(series);
    }

    public bool WonMatch()
    {
        if (DidMatchRecentlyEnd && SCMatchTracker.currentStaticMatch.DidPlayerWinMatch())
        {
            SCMainData.file.userData.matchesWon.Add(SCMatchTracker.currentStaticMatch.id);
            SCMainData.file.userData.IncreaseNewnessRating(0.05f);
            return true;
        }

        return false;
    }

    bool DidMatchRecentlyEnd
    {
        get
        {
            return SCMatchTracker.currentStaticMatch != null && SCMatchTracker.currentStaticMatch.IsMatchOver();
        }
    }

    public bool IsEmptySave
    {
        get
        {
            return !SCMainData.HasActiveSquadData;
        }
    }

    #region Main Nav
    public void GoToMainMenu(SCSeriesProgress currentSeries = null)
    {
        // A null series is still passed as one null element, so Menu_MainHubScreen always receives
        // one parameter.
        menuSystem.GoToMenu(typeof(Menu_MainHubScreen), currentSeries);
    }
    #endregion

    #region Flows to CORE GAMEPLAY

    public void GoToRandomMatches()
    {
        // First flag that we haven't started our first random match
        RandomiseSingleplayerMatches.didStartRandomMatch = false;
        // Then Randomly select a match from the Match sheet of EasyExcel on the Data Sheet
        // We get it through SCDataTypes.Match[] Data, defined in DataSheet.cs
        // Based on how ID's work, we figure the match ID's should have "Random" in them
        SCMatchData m = SCData.match.ToArray().Where(r => r.id.Contains("Random")).ToArray()[UnityEngine.Random.Range(0, SCData.match.ToArray().Where(r => r.id.Contains("Random")).ToArray().Length)];
        // Kept so OnMatchPlayStarted can recognise this match by reference.
        randomMatch = m;
        PlayMatch(m);
    }

    public void OpenMultiplayer()
    {
        // Matches a child's GameObject name or class name; with neither, an error is logged and
        // nothing opens.
        menuSystem.GoToMenu("multiplayer");
    }

    public void GoToSquadSelect(SCMatchData matchData)
    {
        menuSystem.GoToMenu(typeof(Menu_SquadSelect), matchData);
    }
    public void GoToSquadSelectNew(SCMatchData matchData)
    {
        // Menu_MySquadXI takes the flag first and then the match; GoToMySquad passes only false.
        menuSystem.GoToMenu(typeof(Menu_MySquadXI), true, matchData);
    }

    public void GoToMySquad()
    {
        //Try out Prefab for pitch squad layout, looks neet:
        menuSystem.GoToMenu(typeof(Menu_MySquadXI), false);
    }
    public void GoToMyTeam()
    {
        menuSystem.GoToMenu(typeof(Menu_MyTeam), SCMainData.file.mySquad);
    }

    public void GoToCustomiseTeam(SCSquad squad)
    {
        menuSystem.GoToMenu(typeof(Menu_CustomiseTeam), squad);
    }

    public void GoToSeriesDetails(SCSeriesProgress scp)
    {
        menuSystem.GoToMenu(typeof(Menu_SeriesChallenges), scp);
    }

    internal void GoToSeriesMap(params object[] parameters)
    {
        // With no arguments Menu_SeriesChallenges gets an empty parameter list, which the random
        // match flow relies on to return to the map.
        menuSystem.GoToMenu(typeof(Menu_SeriesChallenges), parameters);
    }

    internal void GoToChallenges()
    {
        menuSystem.GoToMenu(typeof(Menu_SeriesChallenges));
    }

    internal void GoToSpecialEvents()
    {
        menuSystem.GoToMenu(typeof(Menu_PopupComingSoon));
    }

    internal void GoToChallenges(SCSeriesProgress scp)
    {
        menuSystem.GoToMenu(typeof(Menu_SeriesChallenges), scp);
    }

    public void GoToResults()
    {
        menuSystem.GoToMenu(typeof(Menu_Results));
    }

    
    internal void GoToEnergyExchange(int energyRequired)
    {
        menuSystem.GoToMenu(typeof(Menu_EnergyExchange), energyRequired);
    }


    public void GoToRewards(List<SCReward> rewards, SCMatch match = null)
    {
        // With two arguments the reward array stays one element. Passed alone, an SCReward[] would
        // convert to object[] and become the whole parameter list.
        menuSystem.GoToMenu(typeof(Menu_Rewards), rewards.ToArray(), match);
    }

    internal void GoToPostMatchSquad(SCMatch match)
    {
        menuSystem.GoToMenu(typeof(Menu_PostMatchSquad), match);
    }

    internal void GoToGoldBuy(Menu_GoldBuy.Tab overrideTab = Menu_GoldBuy.Tab.Gold)
    {
        // The store opens only when signed in. Otherwise an OK-only question shows, with no
        // callbacks.
        if (MPCenter.isLoggedIn)
        {
            menuSystem.GoToMenu(typeof(Menu_GoldBuy), overrideTab);
        }
        else
        {
            Question("Can't connect to Store", "Are you offline or not signed in?\nTry restarting the game", null, null, true);
        }
    }

    internal void GoToReceiveGold(SCReward reward)
    {
        SCMenuAudio.Instance.GainCurrency();
        menuSystem.GoToMenu(typeof(Menu_PopupReceiveGold), reward);
    }


    public void GoToMatch()
    {
        if (!SCUtil.isAutomatch)
        {
            SCUtil.LoadLevelMatch();
        }
        else
        {
            SCUtil.LoadLevelAutoplay();
        }
    }

    internal void GoToLevelingUp(int xpEarnedInMatch, int currentXP, int currentLevel)
    {
        menuSystem.GoToMenu(typeof(Menu_LevelingUp), xpEarnedInMatch, currentXP, currentLevel);
    }

    public void GoToSignInFailed(string error)
    {
        menuSystem.GoToMenu(typeof(Menu_SignInFail), error);
    }

    public void GoToQuickmatches()
    {
        menuSystem.GoToMenu(typeof(Menu_Quickmatches));
    }


    internal void GoToTournanents()
    {
        menuSystem.GoToMenu(typeof(Menu_TournamentSelect));
    }
    
    public void GoToTournamentTeamSelect(SCDataTypes.SCTournamentData tournament)
    {
        menuSystem.GoToMenu(typeof(Menu_TournamentTeamSelect), tournament);
    }

    //first try to reach tournament-session which matches this tournament-data 
    internal void GoToTournament(SCDataTypes.SCTournamentData tournament)
    {
        TournamentProgressData tp = TournamentLogic.GetTourament(tournament);
        if(tp != null)
        {
            GoToTournament(tp);
        }
        else
        {
            GoToTournamentTeamSelect(tournament);
        }
    }

    internal void GoToTournament(TournamentProgressData progress)
    {
        menuSystem.GoToMenu(typeof(Menu_Tournament), progress);
    }

    internal void GoToTrophies()
    {
        menuSystem.GoToMenu(typeof(Menu_Trophies));
    }

    public void GoToTeamCollection()
    {
        menuSystem.GoToMenu(typeof(Menu_TeamCollection));
    }

    internal void Loading(string heading, string text)
    {
        // The popup is closed by type in LoadingEnd, which works only while it is among the open
        // popups.
        menuSystem.GoToMenu(typeof(Menu_PopupLoading), heading, text);
    }

    internal void LoadingEnd()
    {
        menuSystem.CloseMenu(typeof(Menu_PopupLoading));
    }

    #endregion

    #region Setup

    public void PopupChooseTeamName(Action onComplete = null)
    {
        menuSystem.GoToMenu(typeof(Menu_PopupChooseTeamName), onComplete);
    }


    public void PopupChooseCity(Action onComplete = null)
    {
        menuSystem.GoToMenu(typeof(Menu_PopupChooseCity), onComplete);
    }



    /// <summary>
    /// DEPRECATED, USE PlayMatch() instead, which redirect to a second step Popup
    /// </summary>
    /// <param name="m"></param>
    /// <param name="matchData"></param>
    /// <param name="onComplete"></param>
    void PopupMatchDetails(SCMatch m, SCMatchData matchData, int pendingEnergyCost, Action onComplete)
    {
        menuSystem.GoToMenu(typeof(Menu_PopupMatchDetails), m, matchData, pendingEnergyCost, onComplete);
    }

    void PopupMatchDetailsTeamCollection(SCMatchData matchData, int pendingEnergyCost, SCSeriesProgress s, System.Action<SCTeamShard> onComplete)
    {
        menuSystem.GoToMenu(typeof(Menu_PopupMatchDetails_TeamCollection), matchData, pendingEnergyCost, s, onComplete);
    }
    #endregion

    #region 3D

    internal void GoToArtStyleChecker()
    {
        SCUtil.LoadLevelArtStyle();
    }
    #endregion

    #region Shoes
    internal void GoToShoes()
    {
        SCUtil.LoadLevelShoes();
    }
    #endregion

    #region Popups
    public void Question(string heading, string text, Action onAccept, Action onDecline, bool onlyShowOK = false)
    {
        // Menu_PopupQuestion reads its parameters in this order: heading, text, onAccept,
        // onDecline, onlyShowOK.
        menuSystem.GoToMenu(typeof(Menu_PopupQuestion), heading, text, onAccept, onDecline, onlyShowOK);
    }

    public void QuestionPurchase(Action onAccept)
    {
        Question("Purchase", "Are you sure you want to purchase this item?", onAccept, null);
    }
    #endregion


    #region Squad SEECT FLOW

    public void FinishSquadSelect(List<int> selectedCricketers)
    {
        //My squad is already ordered, should be fine to use that one
        SetupAndBeginMatchWithPlayers(selectedCricketers);

        // The match is set up before the scene loads.
        GoToMatch();
    }

    public static void SetupAndBeginMatchWithPlayers(List<int> selectedCricketers, bool overrideTeamWithMySquad = true)
    {
        //Make sure we have a valid match first
        if (SCMatchTracker.currentStaticMatch != null)
        {
            UnityEngine.Debug.Log("SCMatchTracker.currentStaticMatch != null");

            //make sure to only setup if we ARENT in the match
            if (SCMatchTracker.currentStaticMatch.hasStartedPlaying == false)
            {
                UnityEngine.Debug.Log("SCMatchTracker.currentStaticMatch.participants "+ SCMatchTracker.currentStaticMatch.participants.Count);
                
                for (int i = 0; i < SCMatchTracker.currentStaticMatch.participants.Count; i++)
                {
                    UnityEngine.Debug.Log("Participant: "+ SCMatchTracker.currentStaticMatch.participants[i].id);
                }

                if (SCMatchTracker.currentStaticMatch.GetPlayerParticipant() != null)
                {
                    UnityEngine.Debug.Log("Foudn my user, now add his players");

                    // Assumes the participant with MPCenter.PlayerID is the one
                    // GetPlayerParticipant found; otherwise myPlayer is null.
                    var myPlayer = SCMatchTracker.currentStaticMatch.participants.Find(r => r.id == MPCenter.PlayerID);

                    //overrides my team with my currently selected team
                    if (overrideTeamWithMySquad)
                    {
                        // Takes the look from my squad's team and the roster from the selection.
                        myPlayer.team = new SCTeam(SCMainData.file.mySquad.myTeam.name1, SCMainData.file.mySquad.myTeam.name2, SCMainData.file.mySquad.myTeam.colors, SCMainData.file.mySquad.myTeam.pattern, SCMainData.file.mySquad.myTeam.logo, selectedCricketers);
                    }
                    else //otherwise, keep the team colors created by match +
                    {
                        //otherwise just override the player roster
                        myPlayer.team.players = selectedCricketers.ToArray();
                    }
                    

                    //Remove some contract for every match played
                    for (int i = 0; i < myPlayer.team.players.Length; i++)
                    {
                        // Roster entries are cricketer ids. Ids not in my squad's cricketersList
                        // are skipped without a contract change.
                        int playerIndex = myPlayer.team.players[i];
                        CricketerModified c = SCMainData.file.mySquad.cricketersList.Find(r => r.id == playerIndex);

                        if(c != null)
                        {
                            c.ReduceContract();
                        }
                    }

                    // Runs after the roster is final, so the innings use the chosen players.
                    SCMatchTracker.currentStaticMatch.SetupInningTeams();

                    SCMatchTracker.currentStaticMatch.hasStartedPlaying = true;
                }
                else
                {
                    //Left this as an else for testing. Probably fine to remove when game goes live
                    UnityEngine.Debug.LogError("COULDNT FIND MY USER OMFG WHAT");
                }
            }
        }
    }

    #endregion

    #region Packs

    public bool AddPackToSlots(SCPack pack)
    {
        bool hasRoomForPack = SCMainData.file.progressData.packSlots.AddPackToSlots(pack);

        //Should now try to open Pack automatically
        if (hasRoomForPack)
        {
            // The event fires only when the pack found a slot.
            SCUserData.OnNewPackAwarded.Invoke(pack);
        }

        return hasRoomForPack;
    }

    ///gifts and shows receiving a pack
    public void AwardPack(SCPack pack, Action onComplete, bool showSquadButton = true)
    {
        UnityEngine.Debug.Log("Open pack: "+pack.id);
        Action packOpenComplete = null;

        // While the tutorial is at or before GetFirstPack, the step is marked done and the
        // caller's onComplete is dropped for TutorialPackOpenToMain.
        if (SCMainData.file.progressData.tutorialProgress <= SCProgressData.TutorialProgress.GetFirstPack)
        {
            SCMainData.file.progressData.FinishedTutorialStep(SCProgressData.TutorialProgress.GetFirstPack);

            packOpenComplete = TutorialPackOpenToMain;
        }
        else
        {
            packOpenComplete = onComplete;
        }

        menuSystem.GoToMenu(typeof(Menu_PackOpening), pack, packOpenComplete, showSquadButton);
    }

    public void TutorialPackOpenToMain()
    {
        //In this case (probably all cases?) we'll have the match data ready, ready to replay
        SCMainData.SaveFile();
        GoToSeriesMap();
    }

    #endregion

    public void PlayTeamCollectionMatch(SCMatchData m, SCSeriesProgress s, System.Action onCancel)
    {
        // The slot check happens once, before the details popup.
        bool hasSlotFree = SCMainData.file.progressData.packSlots.HasSlotAvailable();


        System.Action onMatchDetailsLoaded = () =>
        {
            // pendingEnergyCost here is the field as it stands when the popup opens, left by the
            // last OnMatchPlayStarted.
            PopupMatchDetailsTeamCollection(m, pendingEnergyCost, s, (teamShard)=> { 
                           

                SCDataTypes.Team t = SCData.team[teamShard.teamID];
                t.level = teamShard.upgradeLevel;
                SCMatch match = DownloadMatchData.GetMatchFromSheet(m, t);

                OnMatchPlayStarted(match, m, pendingEnergyCost);
            });
        };

        // With full slots the player is asked first; accepting continues and declining calls
        // onCancel.
        if (!hasSlotFree)
        {
            Question("Pack Slots are full", "You won't earn any packs from this match", onMatchDetailsLoaded, onCancel);
        }
        else
        {
            onMatchDetailsLoaded();
        }
        
    }

    public void PlayMatch(SCMatchData m, bool skipMatchDetails = false)
    {
        UnityEngine.Debug.Log("Match has overridePlayerTeam: " + m.overrideMyTeamID);

        // A null team keeps the team the sheet gives the match.
        SCMatch match = DownloadMatchData.GetMatchFromSheet(m, null);

        PlayMatch(match, m, 0, skipMatchDetails);
    }

    internal void PlayMatch(SCMatch m, SCMatchData matchData, int pendingEnergyCost = 0, bool skipMatchDetails = false)
    {
        Action playMatch = () =>
        {
            OnMatchPlayStarted(m, matchData, pendingEnergyCost);
        };

        Action onMatchDetailsLoaded = () =>
        {
            PopupMatchDetails(m, matchData, pendingEnergyCost, playMatch);
        };

        // Skipping goes straight to the loading popup with no details step.
        if (skipMatchDetails)
        {
            playMatch();
        }
        else
        {
            onMatchDetailsLoaded();
        }
    }

    SCMatchData randomMatch;
    private void OnMatchPlayStarted(SCMatch m, SCMatchData matchData, int pendingEnergyCost = 0)
    {
        this.pendingEnergyCost = pendingEnergyCost;

        //After this, every other random match will be a random match in random matchups
        if (matchData == randomMatch)
            RandomiseSingleplayerMatches.didStartRandomMatch = true;

        //Start music (only works when first loding the MenuSystem)
        SCMenuAudio.Instance.StartMatch();

        //Go to loading screen where async loading of match is done
        menuSystem.GoToMenu(typeof(Menu_PopupLoadingMatch), "Loading", "Loading", m, matchData);
    }
}
