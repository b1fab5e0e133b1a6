// The basket (WishList menu → Basket, choose a store) and checkout (passcode, card, address, payment, receipt).
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Host;
using Callera.Core.Model;
using Xunit;

namespace Callera.Tests
{
    /// <summary>
    /// Drives the Android app through the basket and the checkout that follows it, checking the
    /// screen text and, through Phone.Get, the service's cart, cards, transactions and account
    /// details. Most tests set up their cart, address and cards on the service first; OpenBasket
    /// then signs in and opens one store's basket by name. Checkout runs as a chain of passcode
    /// keypad, card list, address form, payment and receipt, and the tests walk it in that order.
    /// The helpers find controls by the "[n] label" numbers in the screen dump, so Keys and
    /// FillCard read the screen again rather than keep numbers. ServiceFixture.Drop is set around a
    /// single action to make that call fail, and the test then expects the failure message and an
    /// unchanged basket.
    /// </summary>
    public class BasketJobsTests
    {
        /// <summary>
        /// The friend has product 7 from The Denim Depot on a wishlist, so opening that store's
        /// basket first shows the friend notice, which must be dismissed before the rows can be
        /// counted.
        /// </summary>
        [Fact]
        public void Basket_FriendNotice_ScanAddsThroughProduct_RemoveRefreshClear_AndMenus()
        {
            var friend = ServiceFixture.NewAccount();
            Phone.Get<MagentoWishList>("wishlist/add/v1.1?productId=7", friend);
            var email = ServiceFixture.NewAccount();
            Phone.Get<MagentoFriendsList>("friends/addfriends/v1?friendsemail=" + friend, email);
            AddToCart(email, 9, 2, "White", "M");
            var device = OpenBasket(email, "The Denim Depot");
            Assert.True(device.WaitFor("Did you know...?"), device.Screen());
            Assert.Contains("One of your friends has an item on their wish list from this store.", device.Screen());
            device.Tap("ok");
            // A quantity of 2 for one product gives two rows, one per unit.
            Assert.Equal(2, Count(device.Screen(), "Plain T-Shirt"));

            // Scanning types a barcode into the field labelled "seen"; the product page it opens
            // adds the item to this basket and returns to it.
            device.Menu("miScan");
            device.Type("seen", "003040354768");
            device.Tap("scan");
            Assert.True(device.WaitFor("Denim Jacket"), device.Screen());
            device.Tap("Add to basket");
            Assert.True(device.WaitFor("Clear basket"), device.Screen());
            Assert.Contains("Denim Jacket", device.Screen());

            // Remove takes off one unit, not the whole line: the service cart goes from 9x2 to
            // 9x1, beside the scanned jacket at 8x1.
            device.Tap("Remove");
            Assert.Contains("Remove this item from your basket?", device.Screen());
            device.Tap("ok");
            Assert.Equal(1, Count(device.Screen(), "Plain T-Shirt"));
            var cart = Phone.Get<MagentoQuote>("cart/v1", email);
            Assert.Equal(new[] { "9x1", "8x1" }, cart.Items.Select(i => i.ProductId + "x" + i.Quantity));

            // A cart change made on the service shows in the open basket only after Refresh.
            AddToCart(email, 7, 1, "Indigo", "32R");
            device.Menu("Refresh");
            Assert.True(device.WaitFor("Slim Jeans"), device.Screen());

            device.Menu("Clear basket");
            Assert.Contains("Remove all items from your basket?", device.Screen());
            device.Tap("ok");
            Assert.True(device.WaitFor("Your basket is empty"), device.Screen());
            Assert.Empty(Phone.Get<MagentoQuote>("cart/v1", email).Items);

            // The rest checks only where the Wishlist and Add product menus lead and that Back
            // returns from them.
            device.Menu("Wishlist");
            Assert.True(device.WaitFor("miBasket"), device.Screen());
            device.Back();
            Assert.True(device.WaitFor("Clear basket"), device.Screen());
            device.Menu("Add product");
            Assert.Contains("under: AddNewProductView", device.Screen());
            device.Tap("btnSkip");
            device.Back();
            Assert.True(device.WaitFor("miBasket"), device.Screen());
            Assert.Empty(device.Errors);
        }

        /// <summary>
        /// Three socks come to £24.92 with the £3.95 charge, so the goods are £20.97, which is
        /// under £50. Adding the Hiking Boots takes the goods past £50, so delivery drops to £0.00
        /// and the total becomes £110.92, which puts the boots at £89.95.
        /// </summary>
        [Fact]
        public void Basket_ShowsOneRowPerUnit_DeliveryChargedUnderFifty_FreeFromFifty_FailedCallsKeepIt()
        {
            var email = ServiceFixture.NewAccount();
            AddToCart(email, 6, 3, "Black", "6-11");
            // The friends' wishlist check is dropped while the basket opens, and the basket must
            // still load its rows.
            ServiceFixture.Drop = "friends/checkwishlists/v1";
            var device = OpenBasket(email, "Riverside Shoes");
            ServiceFixture.Drop = null;
            Assert.True(device.WaitFor("Wool Socks"), device.Screen());
            var screen = device.Screen();
            Assert.Equal(3, Count(screen, "Wool Socks"));

            // A failed remove says so and leaves the basket as it was.
            ServiceFixture.Drop = "cart/remove/v1.1";
            device.Tap("Remove");
            device.Tap("ok");
            ServiceFixture.Drop = null;
            Phone.Ok(device, "Could not remove product from basket");
            Assert.Equal(3, Count(device.Screen(), "Wool Socks"));
            // Assert.Single also fails if the failed remove had split the line or emptied it.
            Assert.Equal(3, Assert.Single(Phone.Get<MagentoQuote>("cart/v1", email).Items).Quantity);
            // These two checks read the screen captured before the remove attempt.
            Assert.Contains("£3.95", screen);
            Assert.Contains("£24.92", screen);

            AddToCart(email, 5, 1, "Tan", "10");
            device.Menu("Refresh");
            Assert.True(device.WaitFor("Hiking Boots"), device.Screen());
            screen = device.Screen();
            Assert.Contains("£0.00", screen);
            Assert.Contains("£110.92", screen);
            Assert.DoesNotContain("£3.95", screen);
            Assert.Empty(device.Errors);
        }

        [Fact]
        public void Checkout_PasscodeCardAddressPayment_ShowsReceipt_AndClosesBasket()
        {
            var email = ServiceFixture.NewAccount();
            Address(email, "9 High St", "Leeds", "LS1 1AA", "0113 000");
            Phone.Card(email, "5555555555554444", "321");
            AddToCart(email, 4, 1, "White", "9");
            var device = OpenBasket(email, "Riverside Shoes");
            Assert.True(device.WaitFor("Canvas Trainers"), device.Screen());
            device.Tap("Checkout");
            Assert.True(device.WaitFor("Verification"), device.Screen());
            // 54321 is refused, while 12345 is the passcode the test expects a new account to
            // have.
            Keys(device, "54321");
            Assert.Contains("Incorrect passcode", device.Screen());
            device.Tap("ok");
            Keys(device, "12345");
            Assert.True(device.WaitFor("4444"), device.Screen());

            // The card made on the service is removed here, so the payment can only use the card
            // added next.
            device.Check("Select");
            device.Menu("Remove");
            Assert.DoesNotContain("4444", device.Screen());
            device.Menu("Add");
            Assert.Contains("Secure Payments", device.Screen());
            device.Tap("ok");
            FillCard(device, "4111111111111111", 12, 2, "123");
            device.Menu("Submit");
            Assert.True(device.WaitFor("Card added"), device.Screen());
            Assert.Contains("Card ending in  1111", device.Screen());
            device.Tap("ok");
            Assert.True(device.WaitFor("1111"), device.Screen());
            device.Check("Select");
            device.Menu("Confirm");

            Assert.True(device.WaitFor("LS1 1AA"), device.Screen());
            device.Type("9 High St", "");
            device.Type("0113 000", "");
            device.Tap("Confirm");
            Assert.Contains("Please complete your delivery address", device.Screen());
            Assert.Contains("Please enter your contact number", device.Screen());
            device.Type("Address line 1", "10 Low St");
            device.Type("Phone number", "0113 111");
            device.Tap("Confirm");
            Assert.True(device.WaitFor("View receipt"), device.Screen());

            // One payment of £48.95 must exist; the cart must be empty, only the new card left,
            // and the address edits made at checkout saved to the account.
            var txn = Assert.Single(Phone.Get<MagentoTransactionList>("account/transactions/all/v1", email).Transactions);
            Assert.Equal(48.95m, txn.Total);
            Assert.Contains(txn.Id, device.Screen());
            Assert.Empty(Phone.Get<MagentoQuote>("cart/v1", email).Items);
            Assert.Equal("**** **** **** 1111", Assert.Single(Phone.Get<MagentoPaymentCardList>("account/paymentcards/all/v1?passcode=12345", email).Cards).CardMask);
            var info = Phone.Get<MagentoUpdateAccount>("account/getinfo/v1", email).Account;
            Assert.Equal("10 Low St|0113 111", info.CustomerAddressLine1 + "|" + info.CustomerPhone);

            device.Tap("View receipt");
            Assert.True(device.WaitFor("Total: £48.95"), device.Screen());
            Assert.Contains("Receipt " + txn.Id, device.Screen());
            Assert.Contains("1 x Canvas Trainers", device.Screen());
            device.Back();
            // Done leaves checkout for the screen that has the miBasket menu.
            device.Tap("Done");
            Assert.True(device.WaitFor("miBasket"), device.Screen());
            Assert.Empty(device.Errors);
        }

        /// <summary>
        /// With passcode null, the first Checkout asks for a new five-digit code twice; a mismatch
        /// goes back to the first prompt, and a match leads straight to the card list and is stored
        /// on the service.
        /// </summary>
        [Fact]
        public void Passcode_AccountWithoutOne_IsForcedToCreate_MismatchStartsAgain_MatchCreatesIt()
        {
            var email = ServiceFixture.NewAccount(passcode: null);
            AddToCart(email, 3, 1, "Brown", "34");
            var device = OpenBasket(email, "Northgate Outfitters");
            Assert.True(device.WaitFor("Leather Belt"), device.Screen());
            device.Tap("Checkout");
            Assert.True(device.WaitFor("Please enter a 5 digit passcode"), device.Screen());
            Keys(device, "13579");
            Assert.Contains("Please confirm the passcode", device.Screen());
            Keys(device, "97531");
            Assert.Contains("Passcodes don't match", device.Screen());
            device.Tap("ok");
            Assert.Contains("Please enter a 5 digit passcode", device.Screen());
            Keys(device, "24680");
            Keys(device, "24680");
            Assert.True(device.WaitFor("menu_item_add_www"), device.Screen());
            Assert.True(Phone.Get<MagentoBoolResponse>("account/passcode/verify/v1?passcode=24680", email).ResponseValue);
            Assert.Empty(device.Errors);
        }

        [Fact]
        public void AddCard_NeedsAddress_ChecksEachField_RefusesExpiredMonth_ServiceRefusalClosesScreen()
        {
            var email = ServiceFixture.NewAccount();
            AddToCart(email, 1, 1, "Navy", "M");
            var device = OpenBasket(email, "Northgate Outfitters");
            Assert.True(device.WaitFor("Wool Jumper"), device.Screen());
            device.Tap("Checkout");
            Assert.True(device.WaitFor("Verification"), device.Screen());
            // Cards that failed to load: nothing is selected to remove or confirm.
            ServiceFixture.Drop = "account/paymentcards/all/v1";
            Keys(device, "12345");
            ServiceFixture.Drop = null;
            // Dismissing the dialog leaves an empty card list, so Remove and Confirm have nothing
            // selected.
            Phone.Ok(device, "Could not retrieve payment cards");
            Assert.True(device.WaitFor("menu_item_add_www"), device.Screen());
            foreach (var menu in new[] { "Remove", "Confirm" })
            {
                device.Menu(menu);
                Phone.Ok(device, "No card selected");
            }
            // Without a shipping address, Add shows its notice and then refuses, and the add-card
            // screen does not open.
            device.Menu("Add");
            device.Tap("ok");
            Assert.Contains("Error: Address Required", device.Screen());
            device.Tap("ok");
            Assert.IsNotType<Callera.Droid.Views.AddPaymentCardView>(device.Top);

            // Setting the address on the service is enough for the next Add to reach the add-card
            // screen.
            Address(email, "9 High St", "Leeds", "LS1 1AA", "0113 000");
            device.Menu("Add");
            device.Tap("ok");
            Assert.True(device.WaitFor("menu_item_submit_www"), device.Screen());
            // The expected errors treat spinner index 0 as no choice and year index 1 as the
            // current year. The last case picks last month: in March that is index 2, so the card
            // has expired; in January it is 0, so the month prompt comes instead.
            var month = DateTime.UtcNow.Month;
            // Each case fills one more field than the one before, so each dialog names the next
            // check in turn: number, length, month, year, CVV, CVV length, expiry.
            foreach (var (pan, m, y, cvv, error) in new[]
            {
                ("", 0, 0, "", "Please enter the card number"),
                ("411111111111111", 0, 0, "", "The card number is too short"),
                ("4111111111111111", 0, 0, "", "Please choose the expiry month"),
                ("4111111111111111", 12, 0, "", "Please choose the expiry year"),
                ("4111111111111111", 12, 1, "", "Please enter the CVV"),
                ("4111111111111111", 12, 1, "12", "The CVV is too short"),
                ("4111111111111111", month - 1, 1, "123", month > 1 ? "The card has expired" : "Please choose the expiry month"),
            })
            {
                FillCard(device, pan, m, y, cvv);
                device.Menu("Submit");
                // "(dialog) " marks dialog text in the screen dump, so the error must show as a
                // dialog.
                Assert.Contains("(dialog) " + error, device.Screen());
                device.Tap("ok");
            }

            // A five-digit CVV passes every check in the table, yet Submit ends in a refusal after
            // a wait; dismissing it leaves the add-card screen for checkout with no card saved.
            FillCard(device, "4111111111111111", 12, 1, "12345");
            device.Menu("Submit");
            Assert.True(device.WaitFor("The CVV must have 3 or 4 digits"), device.Screen());
            device.Tap("ok");
            Assert.True(device.WaitFor("menu_item_checkout_www"), device.Screen());
            Assert.Empty(Phone.Get<MagentoPaymentCardList>("account/paymentcards/all/v1?passcode=12345", email).Cards);
            Assert.Empty(device.Errors);
        }

        /// <summary>
        /// Checkout on an empty basket stops at once with a dialog. Later the cart is emptied on
        /// the service while the address screen still shows the item, so payment fails and the app
        /// returns to the basket with no transaction recorded.
        /// </summary>
        [Fact]
        public void Checkout_EmptyBasketRefused_AndAFailedPaymentLeavesTheBasketOpen()
        {
            var email = ServiceFixture.NewAccount();
            Address(email, "9 High St", "Leeds", "LS1 1AA", "0113 000");
            Phone.Card(email, "4111111111111111", "123");
            var device = OpenBasket(email, "The Denim Depot");
            Assert.True(device.WaitFor("Your basket is empty"), device.Screen());
            device.Tap("Checkout");
            Assert.Contains("(dialog) Your basket is empty!", device.Screen());
            device.Tap("ok");

            AddToCart(email, 9, 1, "White", "M");
            device.Menu("Refresh");
            Assert.True(device.WaitFor("Plain T-Shirt"), device.Screen());
            device.Tap("Checkout");
            Assert.True(device.WaitFor("Verification"), device.Screen());
            Keys(device, "12345");
            Assert.True(device.WaitFor("1111"), device.Screen());
            device.Check("Select");
            device.Menu("Confirm");
            Assert.True(device.WaitFor("LS1 1AA"), device.Screen());
            // Empties the cart on the service while the app still shows the T-shirt.
            Phone.Get<MagentoQuote>("cart/clear/v1?storeId=4", email);
            device.Tap("Confirm");
            // Two dialogs come in turn, and after them the basket view is back on top.
            Assert.True(device.WaitFor("The basket is empty"), device.Screen());
            device.Tap("ok");
            Assert.True(device.WaitFor("Transaction failed"), device.Screen());
            device.Tap("ok");
            Assert.True(device.WaitFor("Clear basket"), device.Screen());
            Assert.IsType<Callera.Droid.Views.BasketView>(device.Top);
            Assert.Empty(Phone.Get<MagentoTransactionList>("account/transactions/all/v1", email).Transactions);
            Assert.Empty(device.Errors);
        }

        /// <summary>
        /// Signs in, opens the store list from the miBasket menu and taps the store by name; the
        /// caller then waits for the basket's own content.
        /// </summary>
        static Device OpenBasket(string email, string store)
        {
            var device = Phone.SignedIn(email);
            device.Menu("miBasket");
            Assert.True(device.WaitFor(store), device.Screen());
            device.Tap(store);
            return device;
        }

        /// <summary>
        /// Adds straight on the service, bypassing the screens, so an already open basket shows the
        /// item only after Refresh.
        /// </summary>
        static void AddToCart(string email, int productId, int quantity, string colour, string size) =>
            Phone.Get<MagentoQuote>($"cart/add/v1?productId={productId}&quantity={quantity}&colour={colour}&size={size}&storeName=", email);

        /// <summary>
        /// Escape makes the text match literally; Matches counts non-overlapping hits anywhere in
        /// the dump, so a name also shown elsewhere counts too.
        /// </summary>
        static int Count(string screen, string text) => Regex.Matches(screen, Regex.Escape(text)).Count;

        // Taps keypad buttons by their label; the screen's numbers shift once digits show.
        static void Keys(Device device, string digits)
        {
            // The screen is read again for each digit. The pattern needs the whole label to be
            // that one digit, so "[3] 13" is not taken for 3.
            foreach (var c in digits)
                device.Tap(Regex.Match(device.Screen(), @"\[(\d+)\] " + c + @"\r?\n").Groups[1].Value);
        }

        // Card number, month and year spinners, CVV: the four fields of the add-card screen, in order.
        static void FillCard(Device device, string pan, int month, int year, string cvv)
        {
            // Takes every "[n] " number on the screen in order and uses the first four, so nothing
            // numbered may come before these fields on the add-card screen.
            var fields = Regex.Matches(device.Screen(), @"\[(\d+)\] ").Select(m => m.Groups[1].Value).ToList();
            device.Type(fields[0], pan);
            // Month and year are picked by index, and the card tests treat 0 as no choice.
            device.Pick(fields[1], month);
            device.Pick(fields[2], year);
            device.Type(fields[3], cvv);
        }

        /// <summary>
        /// Sets the shipping address and phone on the service in the request body rather than the
        /// query.
        /// </summary>
        static void Address(string email, string line1, string line2, string line3, string phone) =>
            Phone.Get<MagentoUpdateShipping>("account/shipping/v1", email, body: new MagentoShippingAccountInfo { CustomerShippingAddressLine1 = line1, CustomerShippingAddressLine2 = line2, CustomerShippingAddressLine3 = line3, CustomerPhone = phone });
    }
}
