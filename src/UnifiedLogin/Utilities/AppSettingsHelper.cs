using IXVEVO.Omen.Core.Utilities;
using IXVEVO.UnifiedLogin.Storage;
using Newtonsoft.Json;

namespace IXVEVO.UnifiedLogin.Utilities
{
    /// <summary>
    /// Reads and writes the shared settings in the common store.
    /// </summary>
    public class AppSettingsHelper
    {
        public const string BlockedNotificationCategoriesKey = "AppSettings.BlockedNotificationCategories";
        public const string CommonSettingsKey = "AppSettings.CommonSettings";

        /// <summary>
        /// Stores the blocked notification categories, comma separated.
        /// </summary>
        public static void SetBlockedNotificationCategories(string categories)
        {
            CommonStore.Write(BlockedNotificationCategoriesKey, categories);
        }

        /// <summary>
        /// Stores all the common settings, as JSON.
        /// </summary>
        public static void SetCommonSettings(CommonSettings settings)
        {
            CommonStore.Write(CommonSettingsKey, JsonConvert.SerializeObject(settings));
        }

        /// <summary>
        /// The stored session tokens, decrypted.
        /// </summary>
        public SessionTokens GetSessionTokens()
        {
            return new SessionTokens { AccessToken = new OCCAuthProvider().GetToken() };
        }
    }

    /// <summary>
    /// The tokens of the stored session.
    /// </summary>
    public class SessionTokens
    {
        public string AccessToken { get; set; }
    }
}
