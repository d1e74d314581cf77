using Newtonsoft.Json;

namespace IXVEVO.Omen.Core.Utilities
{
    /// <summary>
    /// The sign-in service's answer to a token exchange.
    /// </summary>
    public class IsenTokenExchangeResponse
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
    }
}
