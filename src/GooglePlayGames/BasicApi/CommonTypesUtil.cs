#if (UNITY_ANDROID || (UNITY_IOS && !NO_GPGS) || UNITY_WP8 || UNITY_WSA || UNITY_WSA_10_0)
namespace GooglePlayGames.BasicApi
{
    /// <summary>
    /// Utility class for the ResponseStatus enumeration.
    /// </summary>
    public class CommonTypesUtil
    {
        /// <summary>
        /// Returns whether the specified status code is a success code
        /// (<see cref="GooglePlayGames.BasicApi.ResponseStatus.Success"/>
        /// or <see cref="GooglePlayGames.BasicApi.ResponseStatus.SuccessWithStale"/>
        /// </summary>
        /// <returns>True if the status indicates valid and
        /// complete data.</returns>
        /// <param name="status">Status code being examined.</param>
        public static bool StatusIsSuccess(ResponseStatus status)
        {
            return (int)status > 0;
        }
    }
}
#endif // (UNITY_ANDROID || (UNITY_IOS && !NO_GPGS) || UNITY_WP8 || UNITY_WSA || UNITY_WSA_10_0)
