// Stand-in for the PlayFab SDK's settings and error types (PlayFabSettings, PlayFabError, PlayFabErrorCode).
using System;
using System.Collections.Generic;
using System.Linq;

namespace PlayFab
{
    public enum PlayFabErrorCode { Unknown, NotAuthenticated, AccountNotFound, ServiceUnavailable, StoreNotFound, ItemNotFound, InvalidReceipt }

    public class PlayFabError
    {
        public int HttpCode;
        public PlayFabErrorCode Error;
        public string ErrorMessage;
        public Dictionary<string, List<string>> ErrorDetails;

        public string GenerateErrorReport()
        {
            string report = "HTTP " + HttpCode + " " + Error + ": " + ErrorMessage;
            if (ErrorDetails != null)
                report += string.Concat(ErrorDetails.Select(d => "\n" + d.Key + ": " + string.Join(", ", d.Value)));
            return report;
        }
    }

    public static class PlayFabSettings
    {
        public static string TitleId;
        /// <summary>
        /// Built from the machine name in this stub; the SDK uses Unity's device unique identifier.
        /// </summary>
        public static string DeviceUniqueIdentifier => "device-" + Environment.MachineName;

        static bool? refuseLogin;
        /// <summary>Makes every login fail (the sign-in failure path). Defaults to env PLAYFAB_STANDIN_REFUSE_LOGIN=1.</summary>
        public static bool StandInRefuseLogin
        {
            get => refuseLogin ?? Environment.GetEnvironmentVariable("PLAYFAB_STANDIN_REFUSE_LOGIN") == "1";
            set => refuseLogin = value;
        }
    }
}
