/*
 * Store screen for packs. Open asks the backend for the "StorePacks" items and destroys old
 * entries except the template button. SetupPacks clones the template once per returned item and
 * wires a purchase click for each item priced in GD. ClickBuyPack confirms the purchase, deducts
 * the gold and awards the pack, or opens the gold store when the player is short.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_StorePacks : MenuGroup
{
    public UIPackButton btnBuyPack;
    public Transform parentScrollArea;

    public override void Open
        (params object[] parameters)
    {
        SCBackend.GetStoreItems("StorePacks", SetupPacks);
        
        base.Open(parameters);

        // Every child except the template is destroyed, so repeated opens don't stack duplicate
        // packs.
        foreach(Transform item in parentScrollArea)
        {
            if(item.gameObject != btnBuyPack.gameObject)
            {
                Destroy(item.gameObject);
            }
        }
    }

    void SetupPacks(StorePackData spd)
    {
        // The template is enabled only while cloning, so clones start active, and it is hidden
        // again afterwards.
        btnBuyPack.gameObject.SetActive(true);
        for (int i = 0; i < spd.data.Count; i++)
        {
            var pack = Instantiate(btnBuyPack);
            pack.transform.SetParent(parentScrollArea);
            pack.transform.localScale = Vector3.one;
            pack.transform.localRotation = Quaternion.identity;
            
            // A pack without a GD price still gets a clone, but it is left unset.
            if(spd.data[i].virtualPrices != null
                && spd.data[i].virtualPrices.ContainsKey("GD"))
            {
                int cost = (int)spd.data[i].virtualPrices["GD"];
                // local_i copies the loop index so each click lambda refers to its own pack.
                int local_i = i;
                pack.Set(spd.data[local_i].id,0, cost.ToString("n0"), () =>
                {
                    ClickBuyPack(spd.data[local_i].id, cost);
                });
            }
        }
        btnBuyPack.gameObject.SetActive(false);
    }

    void ClickBuyPack(string packID, int cost)
    {
        // An ID that GetPack can't resolve makes the click do nothing.
        var chosenPack = SCBackend.GetPack(packID);
        if(chosenPack != null)
        {
            if(SCMainData.file.userData.Has(SCUserData.CurrencyType.GD, cost))
            {
                MenuSystemController.Instance
                    .QuestionPurchase(() =>
                        {
                            SCMainData.file.userData.Subtract(SCUserData.CurrencyType.GD, cost);
                            MenuSystemController.Instance.AwardPack(chosenPack, null, true);
                        });
            }
            else
            {
                MenuSystemController.Instance.GoToGoldBuy(Menu_GoldBuy.Tab.Gold);
            }
        }
    }
}
