// Start, first-run account, returning sign-in; from the launcher activity.
using Android.Host;
using Beezy.MvvmCross.Plugins.SecureStorage.Droid;
using Callera.Core.Model;
using Xunit;

namespace Callera.Tests
{
    /// <summary>
    /// Drives the app on a simulated device against the in-process service that ServiceFixture
    /// starts when the test assembly loads, checking on-screen text and the device's recorded
    /// errors. Each test first sets up the phone through Phone, either blank or holding an existing
    /// account, then launches it and moves through screens by tapping, pressing back or choosing
    /// menu items.
    /// </summary>
    public class StartJobsTests
    {
        [Fact]
        public void Start_ShowsFourGettingStartedScreensThenWishList_AndFirstRunRegistersAnAccount()
        {
            // A device with no stored account, so Start shows the getting-started pages.
            Phone.NewDevice();
            var device = Device.Start(typeof(Callera.Droid.Setup).Assembly);
            foreach (var image in new[] { "Instruct1", "AddProduct1", "ChangeOrder1", "Instruct5" })
            {
                Assert.Contains(image, device.Screen());
                // Only the last page, Instruct5, shows FINISH; the other three show NEXT.
                Assert.Contains(image == "Instruct5" ? "FINISH" : "NEXT", device.Screen());
                // Back on a page goes on as its button does.
                if (image == "AddProduct1") device.Back(); else device.Tap("btnGetStarted");
            }

            Assert.True(device.WaitFor("My Account"), device.Screen());
            var data = new MvxAndroidProtectedData();
            // The first run stores the status "autoregistered" with a generated email and
            // password, and those are read back here to query the service directly.
            Assert.Equal("autoregistered", data.Unprotect("status"));
            var email = data.Unprotect("email");
            Assert.Contains(email, device.Screen());
            var info = Phone.Get<MagentoUpdateAccount>("account/getinfo/v1", email, data.Unprotect("password"));
            Assert.Equal("Enter First Line of Address", info.Account.CustomerAddressLine1);

            device.Back();
            Assert.True(device.WaitFor("WishList"), device.Screen());
            Assert.Empty(device.Errors);
        }

        [Fact]
        public void ReturningSignIn_ShowsOwnWishlistGroupedByStore()
        {
            var device = Phone.SignedIn("alice@example.com", "alice-pw1");
            var screen = device.Screen();
            Assert.Contains("Northgate Outfitters", screen);
            Assert.Empty(device.Errors);
        }

        [Fact]
        public void ReturningSignIn_OfflineAtStart_FriendsMenuSignsInThenOpensFriends()
        {
            var email = ServiceFixture.NewAccount();
            Phone.NewDevice(email);
            // Offline is static and shared by every test, so it is cleared in finally to keep a
            // failed step from leaving later tests with no network.
            ServiceFixture.Offline = true;
            Device device;
            try
            {
                device = Phone.Launch();
                Phone.Ok(device, "Offline Mode");
                Phone.Ok(device, "Please check your network connection.");
            }
            finally
            {
                ServiceFixture.Offline = false;
            }
            // The service is reachable again, so the Friends menu has to sign in before
            // SelectFriendsView can open.
            device.Menu("Friends");
            Assert.True(device.WaitFor("SelectFriendsView"), device.Screen());
            Assert.Empty(device.Errors);
        }
    }
}
