// Stand-in for the Soomla store (billing): unpaid, nothing is ever bought.
using System;
using System.Collections.Generic;

namespace Soomla.Store
{
    public class PurchasableVirtualItem
    {
        public string ItemId;
    }

    public static class StoreEvents
    {
        public static Action<PurchasableVirtualItem, string, Dictionary<string, string>> OnMarketPurchase = delegate { };
        public static Action<bool> OnRestoreTransactionsFinished = delegate { };
    }

    public static class StoreInventory
    {
        private static Dictionary<string, int> _Balances = new Dictionary<string, int>();

        public static int GetItemBalance(string itemId)
        {
            _Balances.TryGetValue(itemId, out int balance);
            Console.WriteLine("[Soomla] GetItemBalance " + itemId + " " + balance);
            return balance;
        }

        // For tests only; the game never calls it.
        public static void SetItemBalance(string itemId, int balance)
        {
            _Balances[itemId] = balance;
        }
    }

    public static class SoomlaStore
    {
        public static List<string> BuyRequests = new List<string>();
        public static int RestoreRequests;

        public static void BuyMarketItem(string productId, string payload)
        {
            Console.WriteLine("[Soomla] BuyMarketItem " + productId + " " + payload);
            // Only recorded: no purchase completes, so OnMarketPurchase never fires and balances
            // stay as set.
            BuyRequests.Add(productId);
        }

        public static void RestoreTransactions()
        {
            Console.WriteLine("[Soomla] RestoreTransactions");
            RestoreRequests++;
            // Reports success at once, restoring nothing.
            StoreEvents.OnRestoreTransactionsFinished(true);
        }
    }
}
