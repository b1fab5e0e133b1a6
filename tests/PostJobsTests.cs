// Post a product, scan on the add-product screen, choose a store; from the launcher activity.
using System;
using System.IO;
using System.Linq;
using Android.Host;
using Callera.Core.Model;
using Callera.Core.ViewModels;
using Xunit;

namespace Callera.Tests
{
    /// <summary>
    /// Screens are driven by menu ids and tap labels. ServiceFixture.Drop and Offline are static
    /// switches, so each test sets them back after use.
    /// </summary>
    public class PostJobsTests
    {
        /// <summary>
        /// These fixed image bytes are written to disk both for the camera path and for the gallery
        /// file.
        /// </summary>
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAABAAAAAQCAIAAACQkWg2AAAAFklEQVR42mM4oaFBEmIY1TCqYfhqAAB8MxgQ+iSj5QAAAABJRU5ErkJggg==");

        // WishList menu → Add product, past the instruction splash.
        static void AddProduct(Device device, bool skip = true)
        {
            device.Menu("miAddProduct");
            if (skip)
            {
                // With skip true, the splash must be on screen and is dismissed. With skip false,
                // the caller checks that the splash is absent.
                Assert.Contains("btnSkip", device.Screen());
                device.Tap("btnSkip");
            }
            // TopViewModel is the view model of the top screen, so this type check confirms the
            // add-product screen is active.
            Assert.IsType<AddNewProductViewModel>(device.TopViewModel);
        }

        // Camera menu → the camera screen photographs a PNG file made here.
        static void Photograph(Device device)
        {
            var file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(file, Png);
            device.Menu("menu_camera_www");
            Assert.Contains("Camera", device.Screen());
            // The camera screen takes a file path typed into its path field, and shoot brings the
            // picture back to add-product.
            device.Type("path", file);
            device.Tap("shoot");
            Assert.IsType<AddNewProductViewModel>(device.TopViewModel);
        }

        /// <summary>
        /// Reads the wishlist straight from the service, independent of what the device shows.
        /// </summary>
        static MagentoWishlistItem[] Wishes(string email) => Phone.Get<MagentoWishList>("wishlist/getwithimages/v1", email).Items;

        static void Ok(Device device, string title, string message)
        {
            // Waits for the message first, then passes the title to Phone.Ok, which waits for the
            // dialog and taps ok.
            Assert.True(device.WaitFor(message), device.Screen());
            Phone.Ok(device, "(dialog) " + title);
        }

        [Fact]
        public void PostProduct_CameraPhotoListedStoreAndCode_LandsInWishlist_SkipStopsSplash()
        {
            var email = ServiceFixture.NewAccount();
            var device = Phone.SignedIn(email);
            AddProduct(device);
            Photograph(device);
            device.Menu("menu_photo_www");
            // Choose store lists stores from the service. Tapping one returns to add-product with
            // that store selected.
            Assert.True(device.WaitFor("Riverside Shoes"), device.Screen());
            device.Tap("Riverside Shoes");
            Assert.True(device.WaitFor("Riverside Shoes") && device.TopViewModel is AddNewProductViewModel, device.Screen());
            // Tag product code opens a barcode dialog. The typed code is saved on the product when
            // Post is tapped, as the check on product.Barcode shows.
            device.Tap("Tag product code");
            device.Type("txtBarcode", "RS-0042");
            device.Tap("btnSubmit");
            device.Tap("Post");
            Assert.True(device.WaitFor("WishList") && device.WaitFor("Riverside Shoes"), device.Screen());

            var item = Assert.Single(Wishes(email));
            Assert.Equal("Riverside Shoes", item.StoreName);
            // The stored image URL lies under the fixture's /images/ path, which shows the photo
            // was uploaded.
            Assert.StartsWith(ServiceFixture.Address + "/images/", item.Image);
            // The product is looked up by the ProductId in the wishlist entry to check the code
            // typed earlier.
            var product = Phone.Get<MagentoProductResponse>("products/single/id/v1?productId=" + item.ProductId, email).Product;
            Assert.Equal("RS-0042", product.Barcode);

            // Skip stopped the instruction splash for the session.
            AddProduct(device, skip: false);
            Assert.DoesNotContain("btnSkip", device.Screen());
            Assert.Empty(device.Errors);
        }

        [Fact]
        public void ChooseStore_RefreshListsStores_ChangeStoreTypedNameReturnsToPost_WithGalleryPhoto()
        {
            var email = ServiceFixture.NewAccount();
            var device = Phone.SignedIn(email);
            // Creating Pictures under the current device folder puts shelf.png where the gallery
            // screen lists files.
            File.WriteAllBytes(Path.Combine(Directory.CreateDirectory(Path.Combine(Device.Folder, "Pictures")).FullName, "shelf.png"), Png);
            AddProduct(device);
            device.Menu("menu_gallery_www");
            device.Tap("shelf.png");
            Assert.IsType<AddNewProductViewModel>(device.TopViewModel);

            device.Menu("menu_photo_www");
            Assert.True(device.WaitFor("The Denim Depot"), device.Screen());
            // Refresh reloads the store list. The second wait and the loop check the full list
            // after the reload, Unknown Store included.
            device.Tap("Refresh");
            Assert.True(device.WaitFor("The Denim Depot"), device.Screen());
            foreach (var store in new[] { "Northgate Outfitters", "Unknown Store", "Riverside Shoes" })
                Assert.Contains(store, device.Screen());
            // Back on the typed-name dialog returns with the store as it was.
            device.Menu("menu_item_changestore_www");
            // Back on the typed-name dialog leaves the store as it was, here still Unknown Store
            // because no store was tapped.
            device.Back();
            Assert.IsType<AddNewProductViewModel>(device.TopViewModel);
            Assert.Contains("Unknown Store", device.Screen());
            device.Menu("menu_photo_www");
            Assert.True(device.WaitFor("The Denim Depot"), device.Screen());
            device.Menu("menu_item_changestore_www");
            // The name is typed in lower case and shown as typed. The posted item's StoreName,
            // however, has the listed capitalisation, so the typed name was matched to the listed
            // store regardless of case.
            device.Type("txtStorename", "the denim depot");
            device.Tap("btnSubmit");
            Assert.IsType<AddNewProductViewModel>(device.TopViewModel);
            Assert.Contains("the denim depot", device.Screen());

            device.Tap("Post");
            Assert.True(device.WaitFor("WishList") && device.WaitFor("The Denim Depot"), device.Screen());
            Assert.Equal("The Denim Depot", Assert.Single(Wishes(email)).StoreName);
            Assert.Empty(device.Errors);
        }

        [Fact]
        public void Scan_BarcodeInOneStore_OpensItsProduct()
        {
            var device = Phone.SignedIn(ServiceFixture.NewAccount());
            AddProduct(device);
            device.Menu("menu_scanbarcode_www");
            Assert.True(device.WaitFor("Scanner"), device.Screen());
            // The barcode typed into "seen" is what the scanner reports. Here the code opens its
            // product screen directly.
            device.Type("seen", "003200711929");
            device.Tap("scan");
            Assert.True(device.WaitFor("Canvas Trainers"), device.Screen());
            Assert.IsType<ProductViewModel>(device.TopViewModel);
            device.Back();
            Assert.True(device.WaitFor("WishList"), device.Screen());
            Assert.Empty(device.Errors);
        }

        [Fact]
        public void Scan_NotFoundOrInSeveralStoresOrAFailedSearch_StaysOnAddProductToTag()
        {
            var device = Phone.SignedIn(ServiceFixture.NewAccount());
            AddProduct(device);
            // Each case pairs a code with a resource for the service to drop. The third case
            // reuses the code that opened a product in the previous test, so only its dropped
            // barcode search makes the scan end differently.
            foreach (var (code, drop) in new[] { ("003112488407", null), ("000000000000", null), ("003200711929", "products/search/barcode/v1") })
            {
                device.Menu("menu_scanbarcode_www");
                Assert.True(device.WaitFor("Scanner"), device.Screen());
                device.Type("seen", code);
                // Drop is set just before the tap and cleared after the wait, so it only covers
                // this scan's requests.
                ServiceFixture.Drop = drop;
                device.Tap("scan");
                Assert.True(device.WaitFor(code), device.Screen());
                ServiceFixture.Drop = null;
                Assert.IsType<AddNewProductViewModel>(device.TopViewModel);
                Assert.Contains("Unknown Store", device.Screen());
            }
            Assert.Empty(device.Errors);
        }

        [Fact]
        public void Post_WithNoPhotoOrNoStore_AsksForThemAndPostsNothing()
        {
            var email = ServiceFixture.NewAccount();
            var device = Phone.SignedIn(email);
            AddProduct(device);
            device.Tap("Post");
            // The photo is checked first: with neither a photo nor a store, only the photo message
            // appears.
            Ok(device, "Missing Data", "Take a picture before posting.");
            Photograph(device);
            device.Tap("Post");
            // With a photo but no store, the store check fires. Nothing reaches the wishlist in
            // either case.
            Ok(device, "Missing Data", "Tag your image before posting.");
            Assert.IsType<AddNewProductViewModel>(device.TopViewModel);
            Assert.Empty(Wishes(email));
            Assert.Empty(device.Errors);
        }

        [Fact]
        public void OfflinePost_SavedOnce_UploadedFirstOnNextStartOnce()
        {
            var email = ServiceFixture.NewAccount();
            var device = Phone.SignedIn(email);
            try
            {
                // Offline is switched back off in finally, so a failed assertion does not leave
                // the service unreachable for later tests.
                ServiceFixture.Offline = true;
                foreach (var message in new[] { "Your post has been saved", "Your connection hasn't improved" })
                {
                    // The loop runs twice. The first pass shows and skips the splash and gets the
                    // "saved" message. The second pass finds the splash already stopped and gets
                    // the "connection hasn't improved" message.
                    AddProduct(device, skip: message.StartsWith("Your post"));
                    Photograph(device);
                    // Offline, Choose store falls back to the typed name.
                    device.Menu("menu_photo_www");
                    Assert.True(device.WaitFor("txtStorename"), device.Screen());
                    device.Type("txtStorename", message.StartsWith("Your post") ? "Riverside Shoes" : "The Denim Depot");
                    device.Tap("btnSubmit");
                    device.Tap("Post");
                    Ok(device, "Poor Network Connection", message);
                    Assert.True(device.WaitFor("WishList"), device.Screen());
                }
            }
            finally
            {
                ServiceFixture.Offline = false;
            }
            // Nothing reached the service while it was offline.
            Assert.Empty(Wishes(email));
            Assert.Empty(device.Errors);

            // A failed upload keeps the saved post for the next start.
            ServiceFixture.Drop = "products/single/addimage/v1";
            try
            {
                // Launch starts the app again on the same device folder, so the saved post
                // survives the restart.
                device = Phone.Launch();
                Ok(device, "Upload Notification", "You have a saved post to be uploaded.");
                Ok(device, "Product Add Error", "Image upload failure");
            }
            finally
            {
                ServiceFixture.Drop = null;
            }
            // The failed upload adds nothing to the wishlist, and the next start announces the
            // saved post again.
            Assert.Empty(Wishes(email));

            device = Phone.Launch();
            Ok(device, "Upload Notification", "You have a saved post to be uploaded.");
            Assert.True(device.WaitFor("Riverside Shoes"), device.Screen());
            // The wishlist holds a single item, from the first offline post.
            Assert.Equal("Riverside Shoes", Assert.Single(Wishes(email)).StoreName);
            Assert.Empty(device.Errors);

            // A third start shows no upload notice and adds nothing, so the post is not uploaded
            // twice.
            device = Phone.Launch();
            Assert.True(device.WaitFor("Riverside Shoes"), device.Screen());
            Assert.DoesNotContain("Upload Notification", device.Screen());
            Assert.Single(Wishes(email));
            Assert.Empty(device.Errors);
        }
    }
}
