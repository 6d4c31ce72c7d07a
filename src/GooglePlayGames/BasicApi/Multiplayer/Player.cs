#if (UNITY_ANDROID || (UNITY_IOS && !NO_GPGS) || UNITY_WP8 || UNITY_WSA || UNITY_WSA_10_0)

namespace GooglePlayGames.BasicApi.Multiplayer
{
    /// <summary>
    /// A Player - similar to a Profile except there is no
    /// instance method to retrieve the avatar image.
    /// </summary>
    public class Player : PlayGamesUserProfile
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Player"/> class.
        /// </summary>
        /// <param name="displayName">Display Name of the player.</param>
        /// <param name="playerId">Player Id (as returned by GetIdToken()).</param>
        /// <param name="avatarUrl">URL to the player's high resolution avatar image.</param>
        internal Player(string displayName, string playerId, string avatarUrl)
            : base(displayName, playerId, avatarUrl)
        {
        }
    }
}
#endif // (UNITY_ANDROID || (UNITY_IOS && !NO_GPGS) || UNITY_WP8 || UNITY_WSA || UNITY_WSA_10_0)
