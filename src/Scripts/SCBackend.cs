/*
 * Wraps the PlayFab client calls the game makes: server time, title data, catalog and store
 * prices, inventory currencies, cloud-script actions and Google Play receipt validation, plus a
 * Unity IAP listener and XP level lookups. Most calls return early while MPCenter.isLoggedIn is
 * false. Most PlayFab failures go to OnApiCallError, which clears that flag on HTTP 400, so
 * guarded calls stop working until the flag is set again. Results arrive through callbacks, and
 * several lookups cache into static fields on first use. Actions that change currencies finish
 * with GetInventory, which pushes cash, gold and morale to whichever callbacks GetCurrencyData and
 * GetEnergyData last registered.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using PlayFab;
using PlayFab.ClientModels;
using DG.Tweening;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine.Purchasing;

using UnityEngine.Analytics;

public class SCBackend{

	/// <summary>
	/// MoraleCode, CashCode and GoldCode are the keys read from the inventory's VirtualCurrency
	/// dictionary, and GoldCode also keys locally built gold prices.
	/// </summary>
	public const string MoraleCode = "MR";
	public const string CashCode = "CR";
	public const string GoldCode = "GD";
	public const string RealMoneyCode = "RM";
	/// <summary>
	/// Store ids passed to GetStoreItems; StorePacks is always answered from local pack data rather
	/// than the server.
	/// </summary>
	public const string StoreGold = "StoreGold";
	public const string StorePacks = "StorePacks";
	public const string StoreCash = "StoreCash";
	public const string STORE_LINK_GOOGLEPLAY = "market://details?id=com.calrilor.allstarscricket";

	/// <summary>
	/// Filled by GetCatalog and null until that request succeeds; while null,
	/// GetCurrencyValueOfBundleItem returns 0.
	/// </summary>
	private static List<CatalogItem> catalog;

	/// <summary>
	/// Runs the getServerTimestamp cloud script and hands onComplete the result as DateTime ticks;
	/// if the script returns no value, the callback is never called.
	/// </summary>
	internal static void GetServerTime(Action<long> onComplete)
	{
		Debug.Log("GetServerTime... ");

		PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
		{
			FunctionName = "getServerTimestamp"
			
		}, result => {
	
			if (result.FunctionResult != null)
			{
				// long.Parse throws if the script returns a non-numeric value. Each millisecond
				// becomes 10,000 ticks before the offset is added, so a result of 1 becomes
				// 621355968000010000.
				long time = long.Parse(result.FunctionResult.ToString());

				// Convert JS time to Microsoft time
				time = (time * 10000 + 621355968000000000);

                Debug.Log("Server time is " + time + " vs " + DateTime.Now.Ticks);
					
				if(onComplete != null)
					onComplete.Invoke(time);
			}

	
		}, OnApiCallError, null, null);

	}

	static List<SCPack> packsFromServer = new List<SCPack>();

	public static void GetPacks()
	{
		PlayFabClientAPI.GetTitleData(new GetTitleDataRequest() { Keys = new List<string>() { "packs" } }, result => {


			string packString = result.Data["packs"];

			Debug.Log("Pack data: " + packString);

			LoadPacksFromData(packString);

		}, OnApiCallError);
	}

	/// <summary>
	/// Cache for GetQuickmatchData; it stays empty until the title-data request completes.
	/// </summary>
	static string quickmatchData = "";
	/// <summary>
	/// Returns the cached quickmatch string, or null on any call made before the first fetch has
	/// finished; each such call starts another fetch.
	/// </summary>
	public static string GetQuickmatchData()
	{
		if(!string.IsNullOrEmpty(quickmatchData))
		{
			
			return quickmatchData;
		}

		string key = "quickmatches";
		PlayFabClientAPI.GetTitleData(new GetTitleDataRequest() { Keys = new List<string>() { key } }, result => {
			quickmatchData = result.Data[key];
		}, OnApiCallError);

		return null;
	}

	static void LoadPacksFromData(string data)
	{
		packsFromServer.Clear();
	}

	/// <summary>
	/// Caches the full catalog for GetCurrencyValueOfBundleItem; a response without a catalog
	/// leaves the previous cache untouched.
	/// </summary>
	public static void GetCatalog()
	{
		if (MPCenter.isLoggedIn == false)
			return;
		PlayFabClientAPI.GetCatalogItems(new GetCatalogItemsRequest(), result => {

			if (result.Catalog != null)
			{
				catalog = result.Catalog;
			}

		}, OnApiCallError, null, null);
	}

	/// <summary>
	/// Delivers StorePackData for a store id. When MPCenter.isLoggedIn is false, nothing is
	/// returned and the callback never fires. For StorePacks, or when the PlayFab client has no
	/// session, the list is built locally from SCData.pack instead of from the server store.
	/// </summary>
	public static void GetStoreItems(string storeID, Action<StorePackData> onGetStorePackData)
	{
		if (MPCenter.isLoggedIn == false)
			return;

		GetStoreItemsRequest request = new GetStoreItemsRequest() { StoreId = storeID };

		if(PlayFabClientAPI.IsClientLoggedIn() && storeID != StorePacks)
		{
			//if logged in, check playfab store for real data.
			PlayFabClientAPI.GetStoreItems(request, result => {

				ReturnStoreData(result, onGetStorePackData);


			}, OnApiCallError, null, null);
		}
		else
		{
			//otherwise return our hard coded packs and such
			StorePackData data = new StorePackData();
			data.data = new List<StoreItemData>();
			foreach (SCPack p in SCData.pack)
			{
				// Only packs with gachaCount above zero are listed, each with a single gold price
				// taken from priceGold and no real-money prices.
				if (p.gachaCount > 0)
				{
					data.data.Add(new StoreItemData() { id = p.id, virtualPrices = new Dictionary<string, uint>() { { GoldCode, (uint)p.priceGold } } });	
				}
			}

			onGetStorePackData.Invoke(data);
		}
		
	}

	/// <summary>
	/// Copies each PlayFab StoreItem into a StoreItemData, relying on the StorePackData constructor
	/// to create the list. A result with no Store produces no callback.
	/// </summary>
	public static void ReturnStoreData(GetStoreItemsResult result, Action<StorePackData> onGetStorePackData)
	{
		if (result.Store != null)
		{
			StorePackData storePackData = new StorePackData();
			foreach (StoreItem item in result.Store)
			{
				StoreItemData d = new StoreItemData();
				d.id = item.ItemId;
				d.realPrices = item.RealCurrencyPrices;
				d.virtualPrices = item.VirtualCurrencyPrices;

				storePackData.data.Add(d);
			}

			if (onGetStorePackData != null)
				onGetStorePackData.Invoke(storePackData);
		}
	}

	/// <summary>
	/// Looks up how much of one virtual currency a catalog bundle grants, keyed by the enum's name.
	/// It returns 0 if the catalog is not cached yet, if no item has that id, or if the bundle
	/// lacks that currency; a bundle mapping the currency's name to 500 returns 500.
	/// </summary>
	public static uint GetCurrencyValueOfBundleItem(string itemID, SCUserData.CurrencyType currency)
	{
		uint result = 0;

		if(catalog != null)
		{
			foreach(CatalogItem item in catalog)
			{
				if(item.ItemId.Equals(itemID))
				{
					if(item.Bundle != null && item.Bundle.BundledVirtualCurrencies != null && item.Bundle.BundledVirtualCurrencies.ContainsKey(currency.ToString()))
					{
						return item.Bundle.BundledVirtualCurrencies[currency.ToString()];
					}
				}
			}
		}



		return result;
	}

	/// <summary>
	/// Requests the inventory; the result reaches callers only through the callbacks registered by
	/// GetEnergyData and GetCurrencyData.
	/// </summary>
	public static void GetInventory()
	{
		if (MPCenter.isLoggedIn == false)
			return;
        
		PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), OnGetInventoryCallback, OnApiCallError, null, null);
	}

	/// <summary>
	/// Holds only the most recent callback, and each later GetEnergyData call replaces it. It stays
	/// registered, so every later inventory fetch calls it again.
	/// </summary>
	static Action<EnergyData> onGetEnergyData;


	public static void GetEnergyData(Action<EnergyData> onGetEnergyData)
	{
		SCBackend.onGetEnergyData = onGetEnergyData;

		GetInventory();
	}

	/// <summary>
	/// Follows the same single-slot rule as onGetEnergyData and is invoked with cash, gold and
	/// morale, in that order.
	/// </summary>
	static Action<int, int, int> onGetCurrencyData;
	public static void GetCurrencyData(Action<int, int, int> onGetCurrencyData)
	{
		SCBackend.onGetCurrencyData = onGetCurrencyData;

		GetInventory();
	}


	private static void OnGetInventoryCallback(GetUserInventoryResult result)
	{
		Debug.Log(string.Format("Inventory retrieved. You have {0} items.", result.Inventory.Count));

		int morale;
		// A currency missing from the result leaves its out value at 0.
		result.VirtualCurrency.TryGetValue(MoraleCode, out morale);

		int gold;
		result.VirtualCurrency.TryGetValue(GoldCode, out gold);

		int cash;
		result.VirtualCurrency.TryGetValue(CashCode, out cash);

		Debug.Log(string.Format("You have {0} Energy {1} Gold {2} Cash", morale, gold, cash));

		if (onGetCurrencyData != null)
			onGetCurrencyData(cash, gold, morale);

		// Only energyLeft is filled; energyMax and timeNextFreeEnergy keep their defaults.
		if (onGetEnergyData != null)
			onGetEnergyData(new EnergyData() { energyLeft = morale });
	}


	/// <summary>
	/// Validates a Google Play receipt, then consumes one instance of item id from the inventory.
	/// onComplete gets false when not logged in or when a step returns null, and true after
	/// consuming or when the item is not in the inventory. Failures reported through OnApiCallError
	/// never call onComplete.
	/// </summary>
	internal static void PurchaseItem(string id, string receiptJson, string signature, Action<bool> onComplete)
	{
		if (MPCenter.isLoggedIn == false)
		{
			if (onComplete != null)
				onComplete.Invoke(false);
			return;
		}

		PlayFabClientAPI.ValidateGooglePlayPurchase(new ValidateGooglePlayPurchaseRequest() { Signature = signature, ReceiptJson = receiptJson}, result => {

				if (result != null)
				{
					PlayFabClientAPI.GetUserInventory(new GetUserInventoryRequest(), res => {

						// Find returns the first instance with the matching item id, so one copy
						// is consumed even if several exist.
						ItemInstance foundItem = res.Inventory.Find(r => r.ItemId == id);
						if (foundItem != null)
						{
							PlayFabClientAPI.ConsumeItem(new ConsumeItemRequest() { ItemInstanceId = foundItem.ItemInstanceId, ConsumeCount = 1 }, res2 => {

								if (res2 != null)
								{
									if (onComplete != null)
										onComplete.Invoke(true);

									return;
								}
								else if (onComplete != null)
									onComplete.Invoke(false);

							}, OnApiCallError);

							return;
						}
						else
						{
							if (onComplete != null)
								onComplete.Invoke(true);

							return;
						}

					}, OnApiCallError);
					
					return;
				}
				else if (onComplete != null)
					onComplete.Invoke(false);

		}, OnApiCallError);

		


	}

	/// <summary>
	/// Indexes SCData.pack by id; the pack slot code uses this to turn stored ids back into packs.
	/// </summary>
	internal static SCPack GetPack(string packID)
	{
		return SCData.pack[packID];
	}

	/// <summary>
	/// Asks the PlayMatchEnergy cloud script to charge energy for a match; the callback then
	/// refreshes the inventory so registered callbacks see the new totals.
	/// </summary>
	public static void SpendEnergyOnMatch(int energy)
	{
		if (MPCenter.isLoggedIn == false) return;

		Debug.Log("Playing Match...");
		PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
		{
			FunctionName = "PlayMatchEnergy",

		}, SpendEnergyMatchCallback, OnApiCallError, null, null);
	}

	private static void SpendEnergyMatchCallback(ExecuteCloudScriptResult result)
	{
		if(result.Error != null)
		{
			Debug.LogError(result.Error + " -- " + result.Error.Message + " \n " + result.Error.StackTrace);
			return;
		}

		Debug.Log("MATCH ENERGY REPORT:");

		// Newtonsoft matches JSON keys to fields by name, so the script's result must carry an
		// energyLost key.
		MatchEnergyResults results = JsonConvert.DeserializeObject<MatchEnergyResults>(result.FunctionResult.ToString());


		if (results != null)
		{
			Debug.Log(string.Format("You spent {0} energy", results.energyLost));
			GetInventory();
		}
		else Debug.LogError("An error occured when attemtpting to deserialize the MatchEnergyResults.");

	}

	/// <summary>
	/// Sends the match count as the only cloud-script parameter; the script reports back the cost
	/// and currency it charged.
	/// </summary>
	public static void BuyPlayerContract(int matches)
	{
		if (MPCenter.isLoggedIn == false) return;

		Debug.Log("BuyPlayerContract...");
		ExecuteCloudScriptRequest cloud = new ExecuteCloudScriptRequest();
		cloud.FunctionName = "BuyPlayerContract"; // Cloud script function name
		cloud.FunctionParameter = matches; // The parameter provided to the function
		PlayFabClientAPI.ExecuteCloudScript(cloud, BuyPlayerContractCallback, OnApiCallError, null, null);
	}
	private static void BuyPlayerContractCallback(ExecuteCloudScriptResult result)
	{
		if (ShowCloudScriptError(result)) return;

		Debug.Log("BuyPlayerContractCallback:");

		PurchasePlayerContractResults results = JsonConvert.DeserializeObject<PurchasePlayerContractResults>(result.FunctionResult.ToString());

		// TryParseData only checks for null, so a result with missing keys still passes with
		// default field values.
		if (TryParseData<PurchasePlayerContractResults>(results))
		{
			Debug.Log(string.Format("You spent {0} {1}", results.amountCost, results.currency));
			GetInventory();
		}
	}

	/// <summary>
	/// Null check used after deserialization; it logs once and returns false on null.
	/// </summary>
	private static bool TryParseData<T>(T dataStructure)
	{
		if (dataStructure != null)
		{
			return true;
		}

		Debug.LogError("An error occured when attemtpting to deserialize the result data.");
		return false;
	}

    /// <summary>
    /// Runs the DebugAddCurrency cloud script with the currency's enum name and the amount, sent as
    /// the anonymous object's currencyType and currencyAmount properties.
    /// </summary>
    internal static void SetCurrency(SCUserData.CurrencyType type, int amount)
    {
		if (MPCenter.isLoggedIn == false) return;

		Debug.Log("SetCurrency... ");

		PlayFabClientAPI.ExecuteCloudScript(new ExecuteCloudScriptRequest()
		{
			FunctionName = "DebugAddCurrency",
			FunctionParameter = new { currencyType = type.ToString(), currencyAmount = amount}

		}, SetCurrencyCallback, OnApiCallError, null, null);
	
    }


	private static void SetCurrencyCallback(ExecuteCloudScriptResult result)
	{
		if (ShowCloudScriptError(result)) return;

		Debug.Log("SetCurrencyCallback:");

		GetInventory();
	}
		
	/// <summary>
	/// Cached [hard, soft] version pair. It is assigned before the request returns, so calls made
	/// meanwhile get the same array, still holding zeros until the response fills it in.
	/// </summary>
	static int[] versions = null;
	/// <summary>
	/// Returns the required hard and soft versions. When logged out, it returns a fresh zeroed pair
	/// without caching, so a later call after login still fetches. Keys that are missing stay 0,
	/// and a response with null Data never calls onResult.
	/// </summary>
	public static void GetVersionsRequired(Action<int[]> onResult)
	{
		if(versions == null)
		{
			if (MPCenter.isLoggedIn == false)
			{
				if (onResult != null)
					onResult.Invoke(new int[2]);
				return;
			}

			versions = new int[2];

				PlayFabClientAPI.GetTitleData(new GetTitleDataRequest(), result => {

					if (result.Data != null)
					{
						if (result.Data.ContainsKey("versionHard"))
							versions[0] = int.Parse(result.Data["versionHard"]);

						if (result.Data.ContainsKey("versionSoft"))
							versions[1] = int.Parse(result.Data["versionSoft"]);

						Debug.Log("Versions required: " + versions[0] + " and soft: " + versions[1]);

						if(onResult != null)
							onResult.Invoke(versions);
					}

				}, error => {

					Debug.LogError("Got error getting titleData:");
					Debug.LogError(error.GenerateErrorReport());

					if (onResult != null)
						onResult.Invoke(versions);
				});
		}
		else if (onResult != null)
			onResult.Invoke(versions);

	}

	/// <summary>
	/// Null means not yet requested. It is set to "" as soon as a request starts, so concurrent
	/// calls and calls after a failed fetch get "" rather than fetching again.
	/// </summary>
	static string serverSettingsString = null;
	/// <summary>
	/// Fetches the "settings" title value once, with no login check. On error, onResult gets the
	/// cached string, which is "" after a failed first fetch, and that empty value is kept for all
	/// later calls.
	/// </summary>
	public static void GetServerSettings(Action<string> onResult)
	{
		if(serverSettingsString == null)
		{
			serverSettingsString = "";

			const string settingsConst = "settings";
			PlayFabClientAPI.GetTitleData(new GetTitleDataRequest() { Keys = new List<string>() { settingsConst } }, result => {

				if (result.Data != null)
				{
					if (result.Data.ContainsKey(settingsConst))
						serverSettingsString = result.Data[settingsConst];

					if (onResult != null)
						onResult.Invoke(serverSettingsString);
				}

			}, error => {

				Debug.LogError("Got error getting titleData:");
				Debug.LogError(error.GenerateErrorReport());

				if (onResult != null)
					onResult.Invoke(serverSettingsString);
			});
		}
		else if (onResult != null)
			onResult.Invoke(serverSettingsString);
	}

	/// <summary>
	/// Writes a PlayFab player event with the given name and body; no success callback is passed.
	/// </summary>
	public static void CustomEvent(string id, Dictionary<string, object> parameters)
	{
		if (MPCenter.isLoggedIn == false)
			return;

		PlayFabClientAPI.WritePlayerEvent(new PlayFab.ClientModels.WriteClientPlayerEventRequest()
		{
			Body = parameters,
			EventName = id
		}, null, OnApiCallError, null, null);
	}

	/// <summary>
	/// Logs a script error, including its first log line, and returns true so callers stop before
	/// reading FunctionResult.
	/// </summary>
	private static bool ShowCloudScriptError(ExecuteCloudScriptResult result)
	{
		if (result.Error != null)
		{
			Debug.LogError(result.Error + " -- " + result.Error.Message + " \n " + result.Error.StackTrace + " \n " + "Log: " + result.Logs[0].Message );
			return true;
		}

		return false;
	}

	/// <summary>
	/// Logs the HTTP code, the error and each ErrorDetails entry as one report. An HTTP 400 marks
	/// the client as logged out, so every call guarded by MPCenter.isLoggedIn returns early until
	/// the flag is set again.
	/// </summary>
	private static void OnApiCallError(PlayFab.PlayFabError err)
	{
		var httpError = string.Format("HTTP:{0}", err.HttpCode);
		var error = string.Format("ERROR:{0} -- {1}", err.Error, err.ErrorMessage);
		var errDetails = string.Empty;
		if (null != err.ErrorDetails)
		{
			foreach (var pair in err.ErrorDetails)
			{
				errDetails += string.Format("{0} \n", pair.ToString());
			}
		}
		var report = string.Format("{0}\n {1}\n {2}\n", httpError, error, errDetails);
		Debug.LogError(report);

		if(err.HttpCode == 400)
		{
			MPCenter.isLoggedIn = false;
		}
	}
}


/// <summary>
/// Shape of the BuyPlayerContract cloud-script result; field names must match its JSON keys.
/// </summary>
public class PurchasePlayerContractResults
{
	public int amountCost;
	public string currency;
}
/// <summary>
/// Built by OnGetInventoryCallback from the morale currency.
/// </summary>
public class EnergyData
{
	public int energyLeft;
	public int energyMax;
	public DateTime timeNextFreeEnergy;
}

public class MatchEnergyResults
{
	public int energyLost;
}



/// <summary>
/// The constructor creates the list so callers can Add without a null check.
/// </summary>
public class StorePackData
{

	public List<StoreItemData> data;
	public StorePackData()
	{
		data = new List<StoreItemData>();
	}
}

public class StoreItemData
{

	 /// <summary>
	 /// Item id: SCPack.id for locally built entries, the PlayFab ItemId for server entries.
	 /// </summary>
	 public string id;

		/// <summary>
		/// Real currency prices for the item, key is the currency code and value is the amount to be charged
		/// </summary>
		public Dictionary<string, uint> realPrices;

		/// <summary>
		/// Virtual Currency prices for the item, key is the virtual currency code and value is the amount to be deducted
		/// </summary>
		public Dictionary<string, uint> virtualPrices;
}


public class SCDataIAP
{
	public string id;

	/// <summary>
	/// In debug mode every entry reports the same fixed test product id instead of its own id.
	/// </summary>
	public string GetID()
	{
		if (SCUtil.isDebugMode)
			return "android.test.purchased";
		else return id;
	}
}

/// <summary>
/// Unity IAP listener that registers every SCData.iAP entry as a consumable and keeps the
/// controller once initialization succeeds. It holds each purchase Pending until ConfirmPurchase
/// matches its signature. Only one purchase callback and one current product are tracked at a time.
/// </summary>
public class SCIAP : IStoreListener
{

	IStoreController controller;
	IExtensionProvider extensions;

	public Action<string, string> onPurchased;


	Product currentProduct;
	public SCIAP()
	{
		
		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		
		for (int i = 0; i < SCData.iAP.Length; i++)
		{
			// After the first entry, the index is appended to the store id: entry 0 uses GetID()
			// and entry 2 uses GetID() + "2". This keeps the ids distinct even when debug mode
			// gives every entry the same id. The same id is used for both stores.
			builder.AddProduct(SCData.iAP[i].id, ProductType.Consumable,new IDs { { SCData.iAP[i].GetID() + (i > 0 ? i.ToString() : ""), GooglePlay.Name }, { SCData.iAP[i].GetID() + (i > 0 ? i.ToString() : ""), MacAppStore.Name } });
			Debug.Log("Add IAP : " + SCData.iAP[i].id);
		}
		
		// Initialization is asynchronous, and controller stays null until OnInitialized runs, so
		// PurchaseItem must not be called before then.
		UnityPurchasing.Initialize(this, builder);

	}

	

	/// <summary>
	/// Replaces any earlier callback; id is the generic product id registered in the constructor.
	/// </summary>
	public void PurchaseItem(string id, Action<string, string> onComplete)
	{
		onPurchased = onComplete;
		controller.InitiatePurchase(id);
	}

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		
		this.controller = controller;
		this.extensions= extensions;
		
		
	}

	public void OnInitializeFailed(InitializationFailureReason error)
	{
		
		
	}
	
	/// <summary>
	/// The receipt's Payload is itself a JSON string, so it is parsed a second time to read its
	/// json and signature fields. The callback fires once and is then cleared. Returning Pending
	/// keeps the purchase unconfirmed until ConfirmPurchase is called.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		currentProduct = e.purchasedProduct;
		// A consumable product has been purchased by this user.

		SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(SimpleJSON.JSON.Parse(currentProduct.receipt)["Payload"]);


		string receipt = node["json"];
		string signature = node["signature"];

		if (onPurchased != null)
			onPurchased.Invoke(receipt, signature);

		onPurchased = null;
		
		Debug.Log("PRUCHASED PORDUCT: receipt " + receipt + " and signature:" + signature);
		// Keep the purchase pending until it is confirmed.
		return PurchaseProcessingResult.Pending;
		
	}

	string GetSignatureFromProduct(Product p)
	{
		
		SimpleJSON.JSONNode node = SimpleJSON.JSON.Parse(SimpleJSON.JSON.Parse(currentProduct.receipt)["Payload"]);
		string signature = node["signature"];
		

		return signature;
	}

	/// <summary>
	/// Confirms the pending product only when the given signature equals the one in its receipt;
	/// any other value leaves it pending.
	/// </summary>
	public void ConfirmPurchase(string signature)
	{
		
		if(signature.Equals(GetSignatureFromProduct(currentProduct)))
			controller.ConfirmPendingPurchase(currentProduct);
	}

	/// <summary>
	/// Drops the callback without calling it, so the caller gets no result when a purchase fails.
	/// </summary>
	public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
	{
		onPurchased = null;
	}
}


/// <summary>
/// Lookups over the SCData.leveling table, where each entry's xpRequired is the XP threshold for
/// that index.
/// </summary>
public class SCLevel
{
	// Data on levels
	
	public const int xpForLevelTwo = 150;
	public const float xpIncreasePercentPerLevel = 1.25f;

	/// <summary>
	/// Negative levels give 0, and levels past the table clamp to the last entry; with 10 entries,
	/// level 15 reads entry 9.
	/// </summary>
	public static int GetXPForLevel(int level)
	{
		if (level >= 0)
		{
			level = Mathf.Min(level, SCData.leveling.Length - 1);

			return SCData.leveling[level].xpRequired;
		}
		else return 0;
	}

	/// <summary>
	/// Returns the first index whose threshold is above currentXP, or the last index if none is.
	/// With thresholds 0, 150 and 340, XP 100 gives 1, XP 200 gives 2, and XP 500 also gives 2.
	/// </summary>
	internal static int GetLevelForXP(int currentXP)
	{
		int result = 0;

		for (int i = 0; i < SCData.leveling.Length; i++)
		{
			result = i;
			int xpRequired = GetXPForLevel(i);
			if (xpRequired > currentXP)
			{
				return i;
			}

		}

		return result;
	}

	/// <summary>
	/// Compares the level before the match's XP with the level now. With the thresholds above, 160
	/// XP after earning 30 moves from level 1 (130) to level 2, so the result is true.
	/// </summary>
	internal static bool DidLeveledUp(int currentXP, int xpEarnedInMatch)
	{
		int startLevel = GetLevelForXP(currentXP - xpEarnedInMatch);
		int endLevel = GetLevelForXP(currentXP);

		return endLevel > startLevel;
	}
}
