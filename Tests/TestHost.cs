using System.Diagnostics;
using System.Net;
using System.Net.Http.Headers;
using System.Net.Sockets;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Mvc.Testing;
using Newtonsoft.Json.Linq;

// AppConfig and ApiService's token are static, so one host runs at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Product.API.Tests
{
    /// <summary>
    /// The real Program, with the AppConfig URLs pointed at stubs/supplier.py on a free loopback
    /// port; with no supplier arguments, nothing listens there.
    /// </summary>
    public sealed class TestHost : IDisposable
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
        private readonly Process? supplier;
        private readonly WebApplicationFactory<Program> factory;

        public TestHost() : this("Production")
        {
        }

        internal TestHost(string environment, params string[]? supplierArgs)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var url = $"http://127.0.0.1:{port}";
            if (supplierArgs != null)
            {
                supplier = Process.Start(Python("stubs/supplier.py", supplierArgs.Append("--port").Append(port.ToString())));
                WaitForPort(port);
            }
            factory = new WebApplicationFactory<Program>().WithWebHostBuilder(builder =>
            {
                builder.UseEnvironment(environment);
                builder.UseSetting("AppConfig:ApiTokens_BaseUrl", url);
                builder.UseSetting("AppConfig:ApiProductPrices_BaseUrl", url);
            });
        }

        /// <summary>
        /// A user's bearer token from stubs/signin.py.
        /// </summary>
        public static string Token(params string[] roles)
        {
            var info = Python("stubs/signin.py", roles);
            info.RedirectStandardOutput = true;
            using var process = Process.Start(info)!;
            var token = process.StandardOutput.ReadToEnd().Trim();
            process.WaitForExit();
            return token;
        }

        public HttpClient Client(string? token = null)
        {
            var client = factory.CreateClient();
            if (token != null)
            {
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);
            }
            return client;
        }

        /// <summary>
        /// GETs the path as a user with these roles and parses the JSON reply, which must be 200.
        /// </summary>
        public async Task<JObject> Get(string path, params string[] roles)
        {
            using var response = await Client(Token(roles)).GetAsync(path);
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            return JObject.Parse(await response.Content.ReadAsStringAsync());
        }

        public static string[] Ids(JObject reply)
        {
            return reply["data"]!["items"]!.Select(item => (string)item["id"]!).ToArray();
        }

        public void Dispose()
        {
            factory.Dispose();
            supplier?.Kill();
            supplier?.Dispose();
        }

        private static ProcessStartInfo Python(string script, IEnumerable<string> args)
        {
            var info = new ProcessStartInfo("python3") { WorkingDirectory = Root };
            info.ArgumentList.Add(script);
            foreach (var arg in args)
            {
                info.ArgumentList.Add(arg);
            }
            return info;
        }

        private static void WaitForPort(int port)
        {
            for (var tries = 0; ; tries++)
            {
                try
                {
                    using var client = new TcpClient("127.0.0.1", port);
                    return;
                }
                catch (SocketException) when (tries < 100)
                {
                    Thread.Sleep(100);
                }
            }
        }
    }
}
