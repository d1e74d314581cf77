namespace IXVEVO.UnifiedLogin.Storage
{
    /// <summary>
    /// The stored session and its settings.
    /// </summary>
    public interface IOCCCommonStore
    {
        /// <summary>
        /// The session access token, encrypted.
        /// </summary>
        string AccessToken { get; set; }

        /// <summary>
        /// Where the session token exchange is posted.
        /// </summary>
        string SessionManagementTokenExchangeUrl { get; set; }

        string UserIdCachingEnabled { get; set; }
        string TokenCachingEnabled { get; set; }
        string FirstNameCachingEnabled { get; set; }
        string LastNameCachingEnabled { get; set; }
        string UserNameCachingEnabled { get; set; }
        string GamerHandleCachingEnabled { get; set; }
        string AvatarIdCachingEnabled { get; set; }
        string AvatarNameCachingEnabled { get; set; }
        string IdentityProviderCachingEnabled { get; set; }
        string RefreshTokenCachingEnabled { get; set; }

        /// <summary>
        /// Stores the client id; returns whether it was stored.
        /// </summary>
        bool SetClientId(string clientId);
    }
}
