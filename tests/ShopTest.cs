/*
 * Drives the shop panel through the store plugin stubs: a buy press only asks the store, a market
 * purchase event raises and refills lives, an owned item raises the cap on entering the menu,
 * restore waits for an alert reply, and the back key closes only the shop.
 */
using Soomla.Store;
using Xunit;

/// <summary>
/// Job 16: the shop.
/// </summary>
public class ShopTest : GameTest
{
    [Fact]
    public void UnpaidBuyAsksTheStoreAndAPurchaseRaisesTheCapAndFillsIt()
    {
        Boot();
        Save.Stage.EnterLevel = 1;
        Play("press Start", "wait 2");
        Life.SubLife();
        string log = Play("press Shop", "look", "press buy", "look");
        Assert.Contains("button buy: pressable", log);
        Assert.Null(Find("bought"));
        Assert.Contains("[Soomla] BuyMarketItem " + Define.PURCHASE_MAXIMUM_LIFE_ID, log);
        Assert.Contains("text Life: 5", log);
        Assert.Equal(6, Life.LifeMax);

        // Firing the purchase event directly doubles the cap from 6 to 12, fills life from 5 to 12
        // and closes the panel.
        StoreEvents.OnMarketPurchase(null, "", null);
        Assert.Contains("text Life: 12", Play("wait 0.1", "look"));
        Assert.Equal(12, Life.LifeMax);
        Assert.Null(Find("ShopPanel"));

        StoreInventory.SetItemBalance(Define.PURCHASE_ITEM_ID, 1);
        Play("press Shop");
        Assert.NotNull(Find("bought"));
        Assert.Null(Find("buy"));
    }

    [Fact]
    public void AnOwnedItemRaisesTheCapAtTheMenuAndRestoreGoesThroughTheAlert()
    {
        Boot();
        Save.Stage.EnterLevel = 1;
        StoreInventory.SetItemBalance(Define.PURCHASE_ITEM_ID, 1);
        Play("press Start", "wait 2");
        Assert.Equal(12, Life.LifeMax);
        Assert.Equal(12, Life.Life);

        StoreInventory.SetItemBalance(Define.PURCHASE_ITEM_ID, 0);

        int restores = SoomlaStore.RestoreRequests;
        Play("press Shop", "press Restore");
        // The elements from index 4 on name the receiving object and method for the alert reply,
        // which the next step sends by hand.
        Assert.Equal(new[] { "Canvas", "ConfirmRestore" }, Plugins.LastAlert[4..]);
        string log = Play("send Canvas ConfirmRestore 1", "send Canvas ConfirmRestore 0", "look");
        // Across the two replies sent, the request count rises by exactly one.
        Assert.Equal(restores + 1, SoomlaStore.RestoreRequests);
        Assert.Contains("button buy: not pressable", log);
    }

    [Fact]
    public void TheBackKeyClosesTheShopAndOpensNothingElse()
    {
        Boot();
        Save.Stage.EnterLevel = 1;
        Play("press Start", "wait 2", "press Shop", "back");
        Assert.Null(Find("ShopPanel"));
        Assert.Null(Find("ExitMenu"));
    }
}
