/*
 * Shows one squad criterion: a name, a detail line and icon chosen by criterion type, and how many
 * of the given cricketers meet it. Card types and nationalities load their icons from Resources
 * paths, while players and levels use assigned sprites. Batter, bowler and keeper criteria load
 * fixed icons and get no detail line. The toggle turns on once the required count is reached.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class UICricketerCriteriaBox : MonoBehaviour
{
    public TextMeshProUGUI txtName;
    public TextMeshProUGUI txtValue;
    public Toggle toggleCompleted;

    public Image icon;

    public Sprite iconPlayer;
    public Sprite iconLevel;

    public void Set(CricketerCriteria cc, List<CricketerModified> cricketers)
    {
        this.txtName.text = cc.nameCopy;

        string str = "";

        // Card-type criteria look up the display name and asset by the criterion's value string in
        // the player card table.
        if (cc.typeEnum == CricketerCriteria.CriteriaTypeEnum.CardType)
        {
            str = SCData.playerCardType[cc.criteriaValueString].name;
            icon.sprite = Resources.Load<Sprite>(SCData.storage.cards.path + "/" + SCData.playerCardType[cc.criteriaValueString].assetName);
        }
        else if (cc.typeEnum == CricketerCriteria.CriteriaTypeEnum.SpecificPlayer)
        {
            cc.criteriaValueString.Split(',');
            str = cc.criteriaValueString;
            icon.sprite = iconPlayer;
        }
        else if (cc.typeEnum == CricketerCriteria.CriteriaTypeEnum.Nationality)
        {
            str = cc.criteriaValueString;
            icon.sprite = Resources.Load<Sprite>(SCData.storage.flags.path + "/" + cc.criteriaValueString);
        }
        else if (cc.typeEnum == CricketerCriteria.CriteriaTypeEnum.Level)
        {
            str = "Level " + cc.criteriaValueString;
            icon.sprite = iconLevel;
        }
        else if (cc.typeEnum == CricketerCriteria.CriteriaTypeEnum.Batter)
        {
            string assetName = "bat";
            icon.sprite = Resources.Load<Sprite>(SCData.storage.icons.path + "/" + assetName);
        }
        else if (cc.typeEnum == CricketerCriteria.CriteriaTypeEnum.Bowler)
        {
            string assetName = "ball";
            icon.sprite = Resources.Load<Sprite>(SCData.storage.icons.path + "/" + assetName);
        }
        else if (cc.typeEnum == CricketerCriteria.CriteriaTypeEnum.Keeper)
        {
            string assetName = "keeper";
            icon.sprite = Resources.Load<Sprite>(SCData.storage.icons.path + "/" + assetName);
        }

        if (string.IsNullOrEmpty(str) == false)
        {
            txtName.text += "\n" + str;
        }

        int matchingCricketers = cc.GetMatchingCricketers(cricketers);

        // With 2 matching cricketers against a count of 3, this shows "2/3" and the toggle stays
        // off.
        txtValue.text = matchingCricketers + "/" + cc.criteriaCount;
        toggleCompleted.isOn = matchingCricketers >= cc.criteriaCount;
    }
}
