namespace IXVEVO.UnifiedLogin.Utilities
{
    /// <summary>
    /// The sign-in service stack that the program works against.
    /// </summary>
    public enum ServerStack
    {
        STG
    }

    /// <summary>
    /// Settings that the launch-time sign-in setup shares with the rest of the program.
    /// </summary>
    public class CommonSettings
    {
        public ServerStack ServerStack { get; set; }
        public bool NotificationSettings { get; set; }
        public bool FriendsToggle { get; set; }
        public string CountryCode { get; set; }
        public bool WeChatStatus { get; set; }
        public bool IsOffensiveGamerHandle { get; set; }
        public bool GameInformationPrivacyToggle { get; set; }
        public bool OGHVersionToggle { get; set; }
        public bool VSAppCenterLoggingToggle { get; set; }
        public bool HPIDWeChatWebStatus { get; set; }
        public bool HPIDWeChatWebView2Status { get; set; }
    }
}
