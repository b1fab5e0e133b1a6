/*
 * Maps Magento card masks and friends-list entries to the app's list item types, with each item
 * starting unselected.
 */
using System.Collections.Generic;
using System.Linq;
using Callera.Core.Model;

namespace Callera.Core.Extensions
{
    public static class MagentoExtensions
    {
        public static List<PaymentCardItem> GetItems(this MagentoPaymentCardMask[] cards)
        {
            return cards.Select(card => new PaymentCardItem
            {
                Id = card.Id,
                ObfuscatedPan = card.CardMask,
                Selected = false
            }).ToList();
        }

        public static List<FriendsListItem> GetItems(this MagentoFriendsListItem[] friends)
        {
            // Only email, name and city carry over; Selected starts false.
            return friends.Select(friend => new FriendsListItem()
            {
                FriendEmail = friend.FriendEmail,
                FriendName = friend.FriendName,
                FriendCity = friend.FriendCity,
                Selected = false
            }).ToList();
        }
    }
}
