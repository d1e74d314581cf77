using IXVEVO.Omen.Core.Common.Utilities;
using IXVEVO.UnifiedLogin.Storage;

namespace IXVEVO.Omen.Core.Utilities
{
    /// <summary>
    /// The stored sign-in session. Its tokens are kept encrypted in the store.
    /// </summary>
    public class OCCAuthProvider
    {
        private readonly CryptUtil _cryptUtil = new CryptUtil();
        private readonly string _accessToken;

        /// <summary>
        /// Reads the stored session.
        /// </summary>
        public OCCAuthProvider()
        {
            _accessToken = new OCCCommonStore().AccessToken;
        }

        /// <summary>
        /// Stores the given session.
        /// </summary>
        public OCCAuthProvider(string accessToken, string refreshToken)
        {
            byte[] key = _cryptUtil.GetDecrypt16bitKey();
            _accessToken = _cryptUtil.EncryptData(key, accessToken);
            new OCCCommonStore().AccessToken = _accessToken;
            CommonStore.Write("RefreshToken", _cryptUtil.EncryptData(key, refreshToken));
        }

        /// <summary>
        /// The session's access token, decrypted.
        /// </summary>
        public string GetToken()
        {
            return CryptUtil.ConvertToUnsecureString(_cryptUtil.DecrptyDataToSecureString(_cryptUtil.GetDecrypt16bitKey(), _accessToken));
        }
    }
}
