using System.Net.Http.Headers;

namespace IXVEVO.Omen.Core.Utilities
{
    /// <summary>
    /// Builds the requests of the sign-in client.
    /// </summary>
    public class HPIDClientConfig
    {
        private readonly string _clientSecret;
        private readonly bool _sendClientSecret;

        public HPIDClientConfig(string clientSecret, bool sendClientSecret)
        {
            _clientSecret = clientSecret;
            _sendClientSecret = sendClientSecret;
        }

        /// <summary>
        /// A request to the given address that carries the client secret when this config sends it.
        /// </summary>
        public HttpRequestBuilder HPIDRequestBuidler(string address)
        {
            return new HttpRequestBuilder(address, _sendClientSecret ? _clientSecret : null);
        }

        /// <summary>
        /// Makes a request carry the given token as a bearer token.
        /// </summary>
        public AuthenticationHeaderValue GetExchangeTokenAuthProvider(string token)
        {
            return new AuthenticationHeaderValue("Bearer", token);
        }
    }

    /// <summary>
    /// The address of a request and what authorizes it.
    /// </summary>
    public class HttpRequestBuilder
    {
        public HttpRequestBuilder(string address, string clientSecret)
        {
            Address = address;
            ClientSecret = clientSecret;
        }

        public string Address { get; }

        public string ClientSecret { get; }

        public AuthenticationHeaderValue AuthProvider { get; set; }
    }
}
