using System.Threading.Tasks;

namespace IXVEVO.Omen.Core.Common.Utilities
{
    /// <summary>
    /// The program's feature toggles; the host implements it and hands it to the module.
    /// </summary>
    public interface IFeatureToggle
    {
        Task<string> GetCountryCodeAsync();
        bool ShouldEnableWeChatIcon();
        bool ShouldEnableHPIDWechatLoginForWeb();
        bool ShouldEnableHPIDWechatLoginForWebView2();
        bool ShouldEnableFriendsWidget();
        bool ShouldEnableInAppNotification();
        bool ShouldEnableNotificationSettingsInUL();
        bool ShouldEnableSocialShareIcon();
        bool ShouldEnableSocialPlatform();
        bool ShouldEnableGameInformation();
        bool ShouldEnableDirectCallingVolumeSlider();
        bool ShouldEnableAppCenterLogging();
        bool ShouldEnableHpbpLogin();
    }
}
