/*
 * Runs LoginRegistration.RegisterOnLaunch with country US and named toggles, then reads the
 * results back from CommonStore, OCCCommonStore and OCCAuthProvider. Each test records the
 * LoginBannerReady and UnifiedLoginAppFilesCreated publications in order and captures Trace
 * output, so it can assert on logged messages. The token-exchange tests start a
 * TokenExchangeService on a loopback port and point the stored exchange URL at it before
 * launching.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Threading.Tasks;
using Example;
using IXVEVO.Omen.Core.Common.Utilities;
using IXVEVO.Omen.Core.Utilities;
using IXVEVO.Omen.Features.Services.Login.Management;
using IXVEVO.Omen.Features.Services.Login.Management.Events;
using IXVEVO.UnifiedLogin.Events;
using IXVEVO.UnifiedLogin.Storage;
using IXVEVO.UnifiedLogin.Utilities;
using Newtonsoft.Json;
using Prism.Events;
using SignInService;
using Xunit;

namespace Tests
{
    public class LoginRegistrationTests : IDisposable
    {
        private readonly StringWriter _log = new StringWriter();
        private readonly TextWriterTraceListener _listener;
        private readonly EventAggregator _eventAggregator = new EventAggregator();
        /// <summary>
        /// Holds event names in publish order, and the tests compare it as an exact sequence, so a
        /// reordered or repeated event fails.
        /// </summary>
        private readonly List<string> _published = new List<string>();

        /// <summary>
        /// xUnit builds a new instance for each test, so the store is emptied and the subscriptions
        /// are made before every test.
        /// </summary>
        public LoginRegistrationTests()
        {
            TestSupport.ClearStore();
            _listener = new TextWriterTraceListener(_log);
            Trace.Listeners.Add(_listener);
            _eventAggregator.GetEvent<LoginBannerReady>().Subscribe(() => _published.Add(nameof(LoginBannerReady)));
            _eventAggregator.GetEvent<UnifiedLoginAppFilesCreated>().Subscribe(() => _published.Add(nameof(UnifiedLoginAppFilesCreated)));
        }

        /// <summary>
        /// Trace.Listeners is process-wide, so without this an earlier test's listener would keep
        /// writing into its old StringWriter.
        /// </summary>
        public void Dispose()
        {
            Trace.Listeners.Remove(_listener);
        }

        [Fact]
        public async Task LaunchStoresTheSettingsAndTurnsCachingOff()
        {
            // The categories are stored newline-separated, and the launch is expected to copy them
            // comma-separated under another key, so "Friends\nGames" becomes "Friends,Games".
            CommonStore.Write(NotificationHelper.BlockedCategoriesKey, "Friends\nGames");

            await Launch("ShouldEnableWeChatIcon", "ShouldEnableInAppNotification", "ShouldEnableNotificationSettingsInUL", "ShouldEnableDirectCallingVolumeSlider", "ShouldEnableSocialShareIcon");

            CommonSettings settings = JsonConvert.DeserializeObject<CommonSettings>(CommonStore.Read(AppSettingsHelper.CommonSettingsKey));
            Assert.Equal(ServerStack.STG, settings.ServerStack);
            Assert.Equal("US", settings.CountryCode);
            Assert.True(settings.WeChatStatus);
            Assert.True(settings.NotificationSettings);
            Assert.True(settings.OGHVersionToggle);
            Assert.False(settings.FriendsToggle);
            Assert.False(settings.IsOffensiveGamerHandle);
            Assert.Equal("Friends,Games", CommonStore.Read(AppSettingsHelper.BlockedNotificationCategoriesKey));
            Assert.True(new CommonStore().IsSocialShareFeatureToggleEnabled);
            Assert.False(new CommonStore().IsSocialPlatformEnabled);
            Assert.All(CachingFlags(), flag => Assert.Equal("cachingOff", flag));
            // Both events, with the banner first, show that the launch ran through to its last
            // step.
            Assert.Equal(new[] { nameof(LoginBannerReady), nameof(UnifiedLoginAppFilesCreated) }, _published);
        }

        [Fact]
        public async Task AFailingStepLeavesTheLaterStepsUndone()
        {
            // An access token in this form makes a launch step fail, after which only
            // LoginBannerReady is published.
            new OCCCommonStore().AccessToken = "not encrypted";

            await Launch("ShouldEnableHpbpLogin");

            Assert.Equal(new[] { nameof(LoginBannerReady) }, _published);
            // Empty rather than cachingOff shows that the caching step never ran.
            Assert.All(CachingFlags(), flag => Assert.Equal(string.Empty, flag));
        }

        [Fact]
        public async Task ATokenFromAnotherIssuerIsExchanged()
        {
            // The issuer differs from oauth.tokenissuer.example, so the token is exchanged, and
            // the stored replacement keeps subject player-1.
            await LaunchAgainstSignInService(TestSupport.Jwt(new JwtPayload { { "iss", "isen.example" }, { "sub", "player-1" } }));

            // Matches the client id the service was built with.
            Assert.Equal("test-client", CommonStore.Read("ClientId"));
            JwtSecurityToken stored = new JwtSecurityTokenHandler().ReadJwtToken(new OCCAuthProvider().GetToken());
            Assert.Equal("oauth.tokenissuer.example", stored.Issuer);
            Assert.Equal("player-1", stored.Subject);
        }

        [Fact]
        public async Task ATokenFromTheExpectedIssuerIsNotPosted()
        {
            // This issuer is the one exchanged tokens carry, so no request is made, ClientId stays
            // empty and the token is kept as it was.
            string token = TestSupport.Jwt(new JwtPayload { { "iss", "oauth.tokenissuer.example" } });

            await LaunchAgainstSignInService(token);

            Assert.DoesNotContain("Exchange", _log.ToString());
            Assert.Equal(string.Empty, CommonStore.Read("ClientId"));
            Assert.Equal(token, new OCCAuthProvider().GetToken());
        }

        [Fact]
        public async Task ATokenThatIsNotAJwtIsPostedAndRefused()
        {
            // A token that is not a JWT is still posted, and the Unauthorized reply is logged
            // while the original token is kept.
            await LaunchAgainstSignInService("not-a-jwt");

            Assert.Contains("Failed to Exchange the ISEN token with HPID token, status:Unauthorized", _log.ToString());
            Assert.Equal(string.Empty, CommonStore.Read("ClientId"));
            Assert.Equal("not-a-jwt", new OCCAuthProvider().GetToken());
        }

        private Task Launch(params string[] toggles)
        {
            // FeatureToggle receives country US, which the first test expects back as CountryCode.
            return new LoginRegistration().RegisterOnLaunch(new FeatureToggle("US", toggles), _eventAggregator);
        }

        /// <summary>
        /// Stores the session as sign-in does, then launches with the exchange on, against the
        /// sign-in stand-in.
        /// </summary>
        private async Task LaunchAgainstSignInService(string accessToken)
        {
            // The trailing slash lets the exchange URL be built by appending token/exchange.
            string address = $"http://127.0.0.1:{TestSupport.FreePort()}/";
            // The service listens only inside this block, and the launch is awaited before the
            // service is disposed.
            using (new TokenExchangeService(address, "test-client"))
            {
                new OCCCommonStore().SessionManagementTokenExchangeUrl = address + "token/exchange";
                // The instance is discarded; it is built only to store the access and refresh
                // tokens that GetToken later returns.
                new OCCAuthProvider(accessToken, "refresh");
                await Launch("ShouldEnableHpbpLogin");
            }
            // Every exchange test requires the launch to reach the app-files step, whether the
            // exchange succeeded, was skipped or was refused.
            Assert.Contains(nameof(UnifiedLoginAppFilesCreated), _published);
        }

        /// <summary>
        /// Reads all ten caching flags from a new store instance, so the values come from storage
        /// rather than from an object the launch held.
        /// </summary>
        private static string[] CachingFlags()
        {
            IOCCCommonStore store = new OCCCommonStore();
            return new[]
            {
                store.UserIdCachingEnabled, store.TokenCachingEnabled, store.FirstNameCachingEnabled, store.LastNameCachingEnabled,
                store.UserNameCachingEnabled, store.GamerHandleCachingEnabled, store.AvatarIdCachingEnabled, store.AvatarNameCachingEnabled,
                store.IdentityProviderCachingEnabled, store.RefreshTokenCachingEnabled,
            };
        }
    }
}
