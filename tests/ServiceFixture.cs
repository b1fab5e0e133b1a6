// Starts the shop's service replacement (Stubs.Service) in-process, once for the whole test run, on a free 127.0.0.1 port.
using System;
using System.Linq;
using System.Net.Http;
using System.Runtime.CompilerServices;
using System.Text;
using Callera.Core;
using Callera.Core.Model;
using Microsoft.AspNetCore.Builder;
using Newtonsoft.Json;

namespace Callera.Tests
{
    public static class ServiceFixture
    {
        static readonly Lazy<string> _url = new Lazy<string>(Start);
        static readonly HttpClient _http = new HttpClient();

        // Runs as the test assembly loads, so CALLERA_SERVICE_URL is set before anything reads Constants.ServiceUrl.
        [ModuleInitializer]
        internal static void Init() => _ = _url.Value;

        /// <summary>The app's service URL, http://127.0.0.1:PORT/restservice.php (also in CALLERA_SERVICE_URL).</summary>
        public static string Url => _url.Value;

        /// <summary>The address the service was started on, http://127.0.0.1:PORT.</summary>
        public static string Address => Url.Substring(0, Url.Length - "/restservice.php".Length);

        /// <summary>While true the service drops every connection (the phone has no network).</summary>
        public static volatile bool Offline;

        /// <summary>While set, the service drops the connection of each request to the resource ending so.</summary>
        public static volatile string Drop;

        static string Start()
        {
            var app = Stubs.Service.Program.Build(new[] { "--urls", "http://127.0.0.1:0" });
            app.Use(async (ctx, next) => { if (Offline || (Drop != null && ctx.Request.Path.Value.EndsWith(Drop))) ctx.Abort(); else await next(); });
            app.StartAsync().GetAwaiter().GetResult();
            var url = app.Urls.First().TrimEnd('/') + "/restservice.php";
            Environment.SetEnvironmentVariable("CALLERA_SERVICE_URL", url);
            if (Constants.ServiceUrl != url)
                throw new InvalidOperationException("Constants.ServiceUrl was read before the service started");
            return url;
        }

        /// <summary>Registers a fresh account on the service (passcode none if null) and returns its email; password is "password1".</summary>
        public static string NewAccount(string passcode = "12345", string firstName = "Test", string lastName = "User")
        {
            var email = "t" + Guid.NewGuid().ToString("N") + "@example.com";
            var customer = new MagentoCustomer { Email = email, Password = "password1", FirstName = firstName, LastName = lastName, Town = "Testtown", PassCode = passcode };
            var body = new StringContent(JsonConvert.SerializeObject(customer), Encoding.UTF8, "application/json");
            _http.PostAsync(Url + "/account/register/v1.1", body).GetAwaiter().GetResult().EnsureSuccessStatusCode();
            return email;
        }
    }
}
