/*
 * Drives the main hub menu. Each time the screen gains focus, OpenHub rewires the hub buttons to
 * their destinations through MenuSystemController, refreshes currencies, the squad view and the
 * version label, and sets attention markers and level locks from the saved progress data. It also
 * asks the backend for the server time, and UpdateTime turns that tick count into the quickmatch
 * session number and a countdown to the next day boundary. Update polls a few keyboard shortcuts
 * every frame.
 */
using System;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Menu_MainHubScreen : MenuGroup
{
	public Button btnMySquad;

	public Button btnStorePacks;

	public Button btnChallenges;

	public Button btnCustomise;

	public Button btnQuickmatch;

	public Button btnQuitToMain;

	public Button btnTournaments;

	public Button btnSpecialEvents;

	public Button btnTrophies;

	public Button btnTeamCollection;

	public Button btnClaimReward;

	public Button btnStore;

	public Button btnFeedback;

	public Button btnLockedStore;

	public Button btnLockedTeams;

	public UITrophiesHub trophies;

	public UITimerLabel timerQuickmatches;

	public GameObject quickmatchesNewIcon;

	public TextMeshProUGUI txtVersion;

	public UIBagControl bags;

	public UIChallengeSeriesButton currentSeriesButton;

	public GameObject attentionTeams;

	public GameObject attentionStore;

	public GameObject attentionSeries;

	public SCUITeam team;

	/// <summary>
	/// Set only from the first Open parameter, and left unchanged when Open receives none.
	/// </summary>
	private SCSeriesProgress currentSeries;

	public override void Open(params object[] parameters)
	{
		base.Open(parameters);
		// Only the first parameter is read, and it must be an SCSeriesProgress or the cast throws.
		if (parameters.Length != 0)
		{
			currentSeries = (SCSeriesProgress)parameters[0];
		}
	}

	/// <summary>
	/// Runs on every Focus, so each button has its listeners cleared first; without
	/// RemoveAllListeners each refocus would add another handler and one click would navigate
	/// several times.
	/// </summary>
	private void OpenHub()
	{
		MenuSystemController.Instance.topBar.Show();
		SCMainData.file.userData.RefreshCurrencies();
		btnMySquad.onClick.RemoveAllListeners();
		btnMySquad.onClick.AddListener(delegate()
		{
			MenuSystemController.Instance.GoToMySquad();
		});
		btnChallenges.onClick.RemoveAllListeners();
		btnChallenges.onClick.AddListener(delegate()
		{
			SCMenuAudio.Instance.Play(SCMenuAudio.Instance.btnGood);
			MenuSystemController.Instance.GoToChallenges();
		});
		btnCustomise.onClick.RemoveAllListeners();
		btnCustomise.onClick.AddListener(delegate()
		{
			MenuSystemController.Instance.GoToCustomiseTeam(SCMainData.file.mySquad);
		});
		btnQuickmatch.onClick.RemoveAllListeners();
		btnQuickmatch.onClick.AddListener(delegate()
		{
			MenuSystemController.Instance.GoToQuickmatches();
		});
		btnQuitToMain.onClick.RemoveAllListeners();
		btnQuitToMain.onClick.AddListener(delegate()
		{
			SCUtil.LoadLevelModeSelect();
		});
		btnTournaments.onClick.RemoveAllListeners();
		btnTournaments.onClick.AddListener(delegate()
		{
			MenuSystemController.Instance.GoToTournanents();
		});
		btnSpecialEvents.onClick.RemoveAllListeners();
		btnSpecialEvents.onClick.AddListener(delegate()
		{
			MenuSystemController.Instance.GoToSpecialEvents();
		});
		btnStore.onClick.RemoveAllListeners();
		btnStore.onClick.AddListener(delegate()
		{
			SCMenuAudio.Instance.Play(SCMenuAudio.Instance.btnGood);
			MenuSystemController.Instance.GoToGoldBuy(Menu_GoldBuy.Tab.Packs);
		});
		btnFeedback.onClick.RemoveAllListeners();
		btnFeedback.onClick.AddListener(delegate()
		{
			// The mail subject carries the version, operating system, device model and player ID
			// separated by '|', so each message names the sender's build and device.
			Application.OpenURL(string.Concat(new string[]
			{
				"mailto:feedback@game.example?subject=Allstars Feedback (v",
				SCVersion.version,
				"|",
				SystemInfo.operatingSystem,
				"|",
				SystemInfo.deviceModel,
				"|",
				MPCenter.PlayerID,
				")&body=Hi! My feedback is: "
			}));
		});
		// The trophies and team collection buttons are optional in the scene, so they are wired
		// only when assigned.
		if (btnTrophies != null)
		{
			btnTrophies.onClick.RemoveAllListeners();
			btnTrophies.onClick.AddListener(delegate()
			{
				MenuSystemController.Instance.GoToTrophies();
			});
		}
		if (btnTeamCollection != null)
		{
			btnTeamCollection.onClick.RemoveAllListeners();
			btnTeamCollection.onClick.AddListener(delegate()
			{
				SCMenuAudio.Instance.Play(SCMenuAudio.Instance.btnGood);
				MenuSystemController.Instance.GoToTeamCollection();
			});
		}
		team.Set(SCMainData.file.mySquad);
		// Joins the version and Android code with '/', e.g. version 1.2 with code 45 shows
		// "1.2/45".
		txtVersion.text = SCVersion.version + "/" + SCVersion.androidCode;
		// The reply arrives in UpdateTime, which sets the quickmatch session and timer.
		SCBackend.GetServerTime(UpdateTime);
		// Trophy progress is shown and filled only in debug mode.
		trophies.gameObject.SetActive(SCUtil.isDebugMode);
		if (SCUtil.isDebugMode)
		{
			trophies.SetProgress(SCMainData.file.progressData.trophiesProgress);
		}
		// The series marker lights when a series is waiting to unlock or its prize is waiting to
		// be claimed.
		attentionSeries.SetActive(SCMainData.file.progressData.IsSeriesWaitingForUnlock() || SCMainData.file.progressData.WaitingToClaimSeriesPrize());
		attentionTeams.SetActive(SCMainData.file.progressData.teamShardProgress.CanTeamBeUpgraded());
		// Unity's bool conversion skips unassigned overlays; the store lock stays visible while
		// Has(Level, 5) is false, and the teams lock likewise with 3.
		if (btnLockedStore)
		{
			btnLockedStore.gameObject.SetActive(!SCMainData.file.userData.Has(SCUserData.CurrencyType.Level, 5));
		}
		if (btnLockedTeams)
		{
			btnLockedTeams.gameObject.SetActive(!SCMainData.file.userData.Has(SCUserData.CurrencyType.Level, 3));
		}
		SetBackButtonFunction(null);
		// With no current or latest series, Set and SetClick are not called, so the button keeps
		// whatever it showed before.
		if (currentSeriesButton && currentSeriesButton != null)
		{
			SCSeriesProgress currentOrLatestSeries = SCMainData.file.progressData.GetCurrentOrLatestSeries();
			if (currentOrLatestSeries != null)
			{
				currentSeriesButton.Set(currentOrLatestSeries);
				currentSeriesButton.SetClick(delegate()
				{
					MenuSystemController.Instance.GoToChallenges(currentOrLatestSeries);
				});

			}
		}
	}

	public override void Focus()
	{
		base.Focus();
		OpenHub();
	}

	/// <summary>
	/// time is a tick count, as the DateTime constructor below takes ticks, so dividing by
	/// TicksPerDay gives whole days and the remainder gives time into the current day. Example:
	/// 2.25 days of ticks gives sessionNumber 2, timeRemaining 0.75 day, and timeExpire at exactly
	/// 3 days.
	/// </summary>
	private void UpdateTime(long time)
	{
		long ticksPerDay = TimeSpan.TicksPerDay;
		long sessionNumber = time / ticksPerDay;
		SCQuickmatch.sessionNumber = sessionNumber;
		long timeRemaining = ticksPerDay - time % ticksPerDay;
		DateTime timeExpire = new DateTime(time).AddTicks(timeRemaining);
		if (quickmatchesNewIcon != null)
		{
			quickmatchesNewIcon.SetActive(SCMainData.file.progressData.HasntStartedQuickmatches());
		}
		// When the countdown ends, the new-quickmatches marker is switched on whatever the earlier
		// progress check said.
		timerQuickmatches.SetTimeExpire(timeExpire, delegate
		{
			if (quickmatchesNewIcon != null)
			{
				quickmatchesNewIcon.SetActive(true);
			}
		});
	}

	/// <summary>
	/// In debug mode, R opens the rewards screen and L opens a level-up screen with fixed values; C
	/// opens customisation in every mode. The early returns let at most one shortcut fire per
	/// frame.
	/// </summary>
	protected override void Update()
	{
		base.Update();
		if (SCUtil.isDebugMode && Input.GetKeyDown(KeyCode.R))
		{
			// Indexes [0], so currentSeriesProgress needs at least one entry.
			MenuSystemController.Instance.GoToRewards(SCMainData.file.progressData.currentSeriesProgress[0].GetSeries().Rewards.ToList<SCReward>(), null);
			return;
		}
		if (SCUtil.isDebugMode && Input.GetKeyUp(KeyCode.L))
		{
			MenuSystemController.Instance.GoToLevelingUp(1200, 1312, 2);
			return;
		}
		if (Input.GetKeyDown(KeyCode.C))
		{
			MenuSystemController.Instance.GoToCustomiseTeam(SCMainData.file.mySquad);
		}
	}
}
