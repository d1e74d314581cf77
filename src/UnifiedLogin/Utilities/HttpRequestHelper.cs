using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;

namespace IXVEVO.UnifiedLogin.Utilities
{
    /// <summary>
    /// Reads what the session tokens carry.
    /// </summary>
    public static class HttpRequestHelper
    {
        /// <summary>
        /// The sign-in type in the token's "idp" claim; empty for an empty or unreadable token, or
        /// one without it.
        /// </summary>
        public static string IdentifyIDP(string accessToken)
        {
            JwtSecurityTokenHandler handler = new JwtSecurityTokenHandler();
            if (!handler.CanReadToken(accessToken))
            {
                return string.Empty;
            }
            try
            {
                return handler.ReadJwtToken(accessToken).Claims.FirstOrDefault(claim => claim.Type == "idp")?.Value ?? string.Empty;
            }
            catch (ArgumentException)
            {
                return string.Empty;
            }
        }
    }
}
