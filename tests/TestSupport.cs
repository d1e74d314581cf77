using System.IdentityModel.Tokens.Jwt;
using System.IO;
using System.Net;
using System.Net.Sockets;
using IXVEVO.UnifiedLogin.Storage;
using Xunit;

// The tests share the program's one store folder, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    internal static class TestSupport
    {
        /// <summary>
        /// Empties the common store.
        /// </summary>
        public static void ClearStore()
        {
            if (Directory.Exists(CommonStore.Folder))
            {
                Directory.Delete(CommonStore.Folder, true);
            }
        }

        /// <summary>
        /// An unsigned JWT that carries the given claims.
        /// </summary>
        public static string Jwt(JwtPayload payload)
        {
            return new JwtSecurityTokenHandler().WriteToken(new JwtSecurityToken(new JwtHeader(), payload));
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }
    }
}
