// My account, my transactions, wishlist items, friends, add a friend; from the launcher activity.
using System;
using System.Linq;
using Android.Host;
using Beezy.MvvmCross.Plugins.SecureStorage.Droid;
using Callera.Core.Model;
using Xunit;

namespace Callera.Tests
{
    /// <summary>
    /// Drives the Android app through its account screens, then checks both what the screen shows
    /// and what the shop service holds afterwards. Most tests first build their data on the service
    /// with Phone.Get calls (new accounts from ServiceFixture.NewAccount, wishlist adds,
    /// friendships), then sign a device in and work it by menu names, taps, typed text and WaitFor
    /// on the screen dump. Where a load is meant to fail, ServiceFixture.Drop is set to that
    /// resource around the one action and cleared straight after, and the test expects the app's
    /// error dialog. Every test ends by asserting that the device logged no errors.
    /// </summary>
    public class AccountJobsTests
    {
        /// <summary>
        /// Swaps the argument order of Phone.Get so that callers name the account first; no
        /// password is passed.
        /// </summary>
        static T Call<T>(string email, string resource) => Phone.Get<T>(resource, email);

        /// <summary>
        /// Returns only the friends' emails, in the order the service lists them; callers that need
        /// no fixed order sort both sides first.
        /// </summary>
        static string[] Friends(string email) => Call<MagentoFriendsList>(email, "friends/getfriends/v1").Friends.Select(f => f.FriendEmail).ToArray();

        // The number of the first view showing text below the row showing row, as a target.
        static string Below(Device device, string row, string text)
        {
            // Screen lines have the form "[n] label". SkipWhile keeps the row line itself, so the
            // search for text starts on that line; First throws if no line from there on holds
            // text.
            var line = device.Screen().Split('\n').SkipWhile(r => !r.Contains(row)).First(r => r.Contains(text)).Trim();
            // Takes what lies between the leading bracket and the first ']', so "[42] Remove"
            // gives "42"; the trimmed line must start with the bracket.
            return line.Substring(1, line.IndexOf(']') - 1);
        }

        /// <summary>
        /// A fresh device launches straight into My Account with an account the app made itself;
        /// the test reads that account's email and password back from protected storage so it can
        /// query the service as the same account.
        /// </summary>
        [Fact]
        public void MyAccount_ShowsDetails_SaveChangesServiceAndLiftsAutoregistered_LogOutClearsSignIn()
        {
            Phone.NewDevice();
            var device = Phone.Launch();
            Assert.True(device.WaitFor("My Account"), device.Screen());
            device.Back();
            var data = new MvxAndroidProtectedData();
            string email = data.Unprotect("email"), password = data.Unprotect("password");

            // Until the details are filled in, Friends is refused with a prompt and the friends
            // screen never opens.
            device.Menu("Friends");
            Phone.Ok(device, "Please complete your account details.");
            Assert.DoesNotContain("Friends", device.Top.GetType().Name);

            device.Menu("My account");
            Assert.True(device.WaitFor("Enter First Line of Address"), device.Screen());
            Assert.Contains(email, device.Screen());
            device.Type("Your First Name", "Ann");
            device.Type("Your Last Name", "Other");
            device.Type("Enter First Line of Address", "7 High Street");
            device.Type("Phone number", "0113 000 0000");
            device.Tap("Save");
            Phone.Ok(device, "Your details have been saved.");
            // The saved details must have reached the service, not just the screen; this call also
            // passes the stored password.
            var info = Phone.Get<MagentoUpdateAccount>("account/getinfo/v1", email, password).Account;
            Assert.Equal(("Ann", "Other", "7 High Street", "0113 000 0000"), (info.CustomerFirstName, info.CustomerLastName, info.CustomerAddressLine1, info.CustomerPhone));
            // Saving also clears the stored "status" entry, and from then on Friends opens
            // normally.
            Assert.Null(data.Unprotect("status"));
            device.Back();
            device.Menu("Friends");
            Assert.True(device.WaitFor("SelectFriendsView"), device.Screen());
            device.Back();

            device.Menu("My account");
            Assert.True(device.WaitFor("7 High Street"), device.Screen());
            // Logging out returns to the menu and removes both stored credentials.
            device.Tap("Log out");
            Assert.True(device.WaitFor("(menu) miMyAccount"), device.Screen());
            Assert.Null(data.Unprotect("email"));
            Assert.Null(data.Unprotect("password"));
            Assert.Empty(device.Errors);
        }

        /// <summary>
        /// One card payment for product 7, made straight on the service, must show in My
        /// transactions under its id, its store name and the total 53.94.
        /// </summary>
        [Fact]
        public void MyTransactions_ListsTheAccountsPastPayments()
        {
            var email = ServiceFixture.NewAccount();
            var cards = Phone.Card(email, "4111111111111111", "123");
            Call<MagentoQuote>(email, "cart/add/v1?productId=7&colour=Indigo&size=32R&quantity=1");
            var paid = Call<MagentoPaymentResponse>(email, "paymentprocessing/submit/v1?cardId=" + cards.Cards[0].Id);
            Assert.NotNull(paid.Id);

            var device = Phone.SignedIn(email);
            device.Menu("My account");
            Assert.True(device.WaitFor(email), device.Screen());
            device.Tap("My transactions");
            Assert.True(device.WaitFor(paid.Id), device.Screen());
            var screen = device.Screen();
            Assert.Contains("The Denim Depot", screen);
            Assert.Contains("53.94", screen);
            Assert.Empty(device.Errors);
        }

        /// <summary>
        /// Products 1 and 2 are added on either side of 7, yet the screen must group them under a
        /// single Northgate Outfitters header, with each store's items below it.
        /// </summary>
        [Fact]
        public void WishlistItems_GroupedByStore_TapOpensProduct_RemoveTakesItOff()
        {
            var email = ServiceFixture.NewAccount();
            foreach (var id in new[] { 1, 7, 2 })
                Call<MagentoWishList>(email, "wishlist/add/v1.1?productId=" + id);

            var device = Phone.SignedIn(email);
            Assert.True(device.WaitFor("Slim Jeans"), device.Screen());
            var rows = device.Screen().Split('\n');
            // Gives -1 for a missing text; since Northgate Outfitters is asserted present first,
            // any row missing later in the chain makes one comparison false.
            int Row(string text) => Array.FindIndex(rows, r => r.Contains(text));
            Assert.Single(rows, r => r.Contains("Northgate Outfitters"));
            Assert.True(Row("Northgate Outfitters") < Row("Wool Jumper") && Row("Wool Jumper") < Row("Cotton Scarf")
                && Row("Cotton Scarf") < Row("The Denim Depot") && Row("The Denim Depot") < Row("Slim Jeans"), device.Screen());

            // Tapping a row opens that product's page; the test waits for the barcode text before
            // it checks the view type.
            device.Tap("Wool Jumper");
            Assert.True(device.WaitFor("003112488407"), device.Screen());
            Assert.Contains("Product", device.Top.GetType().Name);
            device.Back();
            Assert.True(device.WaitFor("Slim Jeans"), device.Screen());

            // Each item has its own Remove button, so Below picks the first one after the Slim
            // Jeans row.
            device.Tap(Below(device, "Slim Jeans", "Remove"));
            Assert.True(device.WaitFor("Cotton Scarf"), device.Screen());
            Assert.DoesNotContain("Slim Jeans", device.Screen());
            // Sorted because only the set of remaining ids matters, not the order the service
            // returns them in.
            Assert.Equal(new[] { 1, 2 }, Call<MagentoWishList>(email, "wishlist/getwithimages/v1").Items.Select(i => i.ProductId).OrderBy(i => i));
            Assert.Empty(device.Errors);
        }

        /// <summary>
        /// gus and hal are befriended on the service before sign-in, and gus's wishlist holds
        /// product 7.
        /// </summary>
        [Fact]
        public void Friends_HandRegisteredAccount_ListsFriends_ViewsOnesWishlistReadOnly_RemovesOne()
        {
            string me = ServiceFixture.NewAccount(), gus = ServiceFixture.NewAccount(firstName: "Gus"), hal = ServiceFixture.NewAccount(firstName: "Hal");
            Call<MagentoWishList>(gus, "wishlist/add/v1.1?productId=7");
            Call<MagentoFriendsList>(me, "friends/addfriends/v1?friendsemail=" + gus);
            Call<MagentoFriendsList>(me, "friends/addfriends/v1?friendsemail=" + hal);

            var device = Phone.SignedIn(me);
            Assert.Null(new MvxAndroidProtectedData().Unprotect("status"));
            // Friends that failed to load: nothing is selected to remove or view.
            ServiceFixture.Drop = "friends/getfriends/v1";
            device.Menu("Friends");
            ServiceFixture.Drop = null;
            // This is the text the test expects when the friends list fails to load; afterwards,
            // with nothing loaded, both menus below only prompt for a selection.
            Phone.Ok(device, "Could not retrieve payment cards");
            foreach (var (menu, message) in new[] { ("Remove", "You must select a friend to remove."), ("Confirm", "You must select a friend to view their wishlist.") })
            {
                device.Menu(menu);
                Phone.Ok(device, message);
            }
            device.Back();
            // Back from Friends lands on the screen that carries the miBasket menu.
            Assert.True(device.WaitFor("miBasket"), device.Screen());

            device.Menu("Friends");
            // New accounts show as their first name plus "User", so these two rows are hal and
            // gus.
            Assert.True(device.WaitFor("Hal User"), device.Screen());
            Assert.Contains("Gus User", device.Screen());

            device.Menu("Remove");
            Phone.Ok(device, "You must select a friend to remove.");
            // Selecting Gus and choosing Confirm opens his wishlist read-only: the Remove tap
            // there must leave product 7 on his wishlist on the service.
            device.Check(Below(device, "Gus User", "Select"));
            device.Menu("Confirm");
            Assert.True(device.WaitFor("Slim Jeans"), device.Screen());
            Assert.Contains("The Denim Depot", device.Screen());
            device.Tap("Remove");
            Assert.Equal(new[] { 7 }, Call<MagentoWishList>(gus, "wishlist/getwithimages/v1").Items.Select(i => i.ProductId));

            device.Back();
            Assert.True(device.WaitFor("Hal User"), device.Screen());
            // Selecting Hal and choosing Remove ends that friendship, which leaves only gus on the
            // service.
            device.Check(Below(device, "Hal User", "Select"));
            device.Menu("Remove");
            Assert.True(device.WaitFor("Gus User"), device.Screen());
            Assert.DoesNotContain("Hal User", device.Screen());
            Assert.Equal(new[] { gus }, Friends(me));
            Assert.Empty(device.Errors);
        }

        /// <summary>
        /// Keeps only the letters of a 32-digit hex GUID, so up to eight of a–f follow "Zz"; a
        /// fresh last name on each run lets the name search match the account made for it rather
        /// than earlier ones.
        /// </summary>
        static string Unique() => "Zz" + new string(Guid.NewGuid().ToString("N").Where(char.IsLetter).Take(8).ToArray());

        // From the Friends screen: Add, past the notice, search the name, select the one found and submit.
        static void Connect(Device device, string lastName)
        {
            device.Menu("Add");
            Phone.Ok(device, "When you connect to a friend your wishlist will also be visible to them.");
            // Submitting before any search is refused, which also shows that nothing starts out
            // selected.
            device.Menu("Submit");
            Phone.Ok(device, "You must select a friend to connect with.");
            device.Type("Friend's name", lastName);
            device.Tap("Search");
            // An account given only a last name shows as "Test" plus that name.
            Assert.True(device.WaitFor("Test " + lastName), device.Screen());
            // Checks the first Select on the screen, which is the searched account when its name
            // is unique.
            device.Check("Select");
            device.Menu("Submit");
        }

        /// <summary>
        /// One connect through the screen must leave each account on the other's list, because
        /// friendship is mutual.
        /// </summary>
        [Fact]
        public void AddFriend_SearchByName_SelectAndConnect_FriendListUpdates()
        {
            string me = ServiceFixture.NewAccount(), name = Unique(), friend = ServiceFixture.NewAccount(lastName: name);
            var device = Phone.SignedIn(me);
            device.Menu("Friends");
            Assert.True(device.WaitFor("SelectFriendsView"), device.Screen());

            Connect(device, name);
            Assert.True(device.WaitFor("SelectFriendsView"), device.Screen());
            Assert.True(device.WaitFor("Test " + name), device.Screen());
            Assert.Equal(new[] { friend }, Friends(me));
            Assert.Contains(me, Friends(friend));
            Assert.Empty(device.Errors);
        }

        /// <summary>
        /// Three friends made on the service reach the limit; a fourth, added through the screen,
        /// is refused with a dialog, and neither account gains a friend.
        /// </summary>
        [Fact]
        public void AddFriend_PastTheLimitOfThree_IsRefused()
        {
            var me = ServiceFixture.NewAccount();
            // All three share the first name Kit, so waiting on "Kit User" only shows that the
            // list has loaded.
            var three = Enumerable.Range(0, 3).Select(_ => ServiceFixture.NewAccount(firstName: "Kit")).ToArray();
            foreach (var f in three)
                Call<MagentoFriendsList>(me, "friends/addfriends/v1?friendsemail=" + f);
            string name = Unique(), fourth = ServiceFixture.NewAccount(lastName: name);

            var device = Phone.SignedIn(me);
            device.Menu("Friends");
            Assert.True(device.WaitFor("Kit User"), device.Screen());
            Connect(device, name);
            Phone.Ok(device, "Friend limit reached");
            Assert.True(device.WaitFor("SelectFriendsView"), device.Screen());
            Assert.DoesNotContain("Test " + name, device.Screen());
            // Sorted on both sides since the service's order is not under test.
            Assert.Equal(three.OrderBy(e => e), Friends(me).OrderBy(e => e));
            Assert.Empty(Friends(fourth));
            Assert.Empty(device.Errors);
        }
    }
}
