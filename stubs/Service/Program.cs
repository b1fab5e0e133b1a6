// Replaces the shop's REST service (restservice.php) that MagentoHelper calls: ASP.NET Core minimal API over State.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Callera.Core.Model;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace Stubs.Service
{
    public class Program
    {
        public static void Main(string[] args) => Build(args).Run();

        class Req
        {
            public Account Me;
            public string Base, Body;
            public IQueryCollection Query;
            public string S(string k) => Query[k].FirstOrDefault();
            public int I(string k) => int.TryParse(S(k), out var n) ? n : 0;
            public T Json<T>() where T : new() => (Body.Length > 0 ? JsonConvert.DeserializeObject<T>(Body) : default(T)) ?? new T();
        }

        static readonly string[] Public = { "account/testconnection/v1", "stores/all/v1", "stores/findmatch/v1", "account/login/v1", "account/register/v1.1", "account/resetpassword/v1" };

        static bool Eq(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        static string E(string t) => (t ?? "").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");

        static IResult Html(string title, IEnumerable<string> lines) => Results.Content("<html><head><title>" + E(title) + "</title></head><body><h1>" + E(title) + "</h1>"
            + string.Concat(lines.Select(l => "<p>" + E(l) + "</p>")) + "</body></html>", "text/html", Encoding.UTF8);

        /// <summary>Builds the service on fresh state from seed.json beside the assembly; args as for Main (e.g. --urls).</summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            var app = builder.Build();
            var s = State.Load(Path.Combine(AppContext.BaseDirectory, "seed.json"));
            var routes = Routes(s);

            app.Map("/restservice.php/{**res}", async (HttpContext c, string res) =>
            {
                var body = await new StreamReader(c.Request.Body).ReadToEndAsync();
                lock (s)
                {
                    if (!routes.TryGetValue(res ?? "", out var handler))
                        return Results.Content(JsonConvert.SerializeObject(new ResponseInfo { Status = ResponseStatus.UnknownError, Error = "No such resource: " + res }), "application/json", null, 404);
                    Account me = null;
                    var auth = (string)c.Request.Headers.Authorization;
                    if (auth != null && auth.StartsWith("Basic "))
                    {
                        var pair = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':', 2);
                        me = s.Find(pair[0]);
                        if (me != null && (pair.Length < 2 || me.Password != pair[1])) me = null;
                    }
                    if (me == null && !Public.Contains(res)) return Results.StatusCode(401);
                    var answer = handler(new Req { Me = me, Body = body, Query = c.Request.Query, Base = c.Request.Scheme + "://" + c.Request.Host });
                    return answer == null ? Results.NotFound() : Results.Content(JsonConvert.SerializeObject(answer), "application/json");
                }
            });

            app.MapGet("/images/{name}", (string name) =>
            {
                lock (s)
                    return s.Images.TryGetValue(name, out var b) ? Results.Bytes(b, b[0] == 0x89 ? "image/png" : "image/jpeg") : Results.NotFound();
            });

            app.MapGet("/products/{id:int}", (int id) =>
            {
                lock (s)
                {
                    var p = s.Prod(id);
                    return p == null ? Results.NotFound() : Html(p.Name, new[] { s.StoreOf(id).Name, "Price: " + State.Money(p.Price), "Code: " + (p.Code ?? p.Barcode), p.Description });
                }
            });

            app.MapGet("/receipts/{id}", (string id) =>
            {
                lock (s)
                {
                    var t = s.Accounts.SelectMany(a => a.Transactions).FirstOrDefault(x => x.Id == id);
                    return t == null ? Results.NotFound() : Html("Receipt " + t.Id, new[] { "Date: " + t.Date.ToString("yyyy-MM-dd HH:mm"), "Store: " + t.Store }
                        .Concat(t.Lines).Concat(new[] { "Delivery: " + State.Money(t.Delivery), "Total: " + State.Money(t.Total) }));
                }
            });
            return app;
        }

        static Dictionary<string, Func<Req, ResponseInfo>> Routes(State s)
        {
            return new Dictionary<string, Func<Req, ResponseInfo>>
            {
                ["account/testconnection/v1"] = r => new MagentoBoolResponse { ResponseValue = r.S("teststring") == "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234567890" },

                ["account/login/v1"] = r =>
                {
                    var c = r.Json<MagentoCustomer>();
                    var a = s.Find(c.Email);
                    return a == null || a.Password != c.Password ? State.Err(new MagentoLoginResponse(), "Email or password incorrect", 1) : new MagentoLoginResponse { CustomerId = a.Id };
                },

                ["account/register/v1.1"] = r =>
                {
                    var c = r.Json<MagentoCustomer>();
                    if (s.Find(c.Email) != null) return State.Err(new MagentoRegistrationResponse(), "An account with this email already exists", 1);
                    var a = new Account
                    {
                        Id = s.Next(), Email = c.Email, Password = c.Password, FirstName = c.FirstName, LastName = c.LastName, Town = c.Town,
                        PassCode = string.IsNullOrEmpty(c.PassCode) ? null : c.PassCode,
                        Address1 = "Enter First Line of Address", Address2 = c.Town, Address3 = "Enter Your Postcode"
                    };
                    s.Accounts.Add(a);
                    return new MagentoRegistrationResponse { CustomerId = a.Id };
                },

                ["account/resetpassword/v1"] = r =>
                {
                    var a = s.Find(r.S("Email"));
                    if (a == null) return State.Err(new MagentoBoolResponse(), "No account with this email");
                    a.Password = Guid.NewGuid().ToString("N").Substring(0, 10);
                    Console.WriteLine($"MAIL to {a.Email}: Subject: Your new Callera password. Dear {a.FirstName}, your new password is {a.Password}");
                    return new MagentoBoolResponse { ResponseValue = true };
                },

                ["account/getinfo/v1"] = r => s.Info(r.Me),

                ["account/update/v1"] = r =>
                {
                    var i = r.Json<MagentoCustomerAccountInfo>();
                    r.Me.FirstName = i.CustomerFirstName; r.Me.LastName = i.CustomerLastName;
                    r.Me.Address1 = i.CustomerAddressLine1; r.Me.Address2 = i.CustomerAddressLine2; r.Me.Address3 = i.CustomerAddressLine3; r.Me.Phone = i.CustomerPhone;
                    return s.Info(r.Me);
                },

                ["account/shipping/v1"] = r =>
                {
                    var i = r.Json<MagentoShippingAccountInfo>();
                    r.Me.Address1 = i.CustomerShippingAddressLine1; r.Me.Address2 = i.CustomerShippingAddressLine2; r.Me.Address3 = i.CustomerShippingAddressLine3; r.Me.Phone = i.CustomerPhone;
                    return new MagentoUpdateShipping();
                },

                ["account/passcode/exists/v1"] = r => new MagentoBoolResponse { ResponseValue = r.Me.PassCode != null },
                ["account/passcode/verify/v1"] = r => new MagentoBoolResponse { ResponseValue = r.Me.PassCode != null && r.Me.PassCode == r.S("passcode") },
                ["account/passcode/change/v1"] = r =>
                {
                    var nw = r.S("newPasscode") ?? "";
                    if (r.Me.PassCode != null && r.Me.PassCode != r.S("currentPasscode")) return State.Err(new MagentoBoolResponse(), "The current passcode is incorrect");
                    if (nw.Length != 5 || !nw.All(char.IsDigit)) return State.Err(new MagentoBoolResponse(), "The new passcode must be 5 digits");
                    r.Me.PassCode = nw;
                    return new MagentoBoolResponse { ResponseValue = true };
                },

                ["account/paymentcards/all/v1"] = r =>
                    r.Me.PassCode == null || r.Me.PassCode != r.S("passcode") ? State.Err(new MagentoPaymentCardList(), "The passcode is incorrect") : s.CardList(r.Me),

                ["account/paymentcards/add/v1"] = r =>
                {
                    // The card arrives as a JSON body of named fields, never in the query string.
                    var f = r.Json<Dictionary<string, string>>();
                    string pan = f.GetValueOrDefault("cardNumber") ?? "", cvv = f.GetValueOrDefault("cardCVV") ?? "";
                    int.TryParse(f.GetValueOrDefault("cardExpiryMonth"), out var m);
                    int.TryParse(f.GetValueOrDefault("cardExpiryYear"), out var y);
                    int now = DateTime.UtcNow.Year * 12 + DateTime.UtcNow.Month;
                    if (y < 100) y += 2000;
                    var error = pan.Length < 16 || !pan.All(char.IsDigit) ? "The card number must have at least 16 digits"
                        : m < 1 || m > 12 ? "The expiry month is invalid"
                        : y * 12 + m < now ? "The card has expired"
                        : cvv.Length < 3 || cvv.Length > 4 || !cvv.All(char.IsDigit) ? "The CVV must have 3 or 4 digits" : null;
                    if (error != null) return State.Err(new MagentoPaymentCardList(), error);
                    r.Me.Cards.Add(new Card { Id = s.Next(), Mask = "**** **** **** " + pan.Substring(pan.Length - 4) });
                    return s.CardList(r.Me);
                },

                ["account/paymentcards/remove/v1"] = r =>
                    r.Me.Cards.RemoveAll(c => c.Id == r.I("cardId")) == 0 ? State.Err(new MagentoPaymentCardList(), "No such card on this account") : s.CardList(r.Me),

                ["paymentprocessing/submit/v1"] = r =>
                {
                    if (!r.Me.Cards.Any(c => c.Id == r.I("cardId"))) return State.Err(new MagentoPaymentResponse(), "No such card on this account");
                    if (r.Me.Cart.Count == 0) return State.Err(new MagentoPaymentResponse(), "The basket is empty");
                    var q = s.Quote(r.Me);
                    var t = new Txn
                    {
                        Id = Guid.NewGuid().ToString("N").Substring(0, 8).ToUpperInvariant(), Date = DateTime.Now, Delivery = q.DeliveryTotal, Total = q.GrandTotal,
                        Store = string.Join(", ", r.Me.Cart.Select(l => s.StoreOf(l.ProductId).Name).Distinct()),
                        Lines = q.Items.Select(i => $"{i.Quantity} x {i.Name} ({i.Colour}, {i.Size}) {State.Money(i.Price * i.Quantity)}").ToList()
                    };
                    r.Me.Transactions.Add(t);
                    r.Me.Cart.Clear();
                    return new MagentoPaymentResponse { Id = t.Id, ReceiptUrl = r.Base + "/receipts/" + t.Id };
                },

                ["account/transactions/all/v1"] = r => new MagentoTransactionList
                {
                    Transactions = r.Me.Transactions.Select(t => new MagentoTransaction { Id = t.Id, Date = t.Date, StoreName = t.Store, Total = t.Total }).ToArray()
                },

                ["stores/all/v1"] = r => new MagentoStoreList { Stores = s.Stores.Select(t => s.MS(t, r.Base)).ToArray() },
                ["stores/findmatch/v1"] = r =>
                {
                    var t = s.Stores.FirstOrDefault(x => Eq(x.Name, r.S("storename")));
                    return t == null ? null : new MagentoSingleStore { Store = s.MS(t, r.Base) };
                },

                ["products/single/id/v1"] = r => Product(s, r, s.Prod(r.I("productId"))),
                ["products/generic/barcode/v1"] = r => Product(s, r, Matches(s, r.S("barcode")).FirstOrDefault()),
                ["products/search/barcode/v1"] = r =>
                {
                    var stores = Matches(s, r.S("barcode")).Select(p => p.StoreId).Distinct().ToList();
                    return stores.Count == 0 ? State.Err(new MagentoSingleStore(), "Product not found", 1)
                        : stores.Count > 1 ? new MagentoSingleStore { TaskSpecificCode = 2 }
                        : new MagentoSingleStore { Store = s.MS(s.Stores.First(t => t.Id == stores[0]), r.Base) };
                },

                ["products/single/addproduct/v1"] = r =>
                {
                    // A store id that matches no store (an untagged post) puts the product in store 2, "Unknown Store".
                    var code = r.S("productcode");
                    var p = new Product { Id = s.Next(), StoreId = s.Stores.Any(t => t.Id == r.I("store")) ? r.I("store") : 2, Name = "Posted item", Barcode = r.S("barcode"), Image = r.S("imageid"), Description = "" };
                    p.Code = string.IsNullOrEmpty(code) ? p.Barcode : code;
                    s.Products.Add(p);
                    return Product(s, r, p);
                },
                ["products/single/updateproduct/v1"] = r =>
                {
                    var p = s.Prod(r.I("productid"));
                    var code = r.S("productcode");
                    if (p != null) p.Code = string.IsNullOrEmpty(code) ? p.Barcode : code;
                    return Product(s, r, p);
                },

                ["products/single/addimage/v1"] = r =>
                {
                    byte[] bytes;
                    try { bytes = Convert.FromBase64String(JsonConvert.DeserializeObject<string>(r.Body)); }
                    catch (Exception) { bytes = null; }
                    if (bytes == null || bytes.Length == 0) return State.Err(new MagentoProductURL(), "The image is not a base64 string");
                    var name = "u" + s.Next() + (bytes[0] == 0x89 ? ".png" : ".jpg");
                    s.Images[name] = bytes;
                    return new MagentoProductURL { URL = r.Base + "/images/" + name };
                },

                ["products/url/v1"] = r => s.Prod(r.I("productId")) == null ? State.Err(new MagentoProductURL(), "Product not found", 1)
                    : new MagentoProductURL { URL = r.Base + "/products/" + r.I("productId") },
                ["products/related/v1"] = r =>
                {
                    var p = s.Prod(r.I("productId"));
                    return p == null ? State.Err(new MagentoRelatedProductsResponse(), "Product not found", 1) : new MagentoRelatedProductsResponse
                    {
                        Products = (p.Related ?? new int[0]).Select(s.Prod).Where(x => x != null).Select(x => s.MP(x, r.Me, r.Base)).ToArray()
                    };
                },

                ["cart/v1"] = r => s.Quote(r.Me),
                ["cart/add/v1"] = r =>
                {
                    var p = s.Prod(r.I("productId"));
                    if (p == null) return State.Err(s.Quote(r.Me), "Product not found", 1);
                    string colour = r.S("colour"), size = r.S("size");
                    var line = r.Me.Cart.FirstOrDefault(l => l.ProductId == p.Id && l.Colour == colour && l.Size == size);
                    if (line == null) r.Me.Cart.Add(line = new Line { Id = s.Next(), ProductId = p.Id, Colour = colour, Size = size });
                    line.Qty += Math.Max(1, r.I("quantity"));
                    return s.Quote(r.Me);
                },
                ["cart/remove/v1.1"] = r =>
                {
                    var line = r.S("productId") != null ? r.Me.Cart.FirstOrDefault(l => l.ProductId == r.I("productId")) : r.Me.Cart.FirstOrDefault(l => l.Id == r.I("itemId"));
                    if (line == null) return State.Err(s.Quote(r.Me), "The item is not in the basket");
                    if (--line.Qty == 0) r.Me.Cart.Remove(line);
                    return s.Quote(r.Me);
                },
                ["cart/clear/v1"] = r =>
                {
                    r.Me.Cart.RemoveAll(l => s.Prod(l.ProductId).StoreId == r.I("storeId"));
                    return s.Quote(r.Me);
                },

                ["wishlist/getwithimages/v1"] = r => s.Wishes(r.Me, r.Base),
                ["wishlist/add/v1.1"] = r =>
                {
                    var id = r.I("productId");
                    if (s.Prod(id) == null) return State.Err(new MagentoWishList(), "Product not found", 1);
                    if (!r.Me.Wishlist.Any(w => w.ProductId == id)) r.Me.Wishlist.Add(new Line { Id = s.Next(), ProductId = id });
                    return s.Wishes(r.Me, r.Base);
                },
                ["wishlist/remove/v1.1"] = r => r.Me.Wishlist.RemoveAll(w => w.Id == r.I("wishlistItemId")) == 0
                    ? State.Err(new MagentoWishList(), "The item is not in your wishlist") : s.Wishes(r.Me, r.Base),
                ["wishlist/remove/product/v1.1"] = r =>
                {
                    r.Me.Wishlist.RemoveAll(w => w.ProductId == r.I("productId"));
                    return s.Wishes(r.Me, r.Base);
                },

                ["friends/getfriends/v1"] = r => s.FriendList(r.Me.Friends.Select(s.Find)),
                ["friends/findfriends/v1"] = r => s.FriendList(s.Accounts.Where(a => a != r.Me && (Eq(a.FirstName, r.S("name")) || Eq(a.LastName, r.S("name"))))),
                ["friends/addfriends/v1"] = r =>
                {
                    var f = s.Find(r.S("friendsemail"));
                    if (f == null || f == r.Me) return State.Err(new MagentoFriendsList(), "No other account has this email");
                    if (!r.Me.Friends.Contains(f.Email))
                    {
                        if (r.Me.Friends.Count >= State.FriendLimit || f.Friends.Count >= State.FriendLimit)
                            return State.Err(new MagentoFriendsList(), $"Friend limit reached: at most {State.FriendLimit} friends");
                        r.Me.Friends.Add(f.Email);
                        f.Friends.Add(r.Me.Email);
                    }
                    return s.FriendList(r.Me.Friends.Select(s.Find));
                },
                ["friends/removefriends/v1"] = r =>
                {
                    var f = s.Find(r.S("friendsemail"));
                    if (f == null || !r.Me.Friends.Remove(f.Email)) return State.Err(new MagentoFriendsList(), "Not one of your friends");
                    f.Friends.Remove(r.Me.Email);
                    return s.FriendList(r.Me.Friends.Select(s.Find));
                },
                ["friends/friendswishlist/v1.1"] = r =>
                {
                    var f = s.Find(r.S("friendsEmail"));
                    return f == null || !r.Me.Friends.Contains(f.Email) ? State.Err(new MagentoWishList(), "Not one of your friends") : s.Wishes(f, r.Base);
                },
                ["friends/checkwishlists/v1"] = r => new MagentoBoolResponse
                {
                    ResponseValue = r.Me.Friends.Select(s.Find).Any(f => f.Wishlist.Any(w => Eq(s.StoreOf(w.ProductId).Name, r.S("store"))))
                },
            };
        }

        static IEnumerable<Product> Matches(State s, string barcode) => s.Products.Where(p => barcode != null && (p.Barcode == barcode || p.Code == barcode));

        static ResponseInfo Product(State s, Req r, Product p) =>
            p == null ? State.Err(new MagentoProductResponse(), "Product not found", 1) : new MagentoProductResponse { Product = s.MP(p, r.Me, r.Base) };
    }
}
