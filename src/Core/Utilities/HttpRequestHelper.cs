using System.Net;
using System.Net.Http;
using Newtonsoft.Json;

namespace IXVEVO.Omen.Core.Utilities
{
    /// <summary>
    /// Sends the program's HTTP requests.
    /// </summary>
    public static class HttpRequestHelper
    {
        /// <summary>
        /// POSTs the data to the builder's address; returns the JSON body read as T for 200 and
        /// default(T) for any other status.
        /// </summary>
        public static T PostData<T>(HttpRequestBuilder builder, string data, out HttpStatusCode statusCode)
        {
            using (HttpClient client = new HttpClient())
            using (HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, builder.Address))
            {
                request.Headers.Authorization = builder.AuthProvider;
                if (!string.IsNullOrEmpty(builder.ClientSecret))
                {
                    request.Headers.Add("client_secret", builder.ClientSecret);
                }
                request.Content = new StringContent(data);
                using (HttpResponseMessage response = client.SendAsync(request).GetAwaiter().GetResult())
                {
                    statusCode = response.StatusCode;
                    return statusCode == HttpStatusCode.OK
                        ? JsonConvert.DeserializeObject<T>(response.Content.ReadAsStringAsync().GetAwaiter().GetResult())
                        : default(T);
                }
            }
        }
    }
}
