// Stand-in for the PlayFab SDK's PlayFab.ClientModels: the request/result types the game sends and reads.
using System.Collections.Generic;

namespace PlayFab.ClientModels
{
    public class LoginWithAndroidDeviceIDRequest { public string AndroidDeviceId; public bool? CreateAccount; }
    public class LoginWithGoogleAccountRequest { public string TitleId; public string ServerAuthCode; public bool? CreateAccount; }
    /// <summary>
    /// Only PlayFabId is kept here; the SDK's LoginResult also carries the session ticket and
    /// whether the account was newly created.
    /// </summary>
    public class LoginResult { public string PlayFabId; }

    public class GetTitleDataRequest { public List<string> Keys; }
    public class GetTitleDataResult { public Dictionary<string, string> Data; }

    public class CatalogItemBundleInfo { public Dictionary<string, uint> BundledVirtualCurrencies; }
    public class CatalogItem { public string ItemId; public CatalogItemBundleInfo Bundle; }
    public class GetCatalogItemsRequest { }
    public class GetCatalogItemsResult { public List<CatalogItem> Catalog; }

    public class StoreItem { public string ItemId; public Dictionary<string, uint> RealCurrencyPrices; public Dictionary<string, uint> VirtualCurrencyPrices; }
    public class GetStoreItemsRequest { public string StoreId; }
    public class GetStoreItemsResult { public List<StoreItem> Store; }

    public class ItemInstance { public string ItemId; public string ItemInstanceId; }
    public class GetUserInventoryRequest { }
    public class GetUserInventoryResult { public List<ItemInstance> Inventory; public Dictionary<string, int> VirtualCurrency; }

    public class ValidateGooglePlayPurchaseRequest { public string ReceiptJson; public string Signature; }
    public class ValidateGooglePlayPurchaseResult { }
    public class ConsumeItemRequest { public string ItemInstanceId; public int ConsumeCount; }
    public class ConsumeItemResult { public string ItemInstanceId; }

    public class ExecuteCloudScriptRequest { public string FunctionName; public object FunctionParameter; }
    public class ScriptExecutionError { public string Error; public string Message; public string StackTrace; }
    public class LogStatement { public string Message; }
    public class ExecuteCloudScriptResult { public object FunctionResult; public ScriptExecutionError Error; public List<LogStatement> Logs = new List<LogStatement>(); }

    public class WriteClientPlayerEventRequest { public string EventName; public Dictionary<string, object> Body; }
    public class WriteEventResponse { public string EventId; }
}

namespace PlayFab.EconomyModels
{
    // The game only imports this namespace; nothing from it is used.
    internal class Unused { }
}
