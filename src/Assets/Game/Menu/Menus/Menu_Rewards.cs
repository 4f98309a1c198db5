/*
 * Shows the rewards passed to Open as a row of cards that appear one at a time. It grants currency
 * and marks each reward as given along the way, then returns to the previous menu. A pack reward
 * gets no card. Instead the pack is held in packReward and handed to
 * MenuSystemController.AwardPack after the menu goes back, either when Continue is pressed or when
 * the staggered reveal ends. PackButtonClicked then clears the field, so whichever path runs
 * second skips the pack.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Menu_Rewards : MenuGroup {

    public Button btnContinue;
    public UIPlayerCard templateCard;
	
	public UnityEngine.UI.Image tapIcon; // Only apply if hiding it during message window open.

    SCPack packReward;
    List<SCReward> rewardsList;
    List<UIPlayerCard> cards;
    bool wasPackLastItemInRewards;

    private List<SCPack> packsRewardedAlready = new List<SCPack>();

    SCMatch match;

    public float timeBetweenRewards = 0.3f;

    public override void Open(params object[] parameters) {
        base.Open(parameters);

        rewardsList = new List<SCReward>();

        // parameters[0] must be an SCReward array and parameters[1] an SCMatch. An empty array
        // goes straight back.
        SCReward[] leveledUp = (SCReward[])parameters[0];
        match = (SCMatch)parameters[1];

        if (leveledUp.Length == 0) {
            Continue();
            return;            
        }




        for (int i = 0; i < leveledUp.Length; i++) {
            rewardsList.Add(leveledUp[i]);

            // If several rewards are packs, each one overwrites packReward, so only the last pack
            // is kept.
            if (rewardsList[i].rewardType == SCReward.eRewardType.Pack) {
                packReward = SCBackend.GetPack(rewardsList[i].rewardSubtype);
            }
        }

        SetData(rewardsList);

        btnContinue.onClick.RemoveAllListeners();
        btnContinue.onClick.AddListener(() => {
            Continue();

            if (packReward != null)
                PackButtonClicked();
        });
    }
    
    void Continue() {
        MenuSystemController.Instance.GoBack();
    }

    void SetData(List<SCReward> rewardsList) {
        // Destroys the clones from any earlier Open and keeps only the template.
        foreach (Transform t in templateCard.transform.parent) {
            if (t.gameObject != templateCard.gameObject)
                GameObject.Destroy(t.gameObject);
        }

        // The template is made active so its clones start active, then it is hidden again once
        // cloning is done.
        templateCard.gameObject.SetActive(true);
        cards = new List<UIPlayerCard>();
        for (int i = 0; i < rewardsList.Count; i++) {
            UIPlayerCard newCard = GameObject.Instantiate(templateCard);
            // Assigning transform.parent keeps the world transform, so the local position,
            // rotation and scale are reset right after.
            newCard.transform.parent = templateCard.transform.parent;
            newCard.transform.localPosition = Vector3.zero;
            newCard.transform.localRotation = Quaternion.identity;
            newCard.transform.localScale = Vector3.one;
            cards.Add(newCard);
        }

        templateCard.gameObject.SetActive(false);

        StartCoroutine(StaggerRewards(rewardsList));

    }

    /// <summary>
    /// Cards and rewards share indices. The routine waits timeBetweenRewards before each one, so
    /// four rewards at 0.3 s take 1.2 s, followed by a 2 s pause before going back.
    /// </summary>
    IEnumerator StaggerRewards(List<SCReward> rewardsList) {
		tapIcon.gameObject.SetActive(false);
        for (int i = 0; i < cards.Count; i++) {
            cards[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < cards.Count; i++) {
            yield return new WaitForSeconds(timeBetweenRewards);

            // Pack rewards keep their card hidden and are awarded after the menu closes.
            if (rewardsList[i].rewardType != SCReward.eRewardType.Pack)
            {
                cards[i].gameObject.SetActive(true);

                cards[i].SetReward(rewardsList[i], false);
                cards[i].AnimateEnter();
                if (rewardsList[i].rewardType == SCReward.eRewardType.Currency) {
                    SCMainData.file.userData.AddCurrency(rewardsList[i].CastCurrencyType(), rewardsList[i].value);
                }
            }

            // RewardGiven runs for every reward, packs included.
            SCMainData.file.userData.RewardGiven(rewardsList[i]);
        }

        // One save after all currency has been added.
        SCMainData.SaveFile();

        yield return new WaitForSeconds(2f);

        Continue();

        if (packReward != null)
            PackButtonClicked();

        yield return null;
    }

    void PackButtonClicked() {
        MenuSystemController.Instance.AwardPack(packReward, () => {
            packsRewardedAlready.Add(packReward);
        }, wasPackLastItemInRewards);

        // Clearing the field stops the Continue path and the coroutine path from both awarding the
        // pack.
        packReward = null;
    }


}
