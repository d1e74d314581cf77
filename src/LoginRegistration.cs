/*
 * Runs the login module's launch setup. It publishes a banner-ready event, reads feature toggles
 * and the country code, stores blocked notification categories and a common settings object
 * through AppSettingsHelper, and then publishes UnifiedLoginAppFilesCreated and switches every
 * cached profile field off. When the HPBP login toggle is on, it first decrypts the stored access
 * token and reads its iss claim. If the token comes from another issuer, or cannot be parsed, it
 * exchanges the token at the session management URL and saves the client_id of the returned token.
 * The helpers share the one store created in the constructor, and failures are logged rather than
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;
using System.Windows;
using IXVEVO.Omen.Core.Analytics;
using IXVEVO.Omen.Core.Common.Extensions;
using IXVEVO.Omen.Core.Common.Utilities;
using IXVEVO.Omen.Core.Utilities;
using IXVEVO.Omen.Features.Services.Login.Management.Events;
using IXVEVO.UnifiedLogin.Events;
using IXVEVO.UnifiedLogin.Utilities;
using Prism.Events;
using HpidLogin = IXVEVO.Omen.Core.Utilities.LoginUtilities;
using IXVEVO.UnifiedLogin.Storage;
using System.Net;
using ServerStack = IXVEVO.UnifiedLogin.Utilities.ServerStack;
using HttpRequestHelper = IXVEVO.Omen.Core.Utilities.HttpRequestHelper;
using System.IdentityModel.Tokens.Jwt;

namespace IXVEVO.Omen.Features.Services.Login.Management
{
    public class LoginRegistration
    {
        /// <summary>
        /// Created once per instance and used by both token helpers, for the stored access token,
        /// the exchange URL and the client id.
        /// </summary>
        private readonly IOCCCommonStore _store;
        /// <summary>
        /// Holds the iss claim of the last parsed token that carried one. It stays null when no
        /// such claim was seen, and null counts as a different issuer, so the exchange runs.
        /// </summary>
        private string _issuer;

        public LoginRegistration()
        {
            _store = new OCCCommonStore();
        }

        /// <summary>
        /// An exception anywhere in the outer try skips every later step, including the caching
        /// flags, and only its message is logged.
        /// </summary>
        public async Task RegisterOnLaunch(IFeatureToggle featureToggle, IEventAggregator eventAggregator)
        {
            try
            {
                // Published before any await, so subscribers are told even if a later step throws.
                eventAggregator.GetEvent<LoginBannerReady>().Publish();
                // ConfigureAwait(false) lets the remaining setup continue on a thread-pool thread
                // rather than the caller's context.
                await Analytics.IsEmbargoAsync().ConfigureAwait(false);

                string country = await featureToggle.GetCountryCodeAsync();
                bool isWeChatEnabled = featureToggle.ShouldEnableWeChatIcon();
                this.LogInfo($"WeCHat status being set : {isWeChatEnabled}.");
                bool hpidWeChat = featureToggle.ShouldEnableHPIDWechatLoginForWeb();
                this.LogInfo($"hpidWeChat status being set : {hpidWeChat}.");
                bool hpidWeChatWebview = featureToggle.ShouldEnableHPIDWechatLoginForWebView2();
                this.LogInfo($"hpidWeChatWebview status being set : {hpidWeChatWebview}.");
                bool friendsWidget = featureToggle.ShouldEnableFriendsWidget();
                this.LogInfo($"Friends Toggle being set : {friendsWidget}.");
                // True only when both the in-app notification toggle and the notification-settings
                // toggle are on.
                bool notifications = featureToggle.ShouldEnableInAppNotification() && featureToggle.ShouldEnableNotificationSettingsInUL();
                this.LogInfo($"Notification settings being set : {notifications}.");

                // Its own try, so a failure reading the categories does not abort the rest of the
                // launch setup.
                try
                {
                    string blockedNotificationCategories = string.Empty;
                    List<string> categoriesList = new NotificationHelper().GetBlockedNotificationCategories();

                    // if array is null or empty - sets empty string, if array has values sets the values with ',' seperated
                    if (categoriesList != null && categoriesList.Count > 0)
                    {
                        // For example, ["a", "b"] becomes "a,b".
                        blockedNotificationCategories = string.Join(",", categoriesList);
                    }

                    this.LogInfo($"blockedNotificationCategories : {blockedNotificationCategories}.");
                    AppSettingsHelper.SetBlockedNotificationCategories(blockedNotificationCategories);
                }
                catch (Exception ex)
                {
                    this.LogError($"RegisterOnLaunch : Setting blocked notification categories failed with exception : {ex}");
                }

                ServerStack serverStack = ServerStack.STG;
                // Parsing the name of STG back into the enum yields STG, which becomes the server
                // stack in the common settings.
                Enum.TryParse(serverStack.ToString(), out ServerStack commonSettingsServerStack);

                
                bool SocialShareToggle = featureToggle.ShouldEnableSocialShareIcon();
                bool SocialPlatform = featureToggle.ShouldEnableSocialPlatform();
                bool GameInformation = featureToggle.ShouldEnableGameInformation();
                bool IsDirectCallingEnabled = featureToggle.ShouldEnableDirectCallingVolumeSlider();
                bool IsAppCenterLoggingEnabled = featureToggle.ShouldEnableAppCenterLogging();

                var store = new CommonStore
                {
                    IsSocialShareFeatureToggleEnabled = SocialShareToggle,
                    IsSocialPlatformEnabled = SocialPlatform
                };
                this.LogInfo(@"_store.IsSocialShareFeatureToggleEnabled value : " + SocialShareToggle + ".");
                this.LogInfo(@"_store.IsSocialSharePlatformEnabled value : " + SocialPlatform + ".");
                this.LogInfo(@"featureToggle.ShouldEnableGameInformation value : " + GameInformation + ".");


                // IsOffensiveGamerHandle is reset to false on every launch, and OGHVersionToggle
                // takes the direct-calling volume slider toggle.
                AppSettingsHelper.SetCommonSettings(new CommonSettings
                {
                    ServerStack = commonSettingsServerStack,
                    NotificationSettings = notifications,
                    FriendsToggle = friendsWidget,
                    CountryCode = country,
                    WeChatStatus = isWeChatEnabled,
                    IsOffensiveGamerHandle = false,
                    GameInformationPrivacyToggle = GameInformation,
                    OGHVersionToggle = IsDirectCallingEnabled,
                    VSAppCenterLoggingToggle = IsAppCenterLoggingEnabled,
                    HPIDWeChatWebStatus = hpidWeChat,
                    HPIDWeChatWebView2Status = hpidWeChatWebview,
                });

                Utility.HasUserAcceptedAnyCurrentEula();

                // The token exchange runs synchronously inside this method, so the events below
                // wait for its network call.
                if (featureToggle.ShouldEnableHpbpLogin())
                {
                   IdentifyTokenIssuer(_store.AccessToken);
                }

                // Published only after the settings are written and any token exchange has
                // finished.
                eventAggregator.GetEvent<UnifiedLoginAppFilesCreated>().Publish();

                // Set last, so an exception in any earlier step leaves these flags as they were.
                _store.UserIdCachingEnabled = "cachingOff";
                _store.TokenCachingEnabled = "cachingOff";
                _store.FirstNameCachingEnabled = "cachingOff";
                _store.LastNameCachingEnabled = "cachingOff";
                _store.UserNameCachingEnabled = "cachingOff";
                _store.GamerHandleCachingEnabled = "cachingOff";
                _store.AvatarIdCachingEnabled = "cachingOff";
                _store.AvatarNameCachingEnabled = "cachingOff";
                _store.IdentityProviderCachingEnabled = "cachingOff";
                _store.RefreshTokenCachingEnabled = "cachingOff";


            }
            catch (Exception exception)
            {
                this.LogError("failed: " + exception.Message);
            }
        }
        /// <summary>
        /// Returns false when the decrypted token is empty or an exception occurs. Otherwise it
        /// returns true, even when the exchange was skipped or failed.
        /// </summary>
        private bool IdentifyTokenIssuer(string jwt)
        {

            JwtSecurityTokenHandler handler = new JwtSecurityTokenHandler();
            // Parse the JWT token
            HPIDClientConfig clientConfig = new HPIDClientConfig(HpidLogin.LoginSecC(), true);
            OCCAuthProvider authProvider = new OCCAuthProvider();
            authProvider.GetToken();
            CryptUtil cryptUtil = new CryptUtil();
            byte[] key16Bit = cryptUtil.GetDecrypt16bitKey();
            // The stored token is kept encrypted, so it is decrypted with the key from CryptUtil
            // before any parsing.
            jwt = CryptUtil.ConvertToUnsecureString(cryptUtil.DecrptyDataToSecureString(key16Bit, jwt));
            // A null or empty result stops here, before any network call.
            if (string.IsNullOrEmpty(jwt))
            {
                this.LogInfo("jwt token empty, return false.");
                return false;
            }

            try
            {
                // When the token cannot be read as a JWT, the else branch still attempts the same
                // exchange.
                if (handler.CanReadToken(jwt))
                {
                    JwtSecurityToken token = handler.ReadJwtToken(jwt);
                    foreach (Claim claim in token.Claims)
                    {
                        // The first iss claim wins because of the break.
                        if(claim.Type == "iss")
                        {
                            _issuer = claim.Value;
                            break;
                        }
                    }
                    // A token from the expected issuer ends here with true and no request. Any
                    // other issuer, including null, is exchanged.
                    if (_issuer != "oauth.tokenissuer.example")
                    {
                        // Posts an empty body to the exchange URL, authorised with the current
                        // token of authProvider.
                        HttpRequestBuilder request = clientConfig.HPIDRequestBuidler(_store.SessionManagementTokenExchangeUrl);
                        request.AuthProvider = clientConfig.GetExchangeTokenAuthProvider(authProvider.GetToken());
                        var response = HttpRequestHelper.PostData<IsenTokenExchangeResponse>(request, string.Empty, out HttpStatusCode statuscode);
                        // Only 200 OK counts as success. Any other status is logged once, with no
                        // retry.
                        if (statuscode == HttpStatusCode.OK)
                        {
                            authProvider = new OCCAuthProvider(response.AccessToken, response.RefreshToken);

                            this.LogInfo($"Successfully Exchanged the ISEN token with HPID token, status:{statuscode}.");
                            // The client id is read from the newly issued access token, not from
                            // the one that was decrypted.
                            IdentifyClientId(response.AccessToken);
                        }
                        else
                        {
                            this.LogInfo($"Failed to Exchange the ISEN token with HPID token, status:{statuscode}.");
                        }
                    }
                }
                else
                {
                    // Uses the same exchange steps as the readable-token branch and differs only
                    // in its log text.
                    this.LogInfo("Cannot identify token Issuer. Still Attempt to exchange for HPBP token.");
                    HttpRequestBuilder request = clientConfig.HPIDRequestBuidler(_store.SessionManagementTokenExchangeUrl);
                    request.AuthProvider = clientConfig.GetExchangeTokenAuthProvider(authProvider.GetToken());
                    var response = HttpRequestHelper.PostData<IsenTokenExchangeResponse>(request, string.Empty, out HttpStatusCode statuscode);
                    if (statuscode == HttpStatusCode.OK)
                    {
                        authProvider = new OCCAuthProvider(response.AccessToken, response.RefreshToken);

                        this.LogInfo($"Successfully Exchanged the ISEN token with HPID token, status:{statuscode}.");
                        IdentifyClientId(response.AccessToken);
                    }
                    else
                    {
                        this.LogInfo($"Unknown token Failed to Exchange the ISEN token with HPID token, status:{statuscode}.");
                    }

                }

            }
            catch(Exception ex)
            {
                this.LogError($"Exception: {ex} - IdentifyTokenIssuer: {ex.Message}");
                return false;
            }

            return true;
        }


        /// <summary>
        /// Scans every claim without stopping, so the last client_id claim wins. It yields an empty
        /// string when the token is unreadable, has no such claim, or parsing throws.
        /// </summary>
        private string IdentifyClientId(string jwt)
        {
            this.LogTrace("");
            // Parse the JWT token
            JwtSecurityTokenHandler handler = new JwtSecurityTokenHandler();

            string client_id = "";
            try
            {
                if (handler.CanReadToken(jwt))
                {
                    JwtSecurityToken token = handler.ReadJwtToken(jwt);
                    foreach (Claim claim in token.Claims)
                    {
                        if (claim.Type == "client_id")
                        {
                            client_id = claim.Value;
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                this.LogException(ex);
            }
            // Written to the store even when client_id is empty.
            var result = _store.SetClientId(client_id);
            OMENEventSource.Log.Info(
                $"done writing ClientID to appservice: {client_id} with status:{result}");

            return client_id;
        }
    }
}
