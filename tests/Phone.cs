// Test helper: starts the app from its launcher activity in the Android stand-in, on a fresh device folder,
// against the service replacement, and reads what the service holds for an account.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Android.Host;
using Beezy.MvvmCross.Plugins.SecureStorage.Droid;
using Callera.Core.Model;
using Newtonsoft.Json;
using Xunit;

namespace Callera.Tests
{
    public static class Phone
    {
        static readonly HttpClient _http = new HttpClient();

        /// <summary>A fresh device folder (CALLERA_DEVICE_DIR); credentials, when given, are saved as a returning user's.</summary>
        public static void NewDevice(string email = null, string password = "password1")
        {
            _ = ServiceFixture.Url;
            var dir = Path.Combine(Path.GetTempPath(), "callera-device-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Environment.SetEnvironmentVariable("CALLERA_DEVICE_DIR", dir);
            if (email != null)
            {
                new MvxAndroidProtectedData().Protect("email", email);
                new MvxAndroidProtectedData().Protect("password", password);
            }
        }

        /// <summary>Launches the app on the current device folder and taps through the getting-started screens.</summary>
        public static Device Launch()
        {
            var device = Device.Start(typeof(Callera.Droid.Setup).Assembly);
            for (int i = 0; i < 4; i++)
                device.Tap("btnGetStarted");
            return device;
        }

        /// <summary>A fresh device signed in as the given account, on the WishList screen.</summary>
        public static Device SignedIn(string email, string password = "password1")
        {
            NewDevice(email, password);
            var device = Launch();
            Assert.True(device.WaitFor("WishList"), device.Screen());
            return device;
        }

        /// <summary>Waits for a dialog showing this text and taps its OK button.</summary>
        public static void Ok(Device device, string text)
        {
            Assert.True(device.WaitFor(text), device.Screen());
            device.Tap("ok");
        }

        /// <summary>Adds a card expiring next December to the account, in a POST body as the app sends it.</summary>
        public static MagentoPaymentCardList Card(string email, string pan, string cvv) => Get<MagentoPaymentCardList>("account/paymentcards/add/v1", email,
            body: new Dictionary<string, string> { ["cardNumber"] = pan, ["cardExpiryMonth"] = "12", ["cardExpiryYear"] = (DateTime.UtcNow.Year + 1).ToString(), ["cardCVV"] = cvv });

        /// <summary>What the service answers for this account (GET, or POST of a JSON body; HTTP Basic).</summary>
        public static T Get<T>(string resource, string email, string password = "password1", object body = null)
        {
            var request = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, ServiceFixture.Url + "/" + resource);
            if (body != null)
                request.Content = new StringContent(JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json");
            request.Headers.Authorization = new AuthenticationHeaderValue("Basic", Convert.ToBase64String(Encoding.UTF8.GetBytes(email + ":" + password)));
            var answer = _http.Send(request).Content.ReadAsStringAsync().GetAwaiter().GetResult();
            return JsonConvert.DeserializeObject<T>(answer);
        }
    }
}
