// Replaces the shop's REST service: its in-memory state, loaded from seed.json, and the mapping to Core's answer model.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Callera.Core.Model;
using Newtonsoft.Json;

namespace Stubs.Service
{
    public class Store { public int Id; public string Name, Image; }
    public class Product { public int Id, StoreId; public string Name, Description, Barcode, Code, Colour, Size, Image; public decimal Price; public int[] Related; }
    public class Line { public int Id, ProductId, Qty; public string Colour, Size; }
    public class Card { public int Id; public string Mask; }
    public class Txn { public string Id, Store; public DateTime Date; public List<string> Lines; public decimal Delivery, Total; }

    public class Account
    {
        public int Id;
        public string Email, Password, FirstName, LastName, Town, Address1, Address2, Address3, Phone, PassCode;
        public List<string> Friends = new List<string>();
        public List<Line> Wishlist = new List<Line>(), Cart = new List<Line>();
        public List<Card> Cards = new List<Card>();
        public List<Txn> Transactions = new List<Txn>();
    }

    public class State
    {
        // Each account may have at most this many friends (friendship is mutual, so both sides count).
        public const int FriendLimit = 3;
        // Delivery: £3.95 on a quote whose goods come to less than £50; free from £50 and on an empty cart.
        public const decimal DeliveryCharge = 3.95m, FreeDeliveryFrom = 50m;

        public List<Store> Stores;
        public List<Product> Products;
        public List<Account> Accounts;
        public Dictionary<string, byte[]> Images;
        int _next = 1000;

        public static State Load(string path)
        {
            var s = JsonConvert.DeserializeObject<State>(File.ReadAllText(path));
            foreach (var l in s.Accounts.SelectMany(a => a.Wishlist)) l.Id = s.Next();
            return s;
        }

        public int Next() => ++_next;
        public Account Find(string email) => Accounts.FirstOrDefault(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase));
        public Product Prod(int id) => Products.FirstOrDefault(p => p.Id == id);
        public Store StoreOf(int productId) => Stores.First(t => t.Id == Prod(productId).StoreId);
        public static string Url(string b, string x) => x != null && x.StartsWith("/") ? b + x : x;
        public static string Money(decimal d) => "£" + d.ToString("0.00", CultureInfo.InvariantCulture);

        public static T Err<T>(T r, string error, int code = 0) where T : ResponseInfo
        {
            r.Status = ResponseStatus.Error;
            r.Error = error;
            r.TaskSpecificCode = code;
            return r;
        }

        public MagentoStore MS(Store t, string b) => new MagentoStore { Id = t.Id, Name = t.Name, Image = Url(b, t.Image) };

        public MagentoProduct MP(Product p, Account me, string b) => new MagentoProduct
        {
            Id = p.Id, Name = p.Name, Description = p.Description, Image = Url(b, p.Image), Barcode = p.Code ?? p.Barcode,
            Price = p.Price, FormattedPrice = Money(p.Price), Colour = p.Colour, Size = p.Size, RelatedProductIds = p.Related,
            InWishlist = me != null && me.Wishlist.Any(w => w.ProductId == p.Id)
        };

        public MagentoWishList Wishes(Account a, string b) => new MagentoWishList
        {
            Items = a.Wishlist.Select(w =>
            {
                var p = Prod(w.ProductId);
                var t = StoreOf(p.Id);
                return new MagentoWishlistItem { Id = w.Id, ProductId = p.Id, Name = p.Name, Image = Url(b, p.Image), Price = p.Price, StoreName = t.Name, StoreImage = Url(b, t.Image) };
            }).ToArray()
        };

        public MagentoQuote Quote(Account a)
        {
            var goods = a.Cart.Sum(l => Prod(l.ProductId).Price * l.Qty);
            var delivery = goods > 0 && goods < FreeDeliveryFrom ? DeliveryCharge : 0;
            return new MagentoQuote
            {
                Items = a.Cart.Select(l => new MagentoCartItem { Id = l.Id, ProductId = l.ProductId, Name = Prod(l.ProductId).Name, Price = Prod(l.ProductId).Price, Quantity = l.Qty, Colour = l.Colour, Size = l.Size }).ToArray(),
                DeliveryTotal = delivery,
                GrandTotal = goods + delivery
            };
        }

        public MagentoFriendsList FriendList(IEnumerable<Account> list) => new MagentoFriendsList
        {
            Friends = list.Select(f => new MagentoFriendsListItem { FriendEmail = f.Email, FriendName = f.FirstName + " " + f.LastName, FriendCity = f.Town }).ToArray()
        };

        public MagentoPaymentCardList CardList(Account a) => new MagentoPaymentCardList { Cards = a.Cards.Select(c => new MagentoPaymentCardMask { Id = c.Id, CardMask = c.Mask }).ToArray() };

        public MagentoUpdateAccount Info(Account a) => new MagentoUpdateAccount
        {
            Account = new MagentoCustomerAccountInfo { CustomerFirstName = a.FirstName, CustomerLastName = a.LastName, CustomerAddressLine1 = a.Address1, CustomerAddressLine2 = a.Address2, CustomerAddressLine3 = a.Address3, CustomerPhone = a.Phone }
        };
    }
}
