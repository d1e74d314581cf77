/*
 * Maps each session setting onto its own file in the common store, keyed by the property name.
 * Every get reads the disk and every set overwrites the file at once. A setting that was never
 * written reads as an empty string.
 */
namespace IXVEVO.UnifiedLogin.Storage
{
    /// <summary>
    /// The stored session and its settings, each under a key of the common store.
    /// </summary>
    public class OCCCommonStore : CommonStore, IOCCCommonStore
    {
        /// <summary>
        /// Holds the already encrypted text that OCCAuthProvider writes; no encryption or
        /// decryption happens here.
        /// </summary>
        public string AccessToken { get => Read(nameof(AccessToken)); set => Write(nameof(AccessToken), value); }
        public string SessionManagementTokenExchangeUrl { get => Read(nameof(SessionManagementTokenExchangeUrl)); set => Write(nameof(SessionManagementTokenExchangeUrl), value); }
        /// <summary>
        /// The caching flags are free strings returned exactly as written, so "True" and "true"
        /// stay different values.
        /// </summary>
        public string UserIdCachingEnabled { get => Read(nameof(UserIdCachingEnabled)); set => Write(nameof(UserIdCachingEnabled), value); }
        public string TokenCachingEnabled { get => Read(nameof(TokenCachingEnabled)); set => Write(nameof(TokenCachingEnabled), value); }
        public string FirstNameCachingEnabled { get => Read(nameof(FirstNameCachingEnabled)); set => Write(nameof(FirstNameCachingEnabled), value); }
        public string LastNameCachingEnabled { get => Read(nameof(LastNameCachingEnabled)); set => Write(nameof(LastNameCachingEnabled), value); }
        public string UserNameCachingEnabled { get => Read(nameof(UserNameCachingEnabled)); set => Write(nameof(UserNameCachingEnabled), value); }
        public string GamerHandleCachingEnabled { get => Read(nameof(GamerHandleCachingEnabled)); set => Write(nameof(GamerHandleCachingEnabled), value); }
        public string AvatarIdCachingEnabled { get => Read(nameof(AvatarIdCachingEnabled)); set => Write(nameof(AvatarIdCachingEnabled), value); }
        public string AvatarNameCachingEnabled { get => Read(nameof(AvatarNameCachingEnabled)); set => Write(nameof(AvatarNameCachingEnabled), value); }
        public string IdentityProviderCachingEnabled { get => Read(nameof(IdentityProviderCachingEnabled)); set => Write(nameof(IdentityProviderCachingEnabled), value); }
        public string RefreshTokenCachingEnabled { get => Read(nameof(RefreshTokenCachingEnabled)); set => Write(nameof(RefreshTokenCachingEnabled), value); }

        public bool SetClientId(string clientId)
        {
            // Write stores null as an empty string, so SetClientId(null) writes "" and the
            // read-back then returns false.
            Write("ClientId", clientId);
            // The result is true only when the file reads back exactly the given id, by ordinal
            // comparison.
            return Read("ClientId") == clientId;
        }
    }
}
