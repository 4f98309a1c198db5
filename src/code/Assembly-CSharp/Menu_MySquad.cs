/*
 * Shows the player's squad and bench as two card lists, remembers the squad card picked, and
 * routes that pick to contract, leveling, removal or a 3D preview. OnEnable and OnDisable pair the
 * list and button subscriptions, while Focus rebuilds both lists from SCMainData.file.mySquad
 * through RefreshLists. Picking a benched card offers promotion when the squad has room, and
 * removal asks for confirmation before deleting and refocusing.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Menu_MySquad : MenuGroup
{
	public Button btnPlayerContract;

	public Button btnPlayerLeveling;

	public TextMeshProUGUI txtSquadSize;

	public Button btnRemoveCricketer;

	public UISquadCricketerDetails cricketerDetails;

	public DebugUIPlayerList squadPlayerList;

	public Animation animationSlideIn;

	[Header("Bench")]
	public DebugUIPlayerList benchPlayerList;

	public Button btnBenchShow;

	public Button btnBenchHide;

	public Image benchUI;

	public Button btnStore;

	/// <summary>
	/// Set by clicking a squad card and cleared by every RefreshLists, so the contract, leveling
	/// and remove buttons act only on a card picked since the last refresh.
	/// </summary>
	private Cricketer selectedCricketer;

	private void OnEnable()
	{
		squadPlayerList.OnPlayerClicked += this.SelectedPlayer;
		benchPlayerList.OnPlayerClicked += this.SelectedBenchedPlayer;
		btnPlayerContract.onClick.AddListener(ViewSelectedPlayerContract);
		btnPlayerLeveling.onClick.AddListener(ViewSelectedPlayerLeveling);
		// These buttons drop all listeners before adding, so repeated enables don't stack handlers
		// and OnDisable has no need to remove them.
		btnRemoveCricketer.onClick.RemoveAllListeners();
		btnRemoveCricketer.onClick.AddListener(delegate()
		{
			RemoveCricketer(delegate()
			{
			});
		});
		btnRemoveCricketer.gameObject.SetActive(true);
		btnBenchHide.onClick.RemoveAllListeners();
		btnBenchHide.onClick.AddListener(this.HideBench);
		btnBenchShow.onClick.RemoveAllListeners();
		btnBenchShow.onClick.AddListener(this.ShowBench);
		btnStore.onClick.RemoveAllListeners();
		btnStore.onClick.AddListener(delegate()
		{
			MenuSystemController.Instance.GoToGoldBuy(Menu_GoldBuy.Tab.Packs);
		});
	}

	private void OnDisable()
	{
		squadPlayerList.OnPlayerClicked -= this.SelectedPlayer;
		benchPlayerList.OnPlayerClicked -= this.SelectedBenchedPlayer;
		btnPlayerContract.onClick.RemoveListener(ViewSelectedPlayerContract);
		btnPlayerLeveling.onClick.RemoveListener(ViewSelectedPlayerLeveling);
	}

	public override void Open(params object[] parameters)
	{
		// The bench panel starts hidden each time the screen opens.
		HideBench();
		base.Open(parameters);
	}

	public override void Close()
	{
		// Clears the 3D preview objects shown by SelectedPlayer before leaving the screen.
		MenuSystemController.Instance.threeDeeMenuObjects.HideAll();
		base.Close();
	}

	public override void Focus()
	{
		base.Focus();
		RefreshLists();
		// The bench toggle appears only when the squad has benched cricketers.
		btnBenchShow.gameObject.SetActive(SCMainData.file.mySquad.HasCricketersInBench());
	}

	/// <summary>
	/// List.Find returns null when no id matches, so this is true only if some entry has the id;
	/// with duplicate ids GetPlayer returns the first match.
	/// </summary>
	public bool ContainsPlayer(List<CricketerModified> cm, int id)
	{
		return NotNull(GetPlayer(cm, id));
	}

	public bool NotNull(CricketerModified cm)
	{
		return cm != null;
	}

	public CricketerModified GetPlayer(List<CricketerModified> cm, int id)
	{
		return cm.Find((CricketerModified r) => r.id == id);
	}

	private void SelectedPlayer(UIPlayerCard card)
	{
		CricketerModified cricketerModified = card.CricketerModified;
		selectedCricketer = cricketerModified.GetCricketer();
		this.cricketerDetails.SetCricketer(cricketerModified, null, null, null, null);
		if (animationSlideIn != null)
		{
			animationSlideIn.Play();
		}
		MenuSystemController.Instance.threeDeeMenuObjects.ShowMySquad(selectedCricketer, SCMainData.file.mySquad.myTeam);
	}

	private void ViewSelectedPlayerContract()
	{
		if (selectedCricketer != null)
		{
			MenuSystemController.Instance.menuSystem.GoToMenu(typeof(Menu_PlayerContract), new object[]
			{
				GetCricketer(selectedCricketer)
			});
		}
	}

	private void ViewSelectedPlayerLeveling()
	{
		if (selectedCricketer != null)
		{
			MenuSystemController.Instance.menuSystem.GoToMenu(typeof(Menu_PlayerLeveling), new object[]
			{
				GetCricketer(selectedCricketer)
			});
		}
	}

	private CricketerModified GetCricketer(Cricketer c)
	{
		return SCMainData.file.mySquad.GetCricketerModified(c);
	}

	/// <summary>
	/// Does nothing without a selection. On confirm it removes the cricketer by intID, runs
	/// onComplete, then Focus refreshes the lists and clears the selection; the cancel action is
	/// empty.
	/// </summary>
	private void RemoveCricketer(Action onComplete)
	{
		if (selectedCricketer == null)
		{
			return;
		}
		MenuSystemController.Instance.Question("warning", selectedCricketer.FullName() + " will be removed from your squad permanently.", delegate
		{
			SCMainData.file.mySquad.RemoveCricketer(selectedCricketer.intID);
			onComplete();
			this.Focus();
		}, delegate
		{
		}, false);
	}

	/// <summary>
	/// Rebuilds the id buffers from the squad and bench, then filters each card list by them. The
	/// size label shows count over maximum, e.g. 9 cricketers with a maximum of 11 shows "9/11".
	/// </summary>
	public void RefreshLists()
	{
		Debug.Log("Refresh List");
		squadCricketersList.Clear();
		foreach (CricketerModified cricketerModified in SCMainData.file.mySquad.cricketersList)
		{
			squadCricketersList.Add(cricketerModified.id);
		}
		txtSquadSize.text = string.Format("{0}/{1}", SCMainData.file.mySquad.cricketersList.Count, SCMainData.file.mySquad.maxCricketers);
		selectedCricketer = null;
		// The squad list gets its required slot count, squad-source flag and filter before
		// RefreshPlayerList; the bench list only receives its filter here.
		squadPlayerList.SetRequired(SCMainData.file.mySquad.maxCricketers);
		squadPlayerList.UseCricketersFromSquad = true;
		squadPlayerList.SetFilter(squadCricketersList);
		squadPlayerList.RefreshPlayerList();
		benchCricketersList.Clear();
		foreach (CricketerModified benchCricketer in SCMainData.file.mySquad.cricketersBenchList)
		{
			benchCricketersList.Add(benchCricketer.id);
		}
		benchPlayerList.SetFilter(benchCricketersList);
	}

	private void HideBench()
	{
		benchUI.gameObject.SetActive(false);
	}

	private void ShowBench()
	{
		benchUI.gameObject.SetActive(true);
	}

	private void SelectedBenchedPlayer(UIPlayerCard card)
	{
		Cricketer cricketer = card.Cricketer;
		// A full squad makes the click do nothing; otherwise a confirmed promotion moves the
		// cricketer, rebuilds both lists and closes the bench.
		if (!SCMainData.file.mySquad.IsSquadFull())
		{
			MenuSystemController.Instance.Question("promote player", "Promote player to main squad?", delegate
			{
				SCMainData.file.mySquad.PromoteCricketerFromBench(cricketer);
				RefreshLists();
				HideBench();
			}, null, false);
		}
	}

	/// <summary>
	/// Reused id buffers, cleared and refilled by every RefreshLists.
	/// </summary>
	private List<int> squadCricketersList = new List<int>();

	private List<int> benchCricketersList = new List<int>();
}
