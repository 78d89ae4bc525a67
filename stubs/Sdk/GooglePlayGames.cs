// Stand-in for the Google Play Games plugin: configuration and activation only; sign-in goes through UnityEngine.Social.
namespace GooglePlayGames
{
    using GooglePlayGames.BasicApi;

    public class PlayGamesPlatform
    {
        private PlayGamesPlatform() { }

        public static PlayGamesPlatform Instance { get; private set; }
        public static bool DebugLogEnabled { get; set; }

        public static void InitializeInstance(PlayGamesClientConfiguration configuration) { Instance = Instance ?? new PlayGamesPlatform(); }

        public static PlayGamesPlatform Activate() { return Instance = Instance ?? new PlayGamesPlatform(); }
    }
}

namespace GooglePlayGames.BasicApi
{
    public struct PlayGamesClientConfiguration
    {
        public class Builder
        {
            public PlayGamesClientConfiguration Build() { return new PlayGamesClientConfiguration(); }
        }
    }
}
