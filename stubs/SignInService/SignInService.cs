// Stand-in for the sign-in service that exchanges session tokens (a plain stand-in, not the
// service): an HTTP listener on 127.0.0.1. A POST whose bearer token reads as a JWT gets 200 with a
// new unsigned access token from oauth.tokenissuer.example, for the same subject and the client id
// that the stand-in was started with, and a new refresh token; anything else gets 401.
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Newtonsoft.Json;

namespace SignInService
{
    /// <summary>
    /// Answers token exchanges at the address it is started with, until it is disposed.
    /// </summary>
    public sealed class TokenExchangeService : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();
        private readonly string _clientId;

        /// <param name="prefix">Where it listens, such as "http://127.0.0.1:5055/".</param>
        public TokenExchangeService(string prefix, string clientId)
        {
            _clientId = clientId;
            _listener.Prefixes.Add(prefix);
            _listener.Start();
            Task.Run(Serve);
        }

        /// <summary>
        /// Starts the stand-in at the address and client id given on the command line.
        /// </summary>
        public static void Main(string[] args)
        {
            using (new TokenExchangeService(args[0], args[1]))
            {
                Console.WriteLine($"Sign-in stand-in listening at {args[0]}");
                Thread.Sleep(Timeout.Infinite);
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await _listener.GetContextAsync();
                }
                catch (Exception) when (!_listener.IsListening)
                {
                    return;
                }
                Answer(context);
            }
        }

        private void Answer(HttpListenerContext context)
        {
            string authorization = context.Request.Headers["Authorization"] ?? string.Empty;
            string token = authorization.StartsWith("Bearer ") ? authorization.Substring("Bearer ".Length) : string.Empty;
            JwtSecurityTokenHandler handler = new JwtSecurityTokenHandler();
            JwtSecurityToken presented = null;
            try
            {
                presented = handler.ReadJwtToken(token);
            }
            catch (ArgumentException)
            {
            }
            string body = string.Empty;
            context.Response.StatusCode = (int)HttpStatusCode.Unauthorized;
            if (context.Request.HttpMethod == "POST" && presented != null)
            {
                JwtPayload payload = new JwtPayload
                {
                    { "iss", "oauth.tokenissuer.example" },
                    { "sub", presented.Subject },
                    { "client_id", _clientId },
                };
                body = JsonConvert.SerializeObject(new
                {
                    access_token = handler.WriteToken(new JwtSecurityToken(new JwtHeader(), payload)),
                    refresh_token = Guid.NewGuid().ToString("N"),
                });
                context.Response.StatusCode = (int)HttpStatusCode.OK;
                context.Response.ContentType = "application/json";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }
    }
}
