/*
 * Builds the series map. Open reloads every series from the sheet data. RefreshMap then places one
 * node for each series the progress data allows, reusing, creating or destroying clones of the
 * prototype node. After that the map is centred on the first node and scaled up. Clicking a node
 * opens the shared details panel with that series' progress, and the panel's background close
 * button is wired only after the opening animation finishes.
 */
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISeriesMap : MonoBehaviour {
	public UISeriesNode prototypeNode;
	public UISeriesDetails seriesDetails;
	public Transform positionOptionsParent;
	public Transform mapArea;

	/// <summary>
	/// Indices of position-option children already holding a node in the current refresh;
	/// RefreshMap clears it at its start.
	/// </summary>
	private List<int> nodePositionsTaken = new List<int>();
	private List<SCSeries> series = new List<SCSeries>();
	/// <summary>
	/// Node clones kept between refreshes so they can be reused; entry i shows the i-th series that
	/// passed the map filter.
	/// </summary>
	private List<UISeriesNode> nodes = new List<UISeriesNode>();
	public float mapScale = .8f;
	public float mapScaleDuration = 1.8f;
	private bool isLoaded;

	public float multiplier = -1;
	public Vector3 offset = Vector3.zero;


	public void Open() {
		CloseDetails();
		isLoaded = false;
        
        if(!isLoaded) {
            series.Clear();
            LoadSeriesFromSheets();
        }

		RefreshMap();
		SnapToNextNodeView();
		SnapToNextNodeView();
		// The map starts at a tenth of its size and grows to mapScale over 0.8 seconds; isLoaded
		// becomes true and the close button is wired only when that tween completes.
		mapArea.localScale = Vector3.one * .1f;
		mapArea.DOScale(mapScale,.8f).SetEase(Ease.OutCirc).OnComplete(() => {
			SetDetailsCloseButton();
			isLoaded = true;
		});
	}

	/// <summary>
	/// Centres the map on the first node by moving the map area opposite to that node's local
	/// position; it reads nodes[0], so at least one series must be shown.
	/// </summary>
	private void SnapToNextNodeView() {
		mapArea.GetComponent<RectTransform>().localPosition = -nodes[0].transform.localPosition;
	}

	void Update() {
		if(SCUtil.isDebugMode && Input.GetKeyDown(KeyCode.Space)) {
			SnapToNextNodeView();
		}
	}

	private void CloseDetails() {
		seriesDetails.gameObject.SetActive(false);
	}

	private void SetDetailsCloseButton() {
		seriesDetails.backgroundExitButton.onClick.RemoveAllListeners();
		seriesDetails.backgroundExitButton.onClick.AddListener(() => {
			CloseDetails();
		});
	}

	internal void OpenSeriesDetails(SCSeriesProgress progress) {
		if(progress != null) { 
			seriesDetails.Set(progress);
			seriesDetails.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Opens details for the first series with this id; nothing happens if no series matches or it
	/// has no saved progress.
	/// </summary>
	internal void OpenSeriesDetails(string seriesID) {
		foreach(var temp in series) {
			if(temp.id == seriesID) {
				SCSeriesProgress progress = SCMainData.file.progressData.GetSeriesProgress(temp);
				if(progress != null) {
					OpenSeriesDetails(progress);
				}
				break;
			}
		}
	}

	private void RefreshMap() {
		prototypeNode.gameObject.SetActive(false);
		nodePositionsTaken.Clear();
		// The prototype is active while cloning so Instantiate yields active nodes; it is hidden
		// again at the end of the refresh.
		prototypeNode.gameObject.SetActive(true);

		int nodesUsed = 0;

		foreach(var temp in series) {
			var userData = SCMainData.file.userData;
			var userLevel = userData.Get(SCUserData.CurrencyType.Level);
			if(SCMainData.file.progressData.CanShowSeriesInMap(temp, series, userLevel)) {
				UISeriesNode uiNode;
				
				if(nodesUsed >= nodes.Count) {
					uiNode = Instantiate(prototypeNode, prototypeNode.transform.position, prototypeNode.transform.rotation);
					nodes.Add(uiNode);
				}
				else {
					uiNode = nodes[nodesUsed];
				}

				uiNode.SetSeries(temp, SCMainData.file.progressData.GetSeriesProgress(temp), nodesUsed);

				uiNode.transform.SetParent(prototypeNode.transform.parent);
				uiNode.transform.localScale = Vector3.one;

				// Tries the series' own mapIndex first; if another node holds it, picks random
				// children up to 50 times, and after that keeps the last pick even if it is taken.
				var randomPositionIndex = temp.mapIndex;
				var attempts = 50;
				while(nodePositionsTaken.Contains(randomPositionIndex) && attempts-- > 0) {
					randomPositionIndex = UnityEngine.Random.Range(0,positionOptionsParent.childCount);
				}

				uiNode.transform.position = positionOptionsParent.GetChild(randomPositionIndex).transform.position;
				nodePositionsTaken.Add(randomPositionIndex);

				// A series with no saved progress that is not completed gets a fresh unsaved
				// progress object so its details can still open; a completed series without
				// progress gets a disabled button.
				var progress = SCMainData.file.progressData.GetSeriesProgress(temp);
				if(progress == null && !SCMainData.file.progressData.HasCompletedSeries(temp)) {
					progress = new SCSeriesProgress(temp);
				}

				uiNode.button.onClick.RemoveAllListeners();
				if(progress != null) {
					uiNode.button.onClick.AddListener(() => {
						OpenSeriesDetails(progress);
					});
				}
				else {
					uiNode.button.interactable = false;
				}

				nodesUsed++;
			}
		}

		if(nodesUsed < nodes.Count) {
			// Destroys leftover nodes from the end backward so RemoveAt never shifts an index
			// still to be visited.
			for(int i = nodes.Count - 1; i >= nodesUsed; i--) {
				Destroy(nodes[i].gameObject);
				nodes.RemoveAt(i);
			}
		}
		prototypeNode.gameObject.SetActive(false);
	}

	private void LoadSeriesFromResources() {
		// Parses each text asset under the series path and keeps only those that parse to a
		// non-null series.
		TextAsset[] files = Resources.LoadAll<TextAsset>(SCData.storage.series.path);
		foreach(TextAsset ta in files) {
			SCSeries series = DownloadMatchData.ReadSeriesFromJSON(ta.text);
			if(series != null) {
				this.series.Add(series);
			}
		}
	}

	private void LoadSeriesFromSheets() {
		foreach(SCDataTypes.Series seriesRaw in SCData.series) {
			var currentSeries = DownloadMatchData.GetSeriesFromSheet(seriesRaw);

			series.Add(currentSeries );
		}
	}
}
