/*
 * Detail panel for an upgradable team. Show fills the card, the overall before and after the next
 * upgrade, the rarity, cost and collection; it also wires the buttons and shows the team in the 3D
 * menu. An upgrade charges credits, saves, notifies the caller through the refresh callback, and
 * after the celebration clip calls Show again to redraw at the new level. CloseMe raises OnClose,
 * fades out and hides the 3D view.
 */
using DG.Tweening;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UITeamShardDetails: MonoBehaviour
{
    public CanvasGroup canvas;

    public UIPlayerCard card;

    public TextMeshProUGUI txtUpgradePoints;
    public TextMeshProUGUI txtUpgradeCost;
    public Image raritySprite;
    public TextMeshProUGUI txtRarityName;
    public TextMeshProUGUI txtCollectionName;
    public RawImage CollectionLogo;
    public Button btnUpgrade;
    public Button btnClose;
    public Button btnClose2;
    public Animation animCelebrateUpgrade;
    public TextMeshProUGUI txtUpgradeOvrStart;
    public TextMeshProUGUI txtUpgradeOvrEnd;
    public RawImage renderTexture;

    public event Action OnClose;

    private Action onRefresh;
    private SCTeamShard scTeamShard;

    public void Show(SCTeamShard scTeamShard, Action onRefresh)
    {
        this.onRefresh = onRefresh;
        this.scTeamShard = scTeamShard;
        animCelebrateUpgrade.gameObject.SetActive(false);
        gameObject.SetActive(true);
        canvas.DOFade(1, 0.5f);

        card.SetTeamShard(scTeamShard);
        card.HideCover();

        SCTeam team = scTeamShard.GetUpgradedTeam();
        txtUpgradePoints.text = team.GetOvr(scTeamShard.upgradeLevel) + " > " + team.GetOvr(scTeamShard.upgradeLevel + 1);

        // Listeners are replaced on every Show, so the repeated Show after an upgrade doesn't
        // stack handlers.
        btnClose.onClick.RemoveAllListeners();
        btnClose.onClick.AddListener(() =>
        {
            CloseMe();
        });
        btnClose2.onClick.RemoveAllListeners();
        btnClose2.onClick.AddListener(() =>
        {
            CloseMe();
        });
        btnUpgrade.onClick.RemoveAllListeners();
        btnUpgrade.onClick.AddListener(() =>
        {
            UpgradeClicked();
        });

        if (txtRarityName)
        {
            // Rarity is 1-based: rarity 1 reads teamGacha[0].
            txtRarityName.text = SCData.teamGacha[team.rarity - 1].rarityName;
        }

        if (raritySprite)
        {
            // The card background is looked up by the lowercased rarity name under the Team folder
            // of the cards storage path.
            raritySprite.sprite = Resources.Load<Sprite>(SCData.storage.cards.path + "/Team/card-bg-" + SCData.teamGacha[team.rarity - 1].rarityName.ToLower());
        }
        if (txtUpgradeCost)
        {
            txtUpgradeCost.text = scTeamShard.GetUpgradeCost().ToString("N0");
        }

        if (txtCollectionName)
        {
            txtCollectionName.text = SCData.teamCollections[team.collection].name;
        }

        if (CollectionLogo)
        {
            CollectionLogo.texture = Resources.Load<Texture>(SCData.storage.seriesLogos.path + "/" + SCData.teamCollections[team.collection].logo);
        }

        // This reads the first two players, so the team needs at least two.
        MenuSystemController.Instance.threeDeeMenuObjects.teamCollectionsDetails.Show(MasterCricketerList.GetCricketer(team.players[0]), MasterCricketerList.GetCricketer(team.players[1]), team);
    }

    public void CloseMe()
    {
        // Kills tweens with this id, which cancels the pending re-Show from an upgrade if the
        // panel closes during the celebration.
        DOTween.Kill(this);
        if (OnClose != null)
        {
            OnClose.Invoke();
        }
        // The 3D view is hidden and the object deactivated only after the half-second fade ends.
        canvas.DOFade(0, 0.5f).OnComplete(() =>
        {
            MenuSystemController.Instance.threeDeeMenuObjects.teamCollectionsDetails.HideAll();
            gameObject.SetActive(false);
        });
    }

    private bool CanUpgrade()
    {
        return scTeamShard.CanUpgrade();
    }

    private void UpgradeClicked()
    {
        if (CanUpgrade())
        {
            SCMenuAudio.Instance.Play(SCMenuAudio.Instance.teamsPressUpgrade);
            // Deactivated here and reactivated after a 0.015 s delay, so the celebration restarts
            // even if it was already showing.
            animCelebrateUpgrade.gameObject.SetActive(false);
            // Both overall labels are filled before UpgradeNow runs.
            txtUpgradeOvrStart.text = "" + scTeamShard.GetUpgradedOvr();
            txtUpgradeOvrEnd.text = "" + scTeamShard.GetUpgradedTeam().GetOvr(scTeamShard.upgradeLevel + 1);
            DOVirtual.DelayedCall(0.015f, () =>
            {
                animCelebrateUpgrade.gameObject.SetActive(true);
                animCelebrateUpgrade.Play();
                SCMenuAudio.Instance.Play(SCMenuAudio.Instance.teamsUpgradeSuccessful);
            });

            // Captured before UpgradeNow so the credits charged match the cost that was displayed.
            int cost = scTeamShard.GetUpgradeCost();
            scTeamShard.UpgradeNow();
            SCMainData.file.userData.Subtract(SCUserData.CurrencyType.CR, cost);
            SCMainData.SaveFile();
            if (onRefresh != null)
            {
                onRefresh.Invoke();
            }

            // Redraws the panel once the celebration clip has finished.
            DOVirtual.DelayedCall(animCelebrateUpgrade.clip.length + 0.015f, () =>
            {
                Show(scTeamShard, onRefresh);
            }).SetId(this);
        }
        else
        {
            SCMenuAudio.Instance.Play(SCMenuAudio.Instance.btnBad);
            if (txtUpgradeCost)
            {
                // Flashes the cost red, then tweens it back to its prior colour over 0.3 s.
                Color prev = txtUpgradeCost.color;
                txtUpgradeCost.color = Color.red;
                txtUpgradeCost.DOColor(prev, 0.3f);
            }
        }
    }
}
