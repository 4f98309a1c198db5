// Stand-in for the Google Play Games plugin (PlayGamesPlatform, PlayGamesClientConfiguration): no Google service here;
// the platform's local user is Unity's Social.localUser, which signs in as a local player.
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();
        PlayGamesClientConfiguration configuration;

        public ILocalUser localUser => Social.localUser;

        public static void InitializeInstance(PlayGamesClientConfiguration config) => Instance.configuration = config;
        public static PlayGamesPlatform Activate() { Debug.Log("Play Games: activated"); return Instance; }
        /// <summary>
        /// Gives a made-up token from the local user's id, not a Google-issued one, and only after
        /// RequestIdToken with a signed-in user.
        /// </summary>
        public string GetIdToken() => configuration != null && configuration.RequestIdToken && localUser.authenticated ? "idtoken-" + localUser.id : null;
    }
}

namespace GooglePlayGames.BasicApi
{
    public class PlayGamesClientConfiguration
    {
        public bool RequestIdToken;

        public class Builder
        {
            readonly PlayGamesClientConfiguration config = new PlayGamesClientConfiguration();
            public Builder AddOauthScope(string scope) => this;
            public Builder RequestIdToken() { config.RequestIdToken = true; return this; }
            public Builder RequestServerAuthCode(bool forceRefresh) => this;
            public PlayGamesClientConfiguration Build() => config;
        }
    }
}
