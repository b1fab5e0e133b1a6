// Sign in, reset password, register; from the Login screen a signed-out person reaches by removing a wishlist item.
using Android.Host;
using Beezy.MvvmCross.Plugins.SecureStorage.Droid;
using Callera.Core.Model;
using Xunit;

namespace Callera.Tests
{
    /// <summary>
    /// Every test starts from a new device folder through Phone.SignedIn, so credentials saved in
    /// one test never carry over to the next.
    /// </summary>
    public class LoginJobsTests
    {
        // Signs in as alice, logs out from My Account, then taps Remove on a wishlist item and chooses "Sign in".
        static Device LoginScreen()
        {
            var device = Phone.SignedIn("alice@example.com", "alice-pw1");
            device.Menu("miMyAccount");
            Assert.True(device.WaitFor("Log out"), device.Screen());
            // After logging out, the test still taps Remove, so the wishlist items are expected to
            // stay on screen. The ok on the refusal dialog is what opens LoginView.
            device.Tap("Log out");
            device.Tap("Remove");
            Assert.Contains("Please sign in to edit your wishlist.", device.Screen());
            device.Tap("ok");
            Assert.True(device.WaitFor("LoginView"), device.Screen());
            return device;
        }

        [Fact]
        public void SignIn_ChecksFields_RefusesWrongPassword_KeepsRightOnesAndCloses()
        {
            var device = LoginScreen();
            // Reads the same protected store that the app writes for this device folder. The
            // device started with saved credentials, so null here shows that logout cleared them.
            var data = new MvxAndroidProtectedData();
            Assert.Null(data.Unprotect("email"));

            // Submitting with both fields empty shows both field messages together, not only the
            // first.
            device.Tap("Log in");
            var screen = device.Screen();
            Assert.Contains("Please enter your email", screen);
            Assert.Contains("Please enter your password", screen);

            // An address ending at "@example" is refused by the screen's own check, before any
            // request is sent.
            device.Type("(Email)", "alice@example");
            device.Tap("Log in");
            Assert.Contains("Your email is invalid", device.Screen());

            // A valid email with no password: the check stops it, so no "incorrect" answer comes back.
            device.Type("alice@example", "alice@example.com");
            device.Tap("Log in");
            screen = device.Screen();
            Assert.DoesNotContain("Your email is invalid", screen);
            Assert.Contains("Please enter your password", screen);
            Assert.DoesNotContain("(dialog)", screen);

            device.Type("(Password)", "wrong-pw");
            device.Tap("Log in");
            // A wrong password gets through the local checks and comes back from the service as a
            // dialog. The screen stays on LoginView and nothing is saved.
            Phone.Ok(device, "(dialog) Email or password incorrect");
            Assert.Contains("LoginView", device.Screen());
            Assert.Null(data.Unprotect("email"));

            device.Type("wrong-pw", "alice-pw1");
            device.Tap("Log in");
            Assert.True(device.WaitFor("WishList"), device.Screen());
            Assert.DoesNotContain("LoginView", device.Screen());
            // Only a successful sign-in writes the email and the password to protected storage.
            Assert.Equal("alice@example.com", data.Unprotect("email"));
            Assert.Equal("alice-pw1", data.Unprotect("password"));
            // Each test in this file ends by requiring device.Errors to be empty.
            Assert.Empty(device.Errors);
        }

        [Fact]
        public void ResetPassword_ChecksEmail_SetsNewPasswordOnService()
        {
            // A separate fresh account is reset, so the account used to reach the login screen
            // keeps its password.
            var email = ServiceFixture.NewAccount();
            var device = LoginScreen();

            device.Tap("Forgot password");
            Assert.Contains("Please enter your email", device.Screen());
            device.Type("(Email)", "nobody");
            device.Tap("Forgot password");
            Assert.Contains("Your email is invalid", device.Screen());
            Assert.DoesNotContain("(dialog)", device.Screen());
            // Before the reset the service still accepts this account's default password, which
            // the non-null answer shows.
            Assert.NotNull(Phone.Get<MagentoUpdateAccount>("account/getinfo/v1", email));

            device.Type("nobody", email);
            device.Tap("Forgot password");
            Assert.Contains("Please check your email inbox", device.Screen());
            Phone.Ok(device, "(dialog) New password sent");
            Assert.True(device.WaitFor("WishList"), device.Screen());
            Assert.DoesNotContain("LoginView", device.Screen());
            // The old password no longer signs in (401, empty body).
            Assert.Null(Phone.Get<MagentoUpdateAccount>("account/getinfo/v1", email));
            Assert.Empty(device.Errors);
        }

        [Fact]
        public void Register_ChecksEachField_RefusesEmailInUse_KeepsCredentialsAndClosesBothScreens()
        {
            var device = LoginScreen();
            device.Tap("Register");
            Assert.True(device.WaitFor("RegisterView"), device.Screen());

            // An empty submit shows four messages. A single name message covers both first and
            // last name.
            device.Tap("Register");
            var screen = device.Screen();
            foreach (var m in new[] { "Please enter your email", "Please enter your password", "Please enter your name", "Please enter your town" })
                Assert.Contains(m, screen);

            // Malformed email, short password, first name but no last name, town given: each failing rule shows, nothing is sent.
            device.Type("(Email)", "alice@example.com");
            device.Type("(Password)", "short");
            device.Type("(First name)", "Nina");
            device.Type("(Town)", "York");
            device.Tap("Register");
            screen = device.Screen();
            // The name message stays while only the first name is given. The town message is gone
            // once a town is typed.
            Assert.Contains("Password must be at least 8 characters", screen);
            Assert.Contains("Please enter your name", screen);
            Assert.DoesNotContain("Please enter your town", screen);
            Assert.DoesNotContain("(dialog)", screen);

            device.Type("short", "password1");
            device.Type("(Last name)", "New");
            device.Tap("Register");
            // An email already in use ends in a dialog, and RegisterView stays open afterwards.
            Phone.Ok(device, "(dialog) You already have an account!");
            Assert.Contains("RegisterView", device.Screen());

            device.Type("alice@example.com", "nina@example");
            device.Tap("Register");
            Assert.Contains("Your email is invalid", device.Screen());

            // A GUID-based address is new on every run, so the service cannot refuse it as already
            // in use.
            var email = "n" + System.Guid.NewGuid().ToString("N") + "@example.com";
            device.Type("nina@example", email);
            device.Tap("Register");
            Phone.Ok(device, "(dialog) Registration complete");
            Assert.True(device.WaitFor("WishList"), device.Screen());
            screen = device.Screen();
            // A successful registration closes RegisterView and the LoginView beneath it,
            // returning to WishList.
            Assert.DoesNotContain("RegisterView", screen);
            Assert.DoesNotContain("LoginView", screen);

            var data = new MvxAndroidProtectedData();
            Assert.Equal(email, data.Unprotect("email"));
            Assert.Equal("password1", data.Unprotect("password"));
            // Checks what the service stored from the form. The town field ends up in the second
            // address line.
            var info = Phone.Get<MagentoUpdateAccount>("account/getinfo/v1", email);
            Assert.Equal("Nina", info.Account.CustomerFirstName);
            Assert.Equal("York", info.Account.CustomerAddressLine2);
            Assert.Empty(device.Errors);
        }
    }
}
