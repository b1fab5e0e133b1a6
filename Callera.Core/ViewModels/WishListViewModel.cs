/*
 * Shows a wish list, either the user's own or, when an email arrives in the bundle, a friend's, as
 * one flat list of store header rows each followed by that store's items. On start it loads the
 * list at once if the user is logged in; otherwise it plays four getting-started screens and signs
 * in, using stored credentials or registering a generated account when none are stored. Before
 * loading, it tries to post any saved post held in protected storage. Network helpers write their
 * responses into fields, and callers wait on them with a 5 or 10 second limit before reading those
 * fields and handing a response to UpdateWishList, which rebuilds the rows.
 */
using Cirrious.CrossCore;
using Cirrious.MvvmCross.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Callera.Core.Model;
using Callera.Core.Model.Enums;
using Newtonsoft.Json;
using System.Threading;

using Beezy.MvvmCross.Plugins.SecureStorage;
using Cirrious.MvvmCross.Plugins.Messenger;
using Callera.Core.Helpers;
using Callera.Core.Model.MvxMessages;
using Callera.Core.Resources;
using Callera.Core.Service;

namespace Callera.Core.ViewModels
{
    public class WishListViewModel : ViewModelBase
    {
        /// <summary>
        /// Store passed in the bundle; when set, ShowProduct tags products as coming from the
        /// basket and forwards this store instead of building one from the item.
        /// </summary>
        private MagentoStore _store;
        /// <summary>
        /// Set only from the bundle; non-null means a friend's list is shown, which switches
        /// LoadWishList to the friend call and makes RemoveFromWishList stop after its connection
        /// check.
        /// </summary>
        private string _email;
        private MagentoWishList _wishList;
        private List<WishListItemWrapper> _items;
        /// <summary>
        /// Saved image, store name and barcode of a post kept in protected storage, read back by
        /// LoadWishList before the list loads.
        /// </summary>
        private string Filestream;
        private string _storename;
        private string _barcode;
        private string _productcode;
        private int _storeid;
        /// <summary>
        /// Each response field is written by its Task-returning helper, so a caller that raced the
        /// helper against a delay can read the result once it sees the task completed.
        /// </summary>
        private HttpResponse<MagentoWishList> removeresponse;
        private HttpResponse<MagentoWishList> mywishlistresponse;
        private HttpResponse<MagentoWishList> friendswishlistresponse;
        private HttpResponse<MagentoLoginResponse> loginresponse;
        /// <summary>
        /// The messenger keeps a subscription alive only while its token is referenced, so both
        /// tokens are held in fields.
        /// </summary>
        private MvxSubscriptionToken _token;
        private MvxSubscriptionToken _basketStoreToken;

        /// <summary>
        /// A "store" or "email" entry missing from the bundle leaves the field null, which selects
        /// the own-list and home-screen paths later.
        /// </summary>
        protected override void InitFromBundle(IMvxBundle parameters)
        {
            base.InitFromBundle(parameters);

            string store;
            if (parameters.Data.TryGetValue("store", out store))
            {
                _store = App.Serialisation.Deserialise<MagentoStore>(store);
            }

            string email;
            if (parameters.Data.TryGetValue("email", out email))
            {
                _email = App.Serialisation.Deserialise<string>(email);
            }

            // Products added elsewhere arrive as a whole wish list and redraw this screen without
            // another server call.
            _token = App.Messenger.Subscribe<ProductToWishlistMessage>(WishlistUpdated);

            // Users who are already logged in skip the getting-started screens and the sign-in
            // step.
            if (App.MagentoHelper.IsUserLoggedIn)
            {
                LoadWishList();
            }
            else
            {
                Initialise();
            }
        }
        /// <summary>
        /// PlaySettingUpMessages always returns true, so sign-in is always attempted, and the list
        /// loads whatever Login returns.
        /// </summary>
        public async void Initialise()
        {
            if (await PlaySettingUpMessages())
            {
                await Login();
                LoadWishList();
            }
            return;
        }
        /// <summary>
        /// Screens 1 to 4 are awaited one after another, so each finishes before the next is shown.
        /// </summary>
        private async Task<bool> PlaySettingUpMessages()
        {
            var gettingStartedService = Mvx.Resolve<IGettingStartedService>();
            await gettingStartedService.DisplayGettingStartedScreen(1);
            await gettingStartedService.DisplayGettingStartedScreen(2);
            await gettingStartedService.DisplayGettingStartedScreen(3);
            await gettingStartedService.DisplayGettingStartedScreen(4);
            return true;
        }

        /// <summary>
        /// Returns true after a successful sign-in or registration; false on a timeout, an empty
        /// login response or a failed registration, each of which leaves IsUserLoggedIn false.
        /// </summary>
        private async Task<bool> Login()
        {
            var secureProtectedData = Mvx.Resolve<IMvxProtectedData>();

            var username = secureProtectedData.Unprotect("email");
            var password = secureProtectedData.Unprotect("password");
            // Both a stored email and a stored password are needed to sign in; if either is
            // missing, a new account is registered instead.
            if (username != null && password != null)
            {
                ShowProgressDialog("Signing in");
                var cancellationTokenSource = new CancellationTokenSource();
                var loginTask = LogintoServer(username, password);
                // Whichever finishes first ends the wait, so sign-in is given at most 10000 ms (10
                // seconds) before offline mode is reported.
                await Task.WhenAny(loginTask, Task.Delay(10000, cancellationTokenSource.Token));
                HideProgressDialog();
                // The login task is not stopped here and may still finish later, writing
                // loginresponse after this check.
                if (!loginTask.IsCompleted)
                {    // timeout logic here
                    await ShowMessage("Could not connect you, but you can still collect pictures of items to post when connection is restored.", "Offline Mode", Strings.Ok);
                    App.MagentoHelper.IsUserLoggedIn = false;
                    return false;
                }
                // A completed login can still carry no data; this is treated the same as a
                // timeout.
                if (loginresponse == null || loginresponse.Data == null)
                {
                    await ShowMessage("Could not connect you, but you can still collect pictures of items to post when connection is restored.", "Offline Mode", Strings.Ok);
                    App.MagentoHelper.IsUserLoggedIn = false;
                    return false;
                }
                App.MagentoHelper.SetUserDetails(username, password);
                App.MagentoHelper.IsUserLoggedIn = true;
            }
            else
            {
                //create automatic user credentionals
                var email = string.Format("{0}@callera.example", Guid.NewGuid());
                 // The generated address is both the user name and the email of the new account,
                 // and the customer fields below are filled with fixed placeholder values.
                 username = email;
                 password = "DEFAULT_PASSWORD_PLACEHOLDER";
                 var user = new MagentoCustomer();
                 user.Email = username;
                 user.Password = password;
                 user.FirstName = "Your First Name";
                 user.LastName = "Your Last Name";
                 user.Town = "Your Town";
                 user.PassCode = "12345";
                var registerResponse = await MagentoHelper.Register(user);

                    // Any status other than OK, missing data or an UnknownError status counts as
                    // failure; user details are then cleared so no half-registered account stays
                    // in use.
                    if (registerResponse.StatusCode != System.Net.HttpStatusCode.OK || registerResponse.Data == null || 
                        registerResponse.Data.Status == ResponseStatus.UnknownError)
                {
                    App.MagentoHelper.SetUserDetails(null, null);
                    App.MagentoHelper.IsUserLoggedIn = false;
                    App.MagentoHelper.SkipInstructScreen = false;
                    return false;
                }

                App.MagentoHelper.SetUserDetails(username, password);
                // Storing the credentials lets the next Login take the sign-in path, and the
                // "autoregistered" status later blocks ShowAddFriend until account details are
                // completed.
                secureProtectedData.Protect("email", username);
                secureProtectedData.Protect("password", password);
                secureProtectedData.Protect("status", "autoregistered");
                App.HttpHelper.SetUserCredentials(username, password);
                App.MagentoHelper.IsUserLoggedIn = true;
                App.MagentoHelper.SkipInstructScreen = false;

                // The new account's details are placeholders, so My Account is opened for the user
                // to fill them in.
                ShowMyAccount();
            }
            return true;
        }
        /// <summary>
        /// Stores the result in loginresponse rather than returning it, so Login can time-box it
        /// with Task.WhenAny.
        /// </summary>
        public async Task LogintoServer(string email, string password)
        {
            loginresponse = await MagentoHelper.Login(email, password);
        }

        /// <summary>
        /// Wraps the message's wish list in an OK response so it goes through the same checks as a
        /// server response.
        /// </summary>
        private async void WishlistUpdated(ProductToWishlistMessage obj)
        {
            await UpdateWishList(new HttpResponse<MagentoWishList>(System.Net.HttpStatusCode.OK, obj.Wishlist), Strings.WishListRetrievalError);
        }
        /// <summary>
        /// After a good connection check, a saved post is posted first, then the own or friend's
        /// list is fetched with a 5 second limit; a failed connection check loads nothing.
        /// </summary>
        private async void LoadWishList()
        {
            var connResponse = await MagentoHelper.IsConnectionGood();
            if (connResponse.StatusCode != System.Net.HttpStatusCode.OK ||
                (connResponse.Data == null))
            {
                await ShowMessage("Please check your network connection.", "Can't load wishlist", Strings.Ok);
            }
            else
            {
             var secureProtectedData = Mvx.Resolve<IMvxProtectedData>();
             // A saved post counts as pending only when a barcode is stored; the image and store
             // name are read alongside it.
             Filestream = secureProtectedData.Unprotect("savedimage");
                _storename = secureProtectedData.Unprotect("savedstore");
                _barcode = secureProtectedData.Unprotect("savedbarcode");
                if (_barcode != null)
                {
                    await ShowMessage("You have a saved post to be uploaded. ", "Upload Notification", Strings.Ok);
                    ShowProgressDialog("Posting...");
                    var getstore = await MagentoHelper.FindStore(_storename);
                    // On a failed store match the name is shown and the upload still goes ahead
                    // with _storeid as it was before.
                    if ((getstore.StatusCode != System.Net.HttpStatusCode.OK))
                    {
                        await ShowMessage(_storename, "Store Match Error", Strings.Ok);
                    }
                    else
                    {
                       _storename =  getstore.Data.Store.Name;
                       _storeid = getstore.Data.Store.Id;
                    }
                    // The image is uploaded first because the product is created with the URL that
                    // the upload returns.
                    var upload = await App.MagentoHelper.LoadNewImage(Filestream);
                    if ((upload.StatusCode != System.Net.HttpStatusCode.OK))
                    {
                        await ShowMessage("Image upload failure", "Product Add Error", Strings.Ok);
                    }
                    else
                    {
                        // The new product's id from this response is what gets added to the wish
                        // list.
                        var add = await App.MagentoHelper.SetNewProduct(_storeid, _barcode, _productcode, upload.Data.URL);
                        if ((add.StatusCode != System.Net.HttpStatusCode.OK))
                        {
                            await ShowMessage("failed to add product", "Product Add Error", Strings.Ok);
                        }
                        else
                        {
                            await App.MagentoHelper.AddToWishList(add.Data.Product.Id);
                            // The saved post is dropped only once it is posted; after a failure it
                            // stays for the next start.
                            secureProtectedData.Protect("savedimage", null);
                            secureProtectedData.Protect("savedstore", null);
                            secureProtectedData.Protect("savedbarcode", null);
                        }
                    }
                    HideProgressDialog();

                }
                // The progress dialog is hidden again in both branches below once the wait ends,
                // and UpdateWishList hides it too.
                ShowProgressDialog(Strings.LoadingWishList);
            if (_email == null)
            {
                var cancellationTokenSource = new CancellationTokenSource();
                var wishlistTask = GetWishlist();
                // With a 5000 ms delay, a list that takes longer than 5 seconds shows the
                // slow-network message and the screen is left as it was.
                await Task.WhenAny(wishlistTask, Task.Delay(5000, cancellationTokenSource.Token));
                    HideProgressDialog();
                if (!wishlistTask.IsCompleted)
                {   await ShowMessage("Sorry, having trouble retrieving your wishlist as your network connection appears to running a little slow.", "Poor Network Connection", Strings.Ok);
                    return;
               }

                    await UpdateWishList(mywishlistresponse, Strings.WishListRetrievalError);
                }
                else
                {
                    var cancellationTokenSource = new CancellationTokenSource();
                    // A friend's list is fetched by that friend's email from the bundle, under the
                    // same 5 second limit.
                    var wishlistTask = GetFriendsWishlist(_email);
                    await Task.WhenAny(wishlistTask, Task.Delay(5000, cancellationTokenSource.Token));
                    HideProgressDialog();
                    if (!wishlistTask.IsCompleted)
                    {
                        await ShowMessage("Sorry, having trouble retrieving your friend's wishlist as your network connection appears to running a little slow. Just type in the store name for now and we'll match it up later.", "Poor Network Connection", Strings.Ok);
                        return;
                    }

                    await UpdateWishList(friendswishlistresponse, Strings.WishListRetrievalError);
                }
            }
        }
        /// <summary>
        /// Fills mywishlistresponse, which LoadWishList reads only after seeing this task
        /// completed.
        /// </summary>
        public async Task GetWishlist()
        {

            mywishlistresponse = await App.MagentoHelper.GetWishList();
                    
        }
        public async Task GetFriendsWishlist(string email)
        {

            friendswishlistresponse = await App.MagentoHelper.GetFriendsWishList(email);

        }
        public List<WishListItemWrapper> WishListItems
        {
            get
            {
                return _items;
            }
        }
        /// <summary>
        /// False while no list has loaded yet, since _items stays null until UpdateWishList
        /// succeeds.
        /// </summary>
        public bool ItemsExist
        {
            get
            {
                return _items != null && _items.Any();
            }
        }
        /// <summary>
        /// Also false while Loading is true, so an empty-list message is not shown during a load.
        /// </summary>
        public bool ItemsDontExist
        {
            get
            {
                return !Loading && (_items == null || !_items.Any());
            }
        }

        /// <summary>
        /// Users who are not logged in are offered the login screen and nothing is removed;
        /// otherwise removal needs a good connection and finishes within 5 seconds or reports a
        /// slow network.
        /// </summary>
        public async void RemoveFromWishList(WishListItemWrapper item)
        {
            if (!App.MagentoHelper.IsUserLoggedIn)
            {
                var signIn = await ShowMessage(Strings.NotLoggedInMessage, Strings.NotLoggedInTitle, Strings.SignIn, Strings.Cancel);
                if (signIn)
                {
                    ShowViewModel<LoginViewModel>();
                }
                return;
            }
            //need to check here for connection error
            var connResponse = await MagentoHelper.IsConnectionGood();
            if (connResponse.StatusCode != System.Net.HttpStatusCode.OK ||
                connResponse.Data == null)
            {
                await ShowMessage("Please check your network connection.", "Can't edit wishlist", Strings.Ok);
            }
            else
            {
                
                // Only the user's own list is edited; when a friend's list is shown, nothing is
                // sent.
                if (_email == null)
                {
                    var cancellationTokenSource = new CancellationTokenSource();
                    var removeTask = RemoveItemfromWishlist(item.Id);
                    ShowProgressDialog("Removing Item");
                    await Task.WhenAny(removeTask, Task.Delay(5000, cancellationTokenSource.Token));
                    HideProgressDialog();
                    if (!removeTask.IsCompleted)
                    {
                        await ShowMessage("Sorry, having trouble editing your wishlist as your network connection appears to running a little slow. Just type in the store name for now and we'll match it up later.", "Poor Network Connection", Strings.Ok);
                        return;
                    }

                    // The response to the removal carries the updated wish list, so the rows are
                    // rebuilt from it without a separate fetch.
                    await UpdateWishList(removeresponse, Strings.WishListRetrievalError);

                }
                
            }

        }

        /// <summary>
        /// Returns false and leaves the current rows in place when the response has no data or no
        /// items; otherwise it replaces all rows and notifies every bound property.
        /// </summary>
        public async Task<bool> UpdateWishList(HttpResponse<MagentoWishList> response, string errorMessage)
        {
            // The error flag passed in covers missing data and missing items, in addition to
            // whatever DisplayMessageIfError checks on the response itself.
            var isError = await response.DisplayMessageIfError(errorMessage, response.Data == null || response.Data.Items == null);

            // The second check runs only when the first found no error; after an error isEmpty is
            // simply false.
            var isEmpty = !isError ? await response.DisplayMessageIfError(errorMessage, response.Data.Items == null) : false;

            HideProgressDialog();

            if (isError || isEmpty)
                return false;

            _wishList = response.Data;

            // Keeps the first item of each store group only to read its store name and image for
            // the header; groups come in order of each store's first appearance.
            var itemGroups = from item in _wishList.Items
                             group item by item.StoreName into g
                             select g.First();

            // overwrite the existing cached _items
            _items = new List<WishListItemWrapper>();
            // Example: items A (store X), B (store Y), C (store X) give the rows header X, A, C,
            // header Y, B; headers use the flags true, false and items false, true.
            foreach (var group in itemGroups)
            {
                _items.Add(new WishListItemWrapper(new MagentoWishlistItem { Name = group.StoreName, StoreImage = group.StoreImage }, true, false, this));
                _items.AddRange((from item in _wishList.Items where item.StoreName == @group.StoreName select item).Select(item => new WishListItemWrapper(item, false, true, this)));
              
            }
            // Needed because _items is replaced as a new list rather than changed in place, so
            // bindings must be told to read it again.
            RaiseAllPropertiesChanged();

            return true;
        }

        /// <summary>
        /// Writes removeresponse for RemoveFromWishList to read after the timed wait.
        /// </summary>
        public async Task RemoveItemfromWishlist(int itemid)
        {

            removeresponse = await App.MagentoHelper.RemoveFromWishList(itemid);
        }
        private async void ShareWishList()
        {
            await ShowMessage("", "Not implemented", "ok");
        }

        /// <summary>
        /// Needs a good connection and a logged-in user; only rows whose Id is non-zero open the
        /// product screen, with the row serialised under "wishlistItem".
        /// </summary>
        private async void ShowProduct(WishListItemWrapper item)
        {
            //for performance isn't exactly consevering data but quite resource heavy on the server as its already
            //been downloaded. check for connection anyway
            var connResponse = await MagentoHelper.IsConnectionGood();
            if (connResponse.StatusCode != System.Net.HttpStatusCode.OK ||
                connResponse.Data == null)
            {
                await ShowMessage("Please check your network connection.", "Can't load item", Strings.Ok);
            }
            else
            {
                if (!App.MagentoHelper.IsUserLoggedIn)
                {
                    // Saved credentials are signed in with before the check below; without them a new
                    // account is registered, which opens My Account itself.
                    if (App.HttpHelper.IsSignedIn)
                        await UserSignin();
                    else
                        _ = UserSignin();
                }
                if (App.MagentoHelper.IsUserLoggedIn)
                {
                    //only works logged in. too much overhead to do it automatically.
                    if (item.Id != 0)
                    {
                        // Looks up the full item in the loaded wish list by Id to get its store
                        // name and image.
                        var newitem = _wishList.Items.First(a => a.Id == item.Id);
                        var param = new Dictionary<string, string>();
                        param.Add("wishlistItem", App.Serialisation.Serialise(item));
                        //passing the image to the productpage but the store elements as part to keep the 
                        //usage of the product page homogeneous.
                        if (_store == null)
                        {
                            // Without a store from the bundle, the product is tagged as coming
                            // from the home-screen wish list and a store is built from the item's
                            // name and image.
                            param.Add("source", ((int)ProductSource.HomescreenWishlist).ToString());
                            param.Add("store", App.Serialisation.Serialise(new MagentoStore()
                            {
                                Name = newitem.StoreName,
                                Image = newitem.StoreImage

                            }));
                        }
                        else
                        {
                            // With a store from the bundle, that store is forwarded and the source
                            // is marked as the basket wish list.
                            param.Add("source", ((int)ProductSource.BasketWishlist).ToString());
                            param.Add("store", App.Serialisation.Serialise(_store));
                        }

                        ShowViewModel<ProductViewModel>(param);
                    }
                }
            }
        }

        public void ShowAddProduct()
        {
            // A fresh GUID string serves as the barcode handed to the add-product screen.
            string barcode = string.Format("{0}", Guid.NewGuid());
            var param = new Dictionary<string, string>();
            param.Add("barcode", barcode);
         ShowViewModel <AddNewProductViewModel>(param);
        }
        public void ShowBasket()
        {
            // Subscribes before navigating so that the store chosen on the home screen reaches
            // BasketStoreChosen.
            _basketStoreToken = App.Messenger.Subscribe<StoreAddedMessage>(BasketStoreChosen);
            ShowViewModel<HomeScreenViewModel>();
        }
        private async void BasketStoreChosen(StoreAddedMessage message)
        {
            // Unsubscribing first means each ShowBasket call handles only one store choice.
            App.Messenger.Unsubscribe<StoreAddedMessage>(_basketStoreToken);
            var response = await MagentoHelper.FindStore(message.Storename);
            // Stops when the store lookup fails or returns no data; otherwise the basket opens for
            // the found store.
            if (await response.DisplayMessageIfError(Strings.StoreRetrievalError, response.Data == null))
            {
                return;
            }
            var param = new Dictionary<string, string>();
            param.Add("store", App.Serialisation.Serialise(response.Data.Store));
            ShowViewModel<BasketViewModel>(param);
        }
        /// <summary>
        /// Opens My Account only when the connection is good and, after any sign-in attempt, the
        /// user is logged in.
        /// </summary>
        public async void ShowMyAccount()
        {
            var connResponse = await MagentoHelper.IsConnectionGood();
            if (connResponse.StatusCode != System.Net.HttpStatusCode.OK ||
                connResponse.Data == null)
            {
                await ShowMessage("Please check your network connection.", "Can't load account", Strings.Ok);
            }
            else
            {
                        if (!App.MagentoHelper.IsUserLoggedIn)
                        {
                            // Saved credentials are signed in with before the check below; without them a new
                            // account is registered, which opens My Account itself.
                            if (App.HttpHelper.IsSignedIn)
                                await UserSignin();
                            else
                                _ = UserSignin();
                        }
                        if (App.MagentoHelper.IsUserLoggedIn)
                        {
                            ShowViewModel<MyAccountViewModel>();
                        }
            }
        }
        public async void ShowAddFriend()
        {
            var connResponse = await MagentoHelper.IsConnectionGood();
            if (connResponse.StatusCode != System.Net.HttpStatusCode.OK ||
                connResponse.Data == null)
            {
                await ShowMessage("Please check your network connection.", "Can't load friends", Strings.Ok);
            }
            else
            {
                var secureProtectedData = Mvx.Resolve<IMvxProtectedData>();
                var state = secureProtectedData.Unprotect("status");
                // Accounts created by automatic registration are stopped here until their details
                // are completed.
                if (state != null && state.Contains("autoregistered"))
                {
                    await ShowMessage("Please complete your account details.", "Can't load friends", Strings.Ok);
                }
                else
                {
                    if (!App.MagentoHelper.IsUserLoggedIn)
                    {
                        // Saved credentials are signed in with before the check below; without them a new
                        // account is registered, which opens My Account itself.
                        if (App.HttpHelper.IsSignedIn)
                            await UserSignin();
                        else
                            _ = UserSignin();
                    }
                    if (App.MagentoHelper.IsUserLoggedIn)
                    {
                        ShowViewModel<SelectFriendsViewModel>();
                    }
                }
            }
        }
        /// <summary>
        /// Signs in or registers, then loads the wish list only if Login reported success.
        /// </summary>
        public async Task UserSignin()
        {
            if (await Login())
            {
                LoadWishList();
            }
        }
        public void GoBack()
        {
            Close(this);
        }
        /// <summary>
        /// The command is created on first read and reused, so every binding gets the same
        /// instance.
        /// </summary>
        public MvxCommand<WishListItemWrapper> ShowProductCommand
        {
            get { _showProductCommand = _showProductCommand ?? new MvxCommand<WishListItemWrapper>(ShowProduct); return _showProductCommand; }
        }
        MvxCommand<WishListItemWrapper> _showProductCommand;
        MvxCommand ShareCommand
        {
            get { _shareCommand = _shareCommand ?? new MvxCommand(ShareWishList); return _shareCommand; }
        }
        MvxCommand _shareCommand;
    }
}
