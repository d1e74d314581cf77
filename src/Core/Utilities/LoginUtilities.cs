using IXVEVO.UnifiedLogin.Storage;

namespace IXVEVO.Omen.Core.Utilities
{
    /// <summary>
    /// What the sign-in client needs.
    /// </summary>
    public static class LoginUtilities
    {
        /// <summary>
        /// The sign-in client's secret, as the store holds it.
        /// </summary>
        public static string LoginSecC()
        {
            return CommonStore.Read("LoginClientSecret");
        }
    }
}
