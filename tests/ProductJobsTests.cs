// Product, basket from Product, buy direct, related products; from the launcher activity.
using System.Linq;
using Android.Host;
using Callera.Core.Model;
using Xunit;

namespace Callera.Tests
{
    /// <summary>
    /// Wishlist and Cart read the account in _email from the service. _email is set by SignedInWith
    /// or directly in the test, so one of those must run first.
    /// </summary>
    public class ProductJobsTests
    {
        string _email;

        // A fresh account with these products in its wishlist, signed in on the WishList screen.
        Device SignedInWith(params int[] wishlist)
        {
            // The wishlist is filled through the service before the app starts, so the device
            // loads a wishlist that already holds these ids.
            _email = ServiceFixture.NewAccount();
            foreach (var id in wishlist)
                Phone.Get<MagentoWishList>("wishlist/add/v1.1?productId=" + id, _email);
            return Phone.SignedIn(_email);
        }

        /// <summary>
        /// Returns the product ids as the service lists them. Tests compare them with arrays such
        /// as {1} and {1, 2}.
        /// </summary>
        int[] Wishlist() => Phone.Get<MagentoWishList>("wishlist/getwithimages/v1", _email).Items.Select(i => i.ProductId).ToArray();

        MagentoCartItem[] Cart() => Phone.Get<MagentoQuote>("cart/v1", _email).Items;

        /// <summary>
        /// Waits for the item, taps it, then waits for text found only on the opened screen, such
        /// as the product's barcode.
        /// </summary>
        static void Open(Device d, string item, string shows)
        {
            Assert.True(d.WaitFor(item), d.Screen());
            d.Tap(item);
            Assert.True(d.WaitFor(shows), d.Screen());
        }

        static void Scan(Device d, string barcode, string shows)
        {
            // Types the barcode into "seen" for the scanner to report, then waits for text from
            // the resulting screen.
            Assert.True(d.WaitFor("Scanner"), d.Screen());
            d.Type("seen", barcode);
            d.Tap("scan");
            Assert.True(d.WaitFor(shows), d.Screen());
        }

        [Fact]
        public void Product_ShowsItsDetails_EditCodeChangesTheCode_AndScanLoadsAnother()
        {
            var d = SignedInWith(6);
            Open(d, "Wool Socks", "002999116441");
            var screen = d.Screen();
            Assert.Contains("Riverside Shoes", screen);
            Assert.Contains("£6.99", screen);
            Assert.Contains("/images/green.png", screen);
            // The screen lists menu items as "id: title", and Edit code is offered for this
            // product. A product posted in another test does not get it.
            Assert.Contains("menu_item_edit_www: Edit code", screen);
            try
            {
                d.Menu("Edit code");
                d.Type("txtBarcode", "SOCKS-T4");
                d.Tap("btnSubmit");
                // Submitting a new code returns to WishList. Reopening the product then shows the
                // new code.
                Assert.True(d.WaitFor("WishList"), d.Screen());
                Assert.Equal("SOCKS-T4", Phone.Get<MagentoProductResponse>("products/single/id/v1?productId=6", _email).Product.Barcode);
                Open(d, "Wool Socks", "SOCKS-T4");
            }
            finally
            {
                // Runs in finally, so this update request for product 6 is sent even when an
                // assertion above fails.
                Phone.Get<MagentoProductResponse>("products/single/updateproduct/v1?productid=6&productcode=", _email);
            }

            // Scanning from the product page loads the scanned product in place of the current
            // one, as the missing "Wool Socks" shows.
            d.Tap("Scan");
            Scan(d, "003131895415", "Denim Cap");
            screen = d.Screen();
            Assert.Contains("£14.00", screen);
            Assert.Contains("togglewishlist_www: Add to wishlist", screen);
            Assert.DoesNotContain("Wool Socks", screen);
            Assert.Empty(d.Errors);
        }

        [Fact]
        public void WishlistMenu_RemovesThenAdds_AndBackToWishlistListsItAgain()
        {
            var d = SignedInWith(1);
            Open(d, "Wool Jumper", "003112488407");
            // Menu items are found by title here. Remove turns the same togglewishlist entry into
            // Add.
            d.Menu("Remove from wishlist");
            Assert.True(d.WaitFor("Product removed"), d.Screen());
            d.Tap("ok");
            Assert.Contains("togglewishlist_www: Add to wishlist", d.Screen());
            Assert.Empty(Wishlist());

            d.Menu("Add to wishlist");
            Assert.True(d.WaitFor("Product added"), d.Screen());
            Assert.Contains("This product is now in your wishlist.", d.Screen());
            // Back to Wishlist shows the re-added item, and the service then holds exactly product
            // 1.
            d.Tap("Back to Wishlist");
            Assert.True(d.WaitFor("WishList"), d.Screen());
            Assert.True(d.WaitFor("Wool Jumper"), d.Screen());
            Assert.Equal(new[] { 1 }, Wishlist());
            Assert.Empty(d.Errors);
        }

        [Fact]
        public void AddToBasket_PutsItInTheCart_AndOpensRelatedProducts()
        {
            var d = SignedInWith(1);
            Open(d, "Wool Jumper", "003112488407");
            d.Tap("Add to basket");
            Assert.True(d.WaitFor("You just added Wool Jumper."), d.Screen());
            Assert.Contains("Cotton Scarf", d.Screen());
            Assert.Contains("Leather Belt", d.Screen());
            var line = Assert.Single(Cart());
            // Compares four fields in one tuple. No colour or size was typed in this test, yet the
            // cart line holds Navy and M.
            Assert.Equal((1, "Navy", "M", 1), (line.ProductId, line.Colour, line.Size, line.Quantity));
            Assert.Empty(d.Errors);
        }

        [Fact]
        public void AddToBasket_AsksForColourAndSize_AndRefusesAZeroPrice()
        {
            _email = ServiceFixture.NewAccount();
            // Creates a product through the service, then adds it to the wishlist before the app
            // starts. It shows £0.00 and has no Edit code item.
            var posted = Phone.Get<MagentoProductResponse>("products/single/addproduct/v1?store=1&barcode=T4ZERO", _email).Product;
            Phone.Get<MagentoWishList>("wishlist/add/v1.1?productId=" + posted.Id, _email);
            var d = Phone.SignedIn(_email);
            Open(d, "Posted item", "T4ZERO");
            Assert.Contains("£0.00", d.Screen());
            Assert.DoesNotContain("Edit code", d.Screen());

            d.Tap("Add to basket");
            // Colour and size are checked before price: the zero-price refusal appears only after
            // both are typed.
            Assert.True(d.WaitFor("Please add colour and size."), d.Screen());
            Assert.Contains("Could not add product to basket", d.Screen());
            d.Tap("ok");
            d.Type("Colour", "Red");
            d.Type("Size", "L");
            d.Tap("Add to basket");
            Assert.True(d.WaitFor("Cannot add zero priced items"), d.Screen());
            d.Tap("ok");
            // Neither refusal adds a line to the cart.
            Assert.Empty(Cart());

            // Product 10 has a price but no colour or size: refused until both are typed.
            d.Tap("Scan");
            Scan(d, "003131895415", "Denim Cap");
            d.Tap("Add to basket");
            Assert.True(d.WaitFor("Please add colour and size."), d.Screen());
            d.Tap("ok");
            d.Type("Colour", "Blue");
            // Colour alone is still refused; the add goes through only once a size is typed as
            // well.
            d.Tap("Add to basket");
            Assert.True(d.WaitFor("Please add colour and size."), d.Screen());
            d.Tap("ok");
            Assert.Empty(Cart());
            d.Type("Size", "L");
            d.Tap("Add to basket");
            // This successful add returns to WishList, and the cart line stores the colour and
            // size typed on screen.
            Assert.True(d.WaitFor("WishList"), d.Screen());
            var line = Assert.Single(Cart());
            Assert.Equal((10, "Blue", "L"), (line.ProductId, line.Colour, line.Size));
            Assert.Empty(d.Errors);
        }

        [Fact]
        public void BuyDirect_OpensTheProductPage_AndAddAndBuyAlsoFillsTheCart()
        {
            var d = SignedInWith(1);
            Open(d, "Wool Jumper", "003112488407");
            d.Tap("Buy direct");
            // Buy direct opens a page showing the price and code, and leaves the cart empty.
            Assert.True(d.WaitFor("Buy Direct"), d.Screen());
            Assert.True(d.WaitFor("Price: £34.99"), d.Screen());
            Assert.Contains("Code: 003112488407", d.Screen());
            Assert.Empty(Cart());

            d.Back();
            Open(d, "Wool Jumper", "003112488407");
            // Add and buy does both: the cart gets product 1, and the buy page shows the store
            // with the price.
            d.Tap("Add and buy");
            Assert.True(d.WaitFor("Northgate Outfitters Price: £34.99"), d.Screen());
            Assert.Equal(1, Assert.Single(Cart()).ProductId);
            d.Back();
            Assert.True(d.WaitFor("WishList"), d.Screen());
            Assert.Empty(d.Errors);
        }

        [Fact]
        public void RelatedProducts_TickingTogglesTheWishlist_TapOpensOne_AndBackToBasketReturns()
        {
            var d = SignedInWith(1);
            Open(d, "Wool Jumper", "003112488407");
            d.Tap("Add to basket");
            Assert.True(d.WaitFor("You just added"), d.Screen());
            // Ticking the first related box adds product 2 to the wishlist, and ticking it again
            // removes it, leaving the box shown unticked.
            d.Check("In wishlist");
            Assert.Equal(new[] { 1, 2 }, Wishlist());
            d.Check("In wishlist");
            Assert.Equal(new[] { 1 }, Wishlist());
            Assert.Contains("[ ] In wishlist", d.Screen());

            // Opening a related product and going back returns to the related list.
            d.Tap("Leather Belt");
            Assert.True(d.WaitFor("003041895406"), d.Screen());
            Assert.Contains("£19.99", d.Screen());
            d.Back();
            Assert.True(d.WaitFor("You just added"), d.Screen());
            d.Tap("Back to basket");
            Assert.True(d.WaitFor("WishList"), d.Screen());
            Assert.Empty(d.Errors);
        }

        [Fact]
        public void RelatedProducts_BackToScanner_ReopensTheBasketsScanner_AndTheBasketItemOpensItsProduct()
        {
            // Starts with an empty wishlist. The basket is reached from the menu, and a store row
            // opens its checkout.
            var d = SignedInWith();
            d.Menu("Basket");
            Open(d, "Northgate Outfitters", "Checkout");
            d.Menu("miScan");
            // Uses the basket's scanner. Waiting for the barcode itself confirms that the product
            // page opened.
            Scan(d, "003111896050", "003111896050");
            d.Tap("Add to basket");
            Assert.True(d.WaitFor("You just added Cotton Scarf."), d.Screen());
            d.Tap("Back to scanner");
            // Back to scanner reopens the scanner, and Back from it lands on the checkout, not on
            // the product.
            Assert.True(d.WaitFor("Center the barcode"), d.Screen());
            d.Back();
            Assert.True(d.WaitFor("Checkout"), d.Screen());
            // The scan added product 2, and its basket row opens the product page with its
            // description.
            Assert.Equal(2, Assert.Single(Cart()).ProductId);
            Open(d, "Cotton Scarf", "003111896050");
            Assert.Contains("Long striped scarf.", d.Screen());
            Assert.Empty(d.Errors);
        }
    }
}
