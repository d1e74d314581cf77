/*
 * Plays the host's part from the command line. It writes the exchange URL and an encrypted access
 * token into the common store, attaches console subscribers to two events, and then awaits the
 * module's launch-time setup with toggles built from the remaining arguments. The store writes and
 * the subscriptions happen before RegisterOnLaunch is called, so both are in place when the setup
 * starts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using IXVEVO.Omen.Core.Common.Utilities;
using IXVEVO.Omen.Core.Utilities;
using IXVEVO.Omen.Features.Services.Login.Management;
using IXVEVO.Omen.Features.Services.Login.Management.Events;
using IXVEVO.UnifiedLogin.Events;
using IXVEVO.UnifiedLogin.Storage;
using Prism.Events;

namespace Example
{
    /// <summary>
    /// Does the host program's part: stores what sign-in would have stored, then starts the
    /// module's launch-time sign-in setup.
    /// Usage: Example.exe exchangeUrl accessToken countryCode [ShouldEnable... ...]
    /// </summary>
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            // LoggingExtensions writes through Trace, so this listener puts those log lines on the
            // console.
            Trace.Listeners.Add(new ConsoleTraceListener());
            new OCCCommonStore().SessionManagementTokenExchangeUrl = args[0];
            // Only the constructor's side effects matter here: it encrypts args[1] with the
            // user-and-machine key, stores it as AccessToken, and stores an encrypted empty
            // refresh token.
            new OCCAuthProvider(args[1], string.Empty);

            // The same aggregator goes to RegisterOnLaunch, and GetEvent keeps one instance per
            // event type, so the module's publishes reach these subscribers, which run on the
            // publishing thread.
            EventAggregator eventAggregator = new EventAggregator();
            eventAggregator.GetEvent<LoginBannerReady>().Subscribe(() => Console.WriteLine("Published: LoginBannerReady"));
            eventAggregator.GetEvent<UnifiedLoginAppFilesCreated>().Subscribe(() => Console.WriteLine("Published: UnifiedLoginAppFilesCreated"));

            // For "Example.exe url tok US ShouldEnableFriendsWidget", the country code is US and
            // only ShouldEnableFriendsWidget returns true.
            await new LoginRegistration().RegisterOnLaunch(new FeatureToggle(args[2], args.Skip(3)), eventAggregator);
        }
    }

    /// <summary>
    /// The host's feature toggles: true for the Should...() named, false for the rest.
    /// </summary>
    public class FeatureToggle : IFeatureToggle
    {
        private readonly string _countryCode;
        private readonly HashSet<string> _enabled;

        public FeatureToggle(string countryCode, IEnumerable<string> enabled)
        {
            _countryCode = countryCode;
            // The set matches names ordinally and case-sensitively and drops duplicates; a name
            // that matches no method is never matched.
            _enabled = new HashSet<string>(enabled);
        }

        public Task<string> GetCountryCodeAsync() => Task.FromResult(_countryCode);
        public bool ShouldEnableWeChatIcon() => _enabled.Contains(nameof(ShouldEnableWeChatIcon));
        public bool ShouldEnableHPIDWechatLoginForWeb() => _enabled.Contains(nameof(ShouldEnableHPIDWechatLoginForWeb));
        public bool ShouldEnableHPIDWechatLoginForWebView2() => _enabled.Contains(nameof(ShouldEnableHPIDWechatLoginForWebView2));
        public bool ShouldEnableFriendsWidget() => _enabled.Contains(nameof(ShouldEnableFriendsWidget));
        public bool ShouldEnableInAppNotification() => _enabled.Contains(nameof(ShouldEnableInAppNotification));
        public bool ShouldEnableNotificationSettingsInUL() => _enabled.Contains(nameof(ShouldEnableNotificationSettingsInUL));
        public bool ShouldEnableSocialShareIcon() => _enabled.Contains(nameof(ShouldEnableSocialShareIcon));
        public bool ShouldEnableSocialPlatform() => _enabled.Contains(nameof(ShouldEnableSocialPlatform));
        public bool ShouldEnableGameInformation() => _enabled.Contains(nameof(ShouldEnableGameInformation));
        public bool ShouldEnableDirectCallingVolumeSlider() => _enabled.Contains(nameof(ShouldEnableDirectCallingVolumeSlider));
        public bool ShouldEnableAppCenterLogging() => _enabled.Contains(nameof(ShouldEnableAppCenterLogging));
        public bool ShouldEnableHpbpLogin() => _enabled.Contains(nameof(ShouldEnableHpbpLogin));
    }
}
