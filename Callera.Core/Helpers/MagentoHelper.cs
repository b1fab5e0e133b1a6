/*
 * Wraps each server call as an async method. Each method picks a fixed resource path, builds a
 * list of named Parameter values and an optional body object, and passes them with an HTTP method
 * to App.HttpHelper.Execute, returning its typed HttpResponse unchanged. Account, store and
 * connection calls are static, while cart, product, payment, passcode, wish list and friend calls
 * are instance methods. The only instance state is the email and password set by SetUserDetails
 * plus the two flags, and Logout clears all four. SetNewProduct and UpdateNewProduct write the
 * stored email and password into protected storage before sending. No method inspects the response
 * or catches exceptions, so anything thrown by Execute reaches the caller through the awaited
 * task.
 */
using System.Threading.Tasks;
using Callera.Core.Model;
using RestSharp.Portable;
using System.Collections.Generic;
using System;
using System.Linq;
using System.Net.Http;
using Beezy.MvvmCross.Plugins.SecureStorage;
using Cirrious.CrossCore;
using System.Net.Http.Headers;
using Cirrious.CrossCore.Platform;
using Newtonsoft.Json;

namespace Callera.Core.Helpers
{
    /// <summary>
    /// Holds the signed-in user's credentials and two session flags alongside the endpoint
    /// wrappers. Nothing in this class sets IsUserLoggedIn to true, so callers own that transition.
    /// </summary>
    public class MagentoHelper
    {
        /// <summary>
        /// Set only by SetUserDetails and cleared to null by Logout. It is read only by
        /// SetNewProduct and UpdateNewProduct, which protect it under the key "email".
        /// </summary>
        private string _email;
        /// <summary>
        /// Follows the same lifecycle as _email and is protected under the key "password". It stays
        /// null until SetUserDetails is called.
        /// </summary>
        private string _password;

        /// <summary>
        /// Leaves both credentials null and both flags false until SetUserDetails or the property
        /// setters are used.
        /// </summary>
        public MagentoHelper()
        {
            
        }

        /// <summary>
        /// Public settable flag that this class only ever resets to false, in Logout. Setting it to
        /// true after a successful Login is up to the caller.
        /// </summary>
        public bool IsUserLoggedIn { get; set; }

        /// <summary>
        /// Also reset to false by Logout, so each new session starts with it cleared unless the
        /// caller sets it again.
        /// </summary>
        public bool SkipInstructScreen { get; set; }

        /// <summary>
        /// Clears the stored credentials and both flags in memory only. It makes no server call and
        /// does not touch values already written to protected storage by SetNewProduct or
        /// UpdateNewProduct.
        /// </summary>
        public void Logout()
        {
            _email = null;
            _password = null;
            IsUserLoggedIn = false;
            SkipInstructScreen = false;
        }
 
        /// <summary>
        /// Stores the credentials as given, with no validation. Null or empty values are kept and
        /// later passed to Protect as they are.
        /// </summary>
        public void SetUserDetails(string email, string password) {
            _email = email;
            _password = password;
        }

        /// <summary>
        /// Sends a GET with a fixed test string to the connection test resource, and the answer
        /// arrives as a MagentoBoolResponse. Any exception comes from Execute, not from this
        /// method.
        /// </summary>
        public static async Task<HttpResponse<MagentoBoolResponse>> IsConnectionGood()
        {
            const string resource = "account/testconnection/v1";
            var parameters = new List<Parameter> {
                new Parameter {
                    Name = "teststring",
                    Value = "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890"
                }
            };

            return await App.HttpHelper.Execute<MagentoBoolResponse>(resource, parameters, HttpMethod.Get, null);   
        }

        /// <summary>
        /// Requests every store with location filtering turned off. Latitude and longitude are sent
        /// as the strings "0", while locationEnabled is the boolean false, so the mixed value types
        /// reach Execute as written.
        /// </summary>
        public static async Task<HttpResponse<MagentoStoreList>> GetStores()
        {
            const string resource = "stores/all/v1";
            var parameters = new List<Parameter> {
                new Parameter {
                    Name = "locationEnabled",
                    Value = false
                },
                new Parameter {
                    Name = "latitude",
                    Value = "0"
                },
                new Parameter {
                    Name = "longitude",
                    Value = "0"
                }
            };

            return await App.HttpHelper.Execute<MagentoStoreList>(resource, parameters, HttpMethod.Get, null);   
        }

        /// <summary>
        /// Passes the given store name unchanged, including null or empty, and expects a single
        /// matching store back.
        /// </summary>
        public static async Task<HttpResponse<MagentoSingleStore>> FindStore(string storename)
        {
            const string resource = "stores/findmatch/v1";
            var parameters = new List<Parameter> {
                new Parameter {
                    Name = "storename",
                    Value = storename
                }
            };

            return await App.HttpHelper.Execute<MagentoSingleStore>(resource, parameters, HttpMethod.Get, null);   
        }

        /// <summary>
        /// Sends the credentials as a MagentoCustomer body in a POST with an empty parameter list.
        /// It does not call SetUserDetails or change IsUserLoggedIn, so a caller that wants the
        /// credentials kept must do both after checking the response.
        /// </summary>
        public static async Task<HttpResponse<MagentoLoginResponse>> Login(string email, string password) {

            const string resource = "account/login/v1";

            var customer = new MagentoCustomer {
                Email = email,
                Password = password
            };

            return await App.HttpHelper.Execute<MagentoLoginResponse>(resource, new List<Parameter>(), HttpMethod.Post, customer);         
        }

        /// <summary>
        /// Posts the caller's customer object as is. The resource path carries a "v1.1" suffix,
        /// unlike the "v1" login path.
        /// </summary>
        public static async Task<HttpResponse<MagentoRegistrationResponse>> Register(MagentoCustomer customer) {
            
            const string resource = "account/register/v1.1";
            return await App.HttpHelper.Execute<MagentoRegistrationResponse>(resource, new List<Parameter>(), HttpMethod.Post, customer);
        }

        /// <summary>
        /// Posts the account info object as the body and returns a MagentoUpdateAccount, the same
        /// response type that GetAccountInformation returns.
        /// </summary>
        public static async Task<HttpResponse<MagentoUpdateAccount>> UpdateAccount(MagentoCustomerAccountInfo account) {
            const string resource = "account/update/v1";
            return await App.HttpHelper.Execute<MagentoUpdateAccount>(resource, new List<Parameter>(), HttpMethod.Post, account);
        }

        /// <summary>
        /// Has the same shape as UpdateAccount, but posts shipping info to its own resource and
        /// returns MagentoUpdateShipping.
        /// </summary>
        public static async Task<HttpResponse<MagentoUpdateShipping>> UpdateShippingAccount(MagentoShippingAccountInfo account) {
            const string resource = "account/shipping/v1";
            return await App.HttpHelper.Execute<MagentoUpdateShipping>(resource, new List<Parameter>(), HttpMethod.Post, account);
        }

        /// <summary>
        /// Fetches the current account with no parameters, so which account comes back is not
        /// chosen by anything in this method.
        /// </summary>
        public static async Task<HttpResponse<MagentoUpdateAccount>> GetAccountInformation() {
            const string resource = "account/getinfo/v1";
            return await App.HttpHelper.Execute<MagentoUpdateAccount>(resource, new List<Parameter>(), HttpMethod.Get, null);
        }

        /// <summary>
        /// Sends the email under the capitalised parameter name "Email", while other methods here
        /// use lower-case names such as "friendsemail".
        /// </summary>
        public static async Task<HttpResponse<MagentoBoolResponse>> ResetPassword(string email)
        {
            const string resource = "account/resetpassword/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "Email",
                    Value = email
                }
            };

            return await App.HttpHelper.Execute<MagentoBoolResponse>(resource, parameters, HttpMethod.Get, null);
        }

        /// <summary>
        /// Unlike the static account calls, the cart methods are instance members. GetCart itself
        /// still reads no instance state and sends an empty parameter list.
        /// </summary>
        public async Task<HttpResponse<MagentoQuote>> GetCart() {
            const string resource = "cart/v1";
            var parameters = new List<Parameter>();
            return await App.HttpHelper.Execute<MagentoQuote>(resource, parameters, HttpMethod.Get, null);
        }

        /// <summary>
        /// Sends all five values as GET parameters, and the updated MagentoQuote comes back.
        /// Colour, size and storeName are added even when null.
        /// </summary>
        public async Task<HttpResponse<MagentoQuote>> AddToCart(int productId, int quantity, string colour, string size, string storeName) {
            const string resource = "cart/add/v1";
            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "productId",
                    Value = productId
                },

                new Parameter
                {
                    Name = "quantity",
                    Value = quantity
                },
                new Parameter
                {
                    Name = "colour",
                    Value = colour
                },

                new Parameter
                {
                    Name = "size",
                    Value = size
                },
                new Parameter
                {
                    Name = "storeName",
                    Value = storeName
                }
            };

            return await App.HttpHelper.Execute<MagentoQuote>(resource, parameters, HttpMethod.Get, null);
        }

        /// <summary>
        /// Sends exactly one id parameter, and the flag chooses its name. For example,
        /// RemoveFromCart(42, true) sends productId=42, while RemoveFromCart(42, false) sends
        /// itemId=42.
        /// </summary>
        public async Task<HttpResponse<MagentoQuote>> RemoveFromCart(int itemOrProductId, bool isProductId)
        {

            const string resource = "cart/remove/v1.1";

            var parameters = new List<Parameter>();

            // True means the number is a product id; false means it is a cart item id.
            if (isProductId)
            {
                parameters.Add(new Parameter { Name = "productId", Value = itemOrProductId });
            }
            else
            {
                parameters.Add(new Parameter { Name = "itemId", Value = itemOrProductId });
            }


            return await App.HttpHelper.Execute<MagentoQuote>(resource, parameters, HttpMethod.Get, null);
        
        }

        /// <summary>
        /// Clears the cart for one store id and returns the resulting quote.
        /// </summary>
        public async Task<HttpResponse<MagentoQuote>> ClearCart(int storeId)
        {
            const string resource = "cart/clear/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "storeId",
                    Value = storeId
                }
            };

            return await App.HttpHelper.Execute<MagentoQuote>(resource, parameters, HttpMethod.Get, null);

        }

        /// <summary>
        /// Looks up a product by its numeric id alone, with no store parameter, unlike the barcode
        /// overload below.
        /// </summary>
        public async Task<HttpResponse<MagentoProductResponse>> GetProduct(int productId) {
            const string resource = "products/single/id/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "productId",
                    Value = productId
                }
            };

            return await App.HttpHelper.Execute<MagentoProductResponse>(resource, parameters, HttpMethod.Get, null);

        }

        /// <summary>
        /// Overload that looks up a product by barcode within one store, sending both barcode and
        /// storeId.
        /// </summary>
        public async Task<HttpResponse<MagentoProductResponse>> GetProduct(string productBarcode, int storeId) {
            const string resource = "products/single/barcode/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "barcode",
                    Value = productBarcode
                },
                new Parameter
                {
                    Name = "storeId",
                    Value = storeId
                }
            };

            return await App.HttpHelper.Execute<MagentoProductResponse>(resource, parameters, HttpMethod.Get, null);
        }

        /// <summary>
        /// Looks up by barcode with no store id, using the generic product resource.
        /// </summary>
        public async Task<HttpResponse<MagentoProductResponse>> GetGenericProduct(string productBarcode)
        {
            const string resource = "products/generic/barcode/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "barcode",
                    Value = productBarcode
                }
            };

            return await App.HttpHelper.Execute<MagentoProductResponse>(resource, parameters, HttpMethod.Get, null);

        }

        /// <summary>
        /// Searches by barcode but returns a MagentoSingleStore rather than a product response.
        /// </summary>
        public async Task<HttpResponse<MagentoSingleStore>> SearchGenericProduct(string productBarcode)
        {
            const string resource = "products/search/barcode/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "barcode",
                    Value = productBarcode
                }
            };

            return await App.HttpHelper.Execute<MagentoSingleStore>(resource, parameters, HttpMethod.Get, null);

        }

        /// <summary>
        /// First writes the current _email and _password into protected storage under "email" and
        /// "password", so the values from the latest SetUserDetails call are the ones stored. After
        /// Logout, both values are null. The four product fields are then sent as GET parameters.
        /// </summary>
        public async Task<HttpResponse<MagentoProductResponse>> SetNewProduct(int store, string productBarcode, string productCode, string imageId) {
            // Resolved from the MvvmCross IoC container on each call, so IMvxProtectedData must be
            // registered before this method runs.
            var protectedData = Mvx.Resolve<IMvxProtectedData>();
            protectedData.Protect("email", _email);
            protectedData.Protect("password", _password);
            

            const string resource = "products/single/addproduct/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "store",
                    Value = store
                },
                new Parameter
                {
                    Name = "barcode",
                    Value = productBarcode
                },
                new Parameter
                {
                    Name = "productcode",
                    Value = productCode
                },
                new Parameter
                {
                    Name = "imageid",
                    Value = imageId
                }
        };

            return await App.HttpHelper.Execute<MagentoProductResponse>(resource, parameters, HttpMethod.Get, null);
        }

        /// <summary>
        /// Protects the credentials in the same way as SetNewProduct, then sends the product id and
        /// the new product code.
        /// </summary>
        public async Task<HttpResponse<MagentoProductResponse>> UpdateNewProduct(int productid, string productCode)
        {
            var protectedData = Mvx.Resolve<IMvxProtectedData>();
            protectedData.Protect("email", _email);
            protectedData.Protect("password", _password);


            const string resource = "products/single/updateproduct/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "productid",
                    Value = productid
                },
               
                new Parameter
                {
                    Name = "productcode",
                    Value = productCode
                }
                
            };

            return await App.HttpHelper.Execute<MagentoProductResponse>(resource, parameters, HttpMethod.Get, null);
        }

        /// <summary>
        /// Sends the file string as the POST body with no parameters and returns a
        /// MagentoProductURL.
        /// </summary>
        public async Task<HttpResponse<MagentoProductURL>> LoadNewImage(string filestring)
        {
            const string resource = "products/single/addimage/v1";

            var parameters = new List<Parameter>();

            return await App.HttpHelper.Execute<MagentoProductURL>(resource, parameters, HttpMethod.Post, filestring);
        }

        /// <summary>
        /// Fetches the URL for one product by its id.
        /// </summary>
        public async Task<HttpResponse<MagentoProductURL>> GetProductURL(int productId)
        {
            const string resource = "products/url/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "productId",
                    Value = productId
                }
            };

            return await App.HttpHelper.Execute<MagentoProductURL>(resource, parameters, HttpMethod.Get, null);

        }

        /// <summary>
        /// Always sends barcode, even when it is null or empty, and adds productId only in that
        /// case. With barcode "123" and productId 7, only barcode=123 is sent. With barcode "" and
        /// productId 7, both barcode="" and productId=7 are sent.
        /// </summary>
        public async Task<HttpResponse<MagentoBoolResponse>> IsProductInCart(int productId, string barcode)
        {
            const string resource = "cart/status/v1";

            var parameters = new List<Parameter>();
            parameters.Add(new Parameter
            {
                Name = "barcode",
                Value = barcode
            });

            if (string.IsNullOrEmpty(barcode)) parameters.Add(new Parameter
            {
                Name = "productId",
                Value = productId
            });

            return await App.HttpHelper.Execute<MagentoBoolResponse>(resource, parameters, HttpMethod.Get, null);
        }

        /// <summary>
        /// Sends both ids and returns the related products for that product in that store.
        /// </summary>
        public async Task<HttpResponse<MagentoRelatedProductsResponse>> GetRelatedProducts(int productId, int storeId)
        {
            const string resource = "products/related/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "productId",
                    Value = productId
                },
                new Parameter
                {
                    Name = "storeId",
                    Value = storeId
                }
            };

            return await App.HttpHelper.Execute<MagentoRelatedProductsResponse>(resource, parameters, HttpMethod.Get, null);
        }

        // Payment type methods
        public async Task<HttpResponse<MagentoPaymentCardList>> GetPaymentCards(string passcode)
        {
            // Lists the saved cards, with the passcode sent as a GET parameter.
            const string resource = "account/paymentcards/all/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "passcode",
                    Value = passcode
                }

            };

            return await App.HttpHelper.Execute<MagentoPaymentCardList>(resource, parameters, HttpMethod.Get, null);
        }

        /// <summary>
        /// Submits payment with a saved card chosen by id. Only the card id is sent; no amount or
        /// cart data is included in this request.
        /// </summary>
        public async Task<HttpResponse<MagentoPaymentResponse>> SubmitPayment(int cardId)
        {
            const string resource = "paymentprocessing/submit/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "cardId",
                    Value = cardId
                }

            };

            return await App.HttpHelper.Execute<MagentoPaymentResponse>(resource, parameters, HttpMethod.Get, null);

        }

        /// <summary>
        /// Builds the card fields as named parameters, then turns them into a name-to-value
        /// dictionary that becomes the POST body. The query parameter list stays empty, and the
        /// four names are distinct, so ToDictionary meets no duplicate key.
        /// </summary>
        public async Task<HttpResponse<MagentoPaymentCardList>> AddPaymentCard(MagentoPaymentCard card)
        {
            const string resource = "account/paymentcards/add/v1";
            // The "00" format pads to at least two digits, so month 3 becomes "03".
            string expiryMonth = card.CardExpiry.Month.ToString("00");
            // The same format never truncates, so a four-digit year such as 2025 stays "2025".
            // Only a year below 10 would gain a leading zero.
            string expiryYear = card.CardExpiry.Year.ToString("00");

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "cardNumber",
                    Value = card.Pan
                },
                new Parameter
                {
                    Name = "cardExpiryMonth",
                    Value = expiryMonth
                },
                new Parameter
                {
                    Name = "cardExpiryYear",
                    Value = expiryYear
                },
                new Parameter
                {
                    Name = "cardCVV",
                    Value = card.Cvv
                }

            };

            // The card details go in the body of a POST, never in the URL.
            return await App.HttpHelper.Execute<MagentoPaymentCardList>(resource, new List<Parameter>(), HttpMethod.Post, parameters.ToDictionary(p => p.Name, p => p.Value));
        }

        /// <summary>
        /// Removes a saved card by id and returns the card list from the response.
        /// </summary>
        public async Task<HttpResponse<MagentoPaymentCardList>>RemovePaymentCard(int cardId)
        {
            const string resource = "account/paymentcards/remove/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "cardId",
                    Value = cardId
                }

            };

            return await App.HttpHelper.Execute<MagentoPaymentCardList>(resource, parameters, HttpMethod.Get, null);

        }

        /// <summary>
        /// Fetches all transactions, sending no parameters.
        /// </summary>
        public async Task<HttpResponse<MagentoTransactionList>> GetTransactionHistory()
        {
            const string resource = "account/transactions/all/v1";

            var parameters = new List<Parameter>();
            
            return await App.HttpHelper.Execute<MagentoTransactionList>(resource, parameters, HttpMethod.Get, null);

        }

        /// <summary>
        /// Asks whether a passcode is set, sending no parameters.
        /// </summary>
        public async Task<HttpResponse<MagentoBoolResponse>> PasscodeExists()
        {
            const string resource = "account/passcode/exists/v1";
            return await App.HttpHelper.Execute<MagentoBoolResponse>(resource, new List<Parameter>(), HttpMethod.Get, null);
        }

        /// <summary>
        /// Sends the passcode to be checked and returns the boolean response.
        /// </summary>
        public async Task<HttpResponse<MagentoBoolResponse>> VerifyPasscode(string passcode)
        {
            const string resource = "account/passcode/verify/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "passcode",
                    Value = passcode
                }

            };

            return await App.HttpHelper.Execute<MagentoBoolResponse>(resource, parameters, HttpMethod.Get, null);
        }
    
        /// <summary>
        /// Sends both the current and the new passcode in one GET request.
        /// </summary>
        async public Task<HttpResponse<MagentoBoolResponse>> ChangePasscode(string currentPasscode, string newPasscode)
        {
            const string resource = "account/passcode/change/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "currentPasscode",
                    Value = currentPasscode
                },
                new Parameter
                {
                    Name = "newPasscode",
                    Value = newPasscode
                }

            };

            return await App.HttpHelper.Execute<MagentoBoolResponse>(resource, parameters, HttpMethod.Get, null);
        }
    
        /// <summary>
        /// Fetches the wish list from the resource that includes images.
        /// </summary>
        public async Task<HttpResponse<MagentoWishList>> GetWishList()
        {
            const string resource = "wishlist/getwithimages/v1";
            return await App.HttpHelper.Execute<MagentoWishList>(resource, new List<Parameter>(), HttpMethod.Get, null);
        }
    
        /// <summary>
        /// Removes an entry by wish list item id, while the overload below removes by product
        /// instead.
        /// </summary>
        public async Task<HttpResponse<MagentoWishList>> RemoveFromWishList(int wishlistItemId)
        {
            const string resource = "wishlist/remove/v1.1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "wishlistItemId",
                    Value = wishlistItemId
                }
            };

            return await App.HttpHelper.Execute<MagentoWishList>(resource, parameters, HttpMethod.Get, null);
        }

        /// <summary>
        /// Reads product.Id before any request is made, so a null product throws a
        /// NullReferenceException here rather than reaching the server.
        /// </summary>
        public async Task<HttpResponse<MagentoWishList>> RemoveFromWishList(MagentoProduct product)
        {
            const string resource = "wishlist/remove/product/v1.1";


            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "productId",
                    Value = product.Id
                }
            };

            return await App.HttpHelper.Execute<MagentoWishList>(resource, parameters, HttpMethod.Get, null);
        }

        /// <summary>
        /// Adds a product by id and returns the updated wish list.
        /// </summary>
        public async Task<HttpResponse<MagentoWishList>> AddToWishList(int productId)
        {
            const string resource = "wishlist/add/v1.1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "productId",
                    Value = productId
                }
            };

            return await App.HttpHelper.Execute<MagentoWishList>(resource, parameters, HttpMethod.Get, null);
        }

        /// <summary>
        /// Returns a boolean response for whether the product is on the wish list.
        /// </summary>
        public async Task<HttpResponse<MagentoBoolResponse>> IsInWishlist(int productId)
        {
            const string resource = "wishlist/status/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "productId",
                    Value = productId
                }
            };

            return await App.HttpHelper.Execute<MagentoBoolResponse>(resource, parameters, HttpMethod.Get, null);
        }

        /// <summary>
        /// Looks up another user's wish list by that user's email.
        /// </summary>
        public async Task<HttpResponse<MagentoWishList>> GetFriendsWishList(string friendsEmail)
        {
            const string resource = "friends/friendswishlist/v1.1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "friendsEmail",
                    Value = friendsEmail
                }
            };

            return await App.HttpHelper.Execute<MagentoWishList>(resource, parameters, HttpMethod.Get, null);
        }

        /// <summary>
        /// The store name is sent under the parameter name "store", not "storename".
        /// </summary>
        public async Task<HttpResponse<MagentoBoolResponse>> CheckWishLists(string storename)
        {
            const string resource = "friends/checkwishlists/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "store",
                    Value = storename
                }
            };

            return await App.HttpHelper.Execute<MagentoBoolResponse>(resource, parameters, HttpMethod.Get, null);
        }

        /// <summary>
        /// Lists friends, sending no parameters.
        /// </summary>
        public async Task<HttpResponse<MagentoFriendsList>> GetFriends()
        {
            const string resource = "friends/getfriends/v1";
            return await App.HttpHelper.Execute<MagentoFriendsList>(resource, new List<Parameter>(), HttpMethod.Get, null);
        }

        /// <summary>
        /// Searches by name and returns the same friends list type as the add and remove calls.
        /// </summary>
        public async Task<HttpResponse<MagentoFriendsList>> FindFriends(string name)
        {
            const string resource = "friends/findfriends/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "name",
                    Value = name
                }
            };

            return await App.HttpHelper.Execute<MagentoFriendsList>(resource, parameters, HttpMethod.Get, null);
        }

        /// <summary>
        /// Removes a friend by email and returns the friends list from the response.
        /// </summary>
        public async Task<HttpResponse<MagentoFriendsList>> RemoveFriend(string friendsemail)
        {
            const string resource = "friends/removefriends/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "friendsemail",
                    Value = friendsemail
                }
            };

            return await App.HttpHelper.Execute<MagentoFriendsList>(resource, parameters, HttpMethod.Get, null);
        }

        /// <summary>
        /// Adds a friend by email, using the same all-lower-case parameter name "friendsemail" as
        /// RemoveFriend.
        /// </summary>
        public async Task<HttpResponse<MagentoFriendsList>> AddFriend(string friendsemail)
        {
            const string resource = "friends/addfriends/v1";

            var parameters = new List<Parameter>
            {
                new Parameter
                {
                    Name = "friendsemail",
                    Value = friendsemail
                }
            };

            return await App.HttpHelper.Execute<MagentoFriendsList>(resource, parameters, HttpMethod.Get, null);
        }
    }
}
