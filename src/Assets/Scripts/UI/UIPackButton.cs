/*
 * Store button for a pack: it resolves the pack from its store ID and fills in the name, image and
 * contents text, or hides the button when no pack is found. The store-ID overload runs the base
 * currency-button setup first. It then hands the resolved pack to the pack overload, which
 * replaces the click listeners with the caller's action.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using DG.Tweening;
using System.IO;

public class UIPackButton : UIBuyCurrencyButton
{
    public TextMeshProUGUI txtPackName;
    public TextMeshProUGUI txtContains;
    public UITimerLabel timerLabel;
	public RawImage packImage;
    public Animation sheen;

    SCPack pack;

    public override void Set(string storeItemID, int amount = 0, string price = null, System.Action onClick = null)
    {
        base.Set(storeItemID, amount, price, onClick);
        pack = SCBackend.GetPack(storeItemID);
        Set(pack, onClick);
    }
    protected override void OnEnable()
    {
        if (sheen != null)
        {
            // Each enable starts the sheen after a random delay between 0 and 0.95 seconds.
            DOVirtual.DelayedCall(0.95f * UnityEngine.Random.value, () =>
            {
                sheen.Play();
            });
        }
    }
    public void Set(SCPack pack, System.Action onClick)
    {
        this.pack = pack;
        if (pack != null)
        {
            if (txtPackName != null)
            {
                txtPackName.text = pack.name;
            }
            this.onClick.RemoveAllListeners();
            this.onClick.AddListener(() =>
            {
                if (onClick != null) { onClick(); }
            });
			// load image from Resources
			if (packImage != null && !string.IsNullOrEmpty(pack.imagePath)) {
				packImage.texture = Resources.Load<Texture>(Path.Combine("Packs",pack.imagePath));
			}
			
            if (txtContains != null)
            {
                txtContains.text = pack.GetWhatItContains();
            }
            // The timer label is hidden for every pack found here.
            timerLabel.SetShow(false);
        }
        else
        {
            // A null pack hides the whole button rather than showing empty fields.
            gameObject.SetActive(false);
        }
    }



}
