// Stand-in for Unity's UnityWebRequest: there is no network here, so a request fails plainly with an error.
namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
        public string url;
        public string error;
        public bool isDone;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest { url = uri };

        public UnityWebRequest SendWebRequest()
        {
            isDone = true;
            error = "Cannot connect to " + url + ": no network in this build";
            return this;
        }
    }
}
