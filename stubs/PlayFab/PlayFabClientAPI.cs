// Stand-in for the PlayFab SDK's PlayFabClientAPI: no server here, the calls are answered locally from
// the title's data file (PlayFab/TitleData.json beside the program) and the player's state, kept in
// persistentDataPath/playfab_standin.json. Results come back through the callbacks as the SDK's do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using PlayFab.ClientModels;
using UnityEngine;

namespace PlayFab
{
    public static class PlayFabClientAPI
    {
        class Title
        {
            public Dictionary<string, string> TitleData = new Dictionary<string, string>();
            public Dictionary<string, int> StartingVirtualCurrency = new Dictionary<string, int>();
            public int MatchEnergyCost;
            public List<CatalogItem> Catalog = new List<CatalogItem>();
            public Dictionary<string, List<StoreItem>> Stores = new Dictionary<string, List<StoreItem>>();
        }

        class Player
        {
            public Dictionary<string, int> VirtualCurrency = new Dictionary<string, int>();
            public List<ItemInstance> Inventory = new List<ItemInstance>();
        }

        class State
        {
            public Dictionary<string, string> Accounts = new Dictionary<string, string>();
            public Dictionary<string, Player> Players = new Dictionary<string, Player>();
        }

        class Failure : Exception
        {
            public readonly PlayFabError Error;
            public Failure(int http, PlayFabErrorCode code, string message) : base(message) { Error = new PlayFabError { HttpCode = http, Error = code, ErrorMessage = message }; }
        }

        static string playFabId;

        public static bool IsClientLoggedIn() => playFabId != null;

        static string StatePath => Path.Combine(Application.persistentDataPath, "playfab_standin.json");
        static Title LoadTitle() => JsonConvert.DeserializeObject<Title>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "PlayFab", "TitleData.json")));
        static State LoadState() => File.Exists(StatePath) ? JsonConvert.DeserializeObject<State>(File.ReadAllText(StatePath)) : new State();
        static void Save(State s) { Directory.CreateDirectory(Path.GetDirectoryName(StatePath)); File.WriteAllText(StatePath, JsonConvert.SerializeObject(s, Formatting.Indented)); }
        static string NewId() => Guid.NewGuid().ToString("N").Substring(0, 16).ToUpperInvariant();

        // Runs the request against the local state and answers through the callbacks.
        static void Call<T>(Func<T> work, Action<T> resultCallback, Action<PlayFabError> errorCallback, bool needsLogin = true)
        {
            T result = default;
            PlayFabError error = null;
            try
            {
                // The SDK throws a PlayFabException at once when no player is logged in; here the
                // errorCallback gets a 401 NotAuthenticated error instead, a frame later.
                if (needsLogin && playFabId == null) throw new Failure(401, PlayFabErrorCode.NotAuthenticated, "Must be logged in to call this method");
                result = work();
            }
            catch (Failure f) { error = f.Error; }
            // customData is never copied onto the result or the error, unlike the SDK, which hands
            // it back in their CustomData.
            PlayFabHttp.Post(() =>
            {
                if (error != null) errorCallback?.Invoke(error);
                else resultCallback?.Invoke(result);
            });
        }

        // Works on the logged-in player's stored state and saves it afterwards.
        static T WithPlayer<T>(Func<Player, Title, T> work)
        {
            State state = LoadState();
            if (!state.Players.TryGetValue(playFabId, out Player player)) throw new Failure(400, PlayFabErrorCode.AccountNotFound, "Player " + playFabId + " not found");
            T result = work(player, LoadTitle());
            Save(state);
            return result;
        }

        static LoginResult Login(string key, bool create)
        {
            playFabId = null;
            // Every login fails with 503 while PlayFabSettings.StandInRefuseLogin is set, a switch
            // the SDK does not have.
            if (PlayFabSettings.StandInRefuseLogin) throw new Failure(503, PlayFabErrorCode.ServiceUnavailable, "Login refused (PlayFab stand-in set to refuse login)");
            State state = LoadState();
            if (!state.Accounts.TryGetValue(key, out string id))
            {
                if (!create) throw new Failure(400, PlayFabErrorCode.AccountNotFound, "User not found");
                id = NewId();
                state.Accounts[key] = id;
                state.Players[id] = new Player { VirtualCurrency = new Dictionary<string, int>(LoadTitle().StartingVirtualCurrency) };
                Save(state);
            }
            playFabId = id;
            return new LoginResult { PlayFabId = id };
        }

        public static void LoginWithAndroidDeviceID(LoginWithAndroidDeviceIDRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call(() => Login("android:" + request.AndroidDeviceId, request.CreateAccount == true), resultCallback, errorCallback, false);

        public static void LoginWithGoogleAccount(LoginWithGoogleAccountRequest request, Action<LoginResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call(() => Login("google:" + request.ServerAuthCode, request.CreateAccount == true), resultCallback, errorCallback, false);

        public static void GetTitleData(GetTitleDataRequest request, Action<GetTitleDataResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call(() => new GetTitleDataResult
            {
                Data = LoadTitle().TitleData.Where(kv => request.Keys == null || request.Keys.Count == 0 || request.Keys.Contains(kv.Key)).ToDictionary(kv => kv.Key, kv => kv.Value)
            }, resultCallback, errorCallback);

        /// <summary>
        /// request.CatalogVersion is ignored and the one stored catalogue is returned, while the
        /// service picks the catalogue by version and uses the primary one when none is given.
        /// </summary>
        public static void GetCatalogItems(GetCatalogItemsRequest request, Action<GetCatalogItemsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call(() => new GetCatalogItemsResult { Catalog = LoadTitle().Catalog }, resultCallback, errorCallback);

        public static void GetStoreItems(GetStoreItemsRequest request, Action<GetStoreItemsResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call(() => LoadTitle().Stores.TryGetValue(request.StoreId ?? "", out List<StoreItem> store)
                ? new GetStoreItemsResult { Store = store }
                : throw new Failure(400, PlayFabErrorCode.StoreNotFound, "Store not found: " + request.StoreId), resultCallback, errorCallback);

        public static void GetUserInventory(GetUserInventoryRequest request, Action<GetUserInventoryResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call(() => WithPlayer((p, t) => new GetUserInventoryResult { Inventory = p.Inventory.ToList(), VirtualCurrency = new Dictionary<string, int>(p.VirtualCurrency) }), resultCallback, errorCallback);

        // Grants the catalogue item named by the receipt's productId (a receipt from the billing stand-in).
        public static void ValidateGooglePlayPurchase(ValidateGooglePlayPurchaseRequest request, Action<ValidateGooglePlayPurchaseResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call(() => WithPlayer((p, t) =>
            {
                string productId = null;
                try { productId = (string)JObject.Parse(request.ReceiptJson ?? "")["productId"]; } catch (JsonException) { }
                // Only whether a signature is present is checked, while the service verifies the
                // signature against the title's Google Play key.
                if (string.IsNullOrEmpty(request.Signature) || !t.Catalog.Any(c => c.ItemId == productId))
                    throw new Failure(400, PlayFabErrorCode.InvalidReceipt, "Receipt is not valid for this title");
                p.Inventory.Add(new ItemInstance { ItemId = productId, ItemInstanceId = NewId() });
                return new ValidateGooglePlayPurchaseResult();
            }), resultCallback, errorCallback);

        public static void ConsumeItem(ConsumeItemRequest request, Action<ConsumeItemResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call(() => WithPlayer((p, t) =>
            {
                // request.ConsumeCount is ignored and the whole instance is removed, while the
                // service takes away that many uses and removes the item only when none remain.
                if (p.Inventory.RemoveAll(i => i.ItemInstanceId == request.ItemInstanceId) == 0)
                    throw new Failure(400, PlayFabErrorCode.ItemNotFound, "Item instance not found: " + request.ItemInstanceId);
                return new ConsumeItemResult { ItemInstanceId = request.ItemInstanceId };
            }), resultCallback, errorCallback);

        // The title's cloud-script functions, worked on the player's state.
        public static void ExecuteCloudScript(ExecuteCloudScriptRequest request, Action<ExecuteCloudScriptResult> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call(() => WithPlayer((p, t) =>
            {
                var result = new ExecuteCloudScriptResult();
                JToken arg = request.FunctionParameter == null ? null : JToken.FromObject(request.FunctionParameter);
                // Only these names, with the arguments their cases require, give a result; the
                // service runs the title's uploaded script, so anything else comes back here as
                // CloudScriptNotFound in result.Error.
                switch (request.FunctionName)
                {
                    case "getServerTimestamp":
                        result.FunctionResult = new JValue(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
                        break;
                    case "PlayMatchEnergy":
                        int lost = Math.Min(t.MatchEnergyCost, p.VirtualCurrency.GetValueOrDefault("MR"));
                        p.VirtualCurrency["MR"] = p.VirtualCurrency.GetValueOrDefault("MR") - lost;
                        result.FunctionResult = new JObject { ["energyLost"] = lost };
                        break;
                    case "DebugAddCurrency" when arg != null && arg["currencyType"] != null && arg["currencyAmount"] != null:
                        string code = (string)arg["currencyType"];
                        p.VirtualCurrency[code] = p.VirtualCurrency.GetValueOrDefault(code) + (int)arg["currencyAmount"];
                        result.FunctionResult = new JObject { ["currencyType"] = code, ["balance"] = p.VirtualCurrency[code] };
                        break;
                    case "BuyPlayerContract" when arg != null:
                        // the game charges the contract itself (DebugAddCurrency); here it is only reported
                        result.FunctionResult = new JObject { ["amountCost"] = 0, ["currency"] = "CR" };
                        break;
                    default:
                        string message = request.FunctionName + ": no such function, or its arguments are missing";
                        result.Error = new ScriptExecutionError { Error = "CloudScriptNotFound", Message = message, StackTrace = "" };
                        result.Logs.Add(new LogStatement { Message = message });
                        break;
                }
                return result;
            }), resultCallback, errorCallback);

        /// <summary>
        /// The event is kept nowhere and only a new EventId comes back, while the service records
        /// the event for the player.
        /// </summary>
        public static void WritePlayerEvent(WriteClientPlayerEventRequest request, Action<WriteEventResponse> resultCallback, Action<PlayFabError> errorCallback, object customData = null, Dictionary<string, string> extraHeaders = null)
            => Call(() => new WriteEventResponse { EventId = NewId() }, resultCallback, errorCallback);
    }

    // Delivers answers on the engine's next frame, as the SDK's own hidden PlayFabHttp object does.
    internal sealed class PlayFabHttp : MonoBehaviour
    {
        static readonly Queue<Action> queue = new Queue<Action>();
        static PlayFabHttp instance;

        internal static void Post(Action answer)
        {
            if (instance == null)
            {
                queue.Clear();
                var go = new GameObject("PlayFabHttp");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<PlayFabHttp>();
            }
            queue.Enqueue(answer);
        }

        void Update()
        {
            for (int n = queue.Count; n > 0; n--)
            {
                Action answer = queue.Dequeue();
                try { answer(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
