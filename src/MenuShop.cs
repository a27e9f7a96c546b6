/*
 * Shows an in-app purchase panel that raises the life maximum and applies the upgrade. Start
 * re-applies it when the store inventory already holds the item. OnOpen picks the buy or bought
 * button and subscribes OnPurchase to market purchase events. OnBuyMaxLife starts the store
 * purchase, and OnPurchase receives its completion. A restore goes through an alert whose reply
 * reaches ConfirmRestore.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Soomla;
using Soomla.Store;

public class MenuShop : MonoBehaviour
{
  public GameObject UI;
  public GameObject ButtonsAndroid;
  public GameObject ButtonsiOS;

  /// <summary>
  /// Static, so all readers share one price; with 99 the label set in Start reads ×6  \99, since
  /// the escaped pair is a single backslash.
  /// </summary>
  public static int Price = 99;
  public Text TextValue;

  private GameObject _Buy;
  private GameObject _Bought;
  private GameObject _Restore;

  //---------------------------------------------------------------
  // Event

  void Start()
  {
    // The item is owned but the live LifeMax is below LIFE_PURCHASE, so the upgrade has not been
    // applied yet; the saved value and the live LifeManager are both raised, then life is
    // refilled.
    if (StoreInventory.GetItemBalance(Define.PURCHASE_ITEM_ID) > 0 && 
        Singleton<LifeManager>.Instance.LifeMax < Define.LIFE_PURCHASE)
    {
      Singleton<SaveManager>.Instance.Game.LifeMax = Define.LIFE_PURCHASE;
      Singleton<LifeManager>.Instance.LifeMax = Define.LIFE_PURCHASE;
      Singleton<LifeManager>.Instance.FullLife();
    }

    _Buy = ButtonsAndroid.transform.FindChild("buy").gameObject;
    _Bought = ButtonsAndroid.transform.FindChild("bought").gameObject;

    TextValue.text = "×6  \\" + Price;
  }

  void Update()
  {
    if (UIHelper.OnBackKey() && UI.activeSelf)
    {
      OnClose();
    }
  }

  //---------------------------------------------------------------

  public void OnOpen()
  {
    UI.SetActive(true);
    UIHelper.IsShowUI = true;

    if (StoreInventory.GetItemBalance(Define.PURCHASE_ITEM_ID) > 0)
    {
      _Buy.SetActive(false);
      _Bought.SetActive(true);
    }
    else
    {
      _Buy.SetActive(true);
      _Bought.SetActive(false);
      _Buy.GetComponent<Button>().interactable = true;
    }

    // Removing before adding keeps a single subscription however often the panel is opened;
    // removing an absent handler has no effect.
    StoreEvents.OnMarketPurchase -= OnPurchase;
    StoreEvents.OnMarketPurchase += OnPurchase;

    AdHalfBannerMenu.Hide();

    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Decide);
  }

  public void OnClose()
  {
    UI.SetActive(false);
    UIHelper.IsShowUI = false;
    AdHalfBannerMenu.Show();

    Singleton<SoundManager>.Instance.PlaySe(SoundManager.Se.Cancel);
  }

  public void OnBuyMaxLife()
  {
    SoomlaStore.BuyMarketItem(Define.PURCHASE_MAXIMUM_LIFE_ID, Define.PURCHASE_ITEM_ID);
    // The analytics event is sent when the purchase is requested, before OnPurchase runs.
    Singleton<Analytics>.Instance.SendEvent("Purchased", "label", "action", 0);
  }

  public void OnPurchase(PurchasableVirtualItem pvi, string purchaseToken, Dictionary<string, string> payload)
  {
    Singleton<SaveManager>.Instance.Game.LifeMax = Define.LIFE_PURCHASE;
    Singleton<LifeManager>.Instance.LifeMax = Define.LIFE_PURCHASE;
    Singleton<LifeManager>.Instance.FullLife();

    OnClose();
  }

  public void OnRestoreButton()
  {
    StoreEvents.OnRestoreTransactionsFinished -= OnRestoreTransactionsFinished_iOS;
    StoreEvents.OnRestoreTransactionsFinished += OnRestoreTransactionsFinished_iOS;
    Plugins.ShowAlert("復元しますか？", "以前購入したアイテムを復元しますか？", "YES", "NO", "Canvas", "ConfirmRestore");
  }

  public static void OnRestoreTransactionsFinished(bool success)
  {
    if (success)
    {
    }
  }

  public void OnRestoreTransactionsFinished_iOS(bool success)
  {
  }

  //---------------------------------------------------------------

  public bool Active
  {
    get { return UI.activeSelf; }
  }

  /// <summary>
  /// Reply "0" starts the store restore and disables the buy button; "1" and any other id change
  /// nothing.
  /// </summary>
  public void ConfirmRestore(string id)
  {
    switch(id)
    {
      case "0":
        SoomlaStore.RestoreTransactions();
        _Buy.GetComponent<Button>().interactable = false;
        break;
      case "1":
        break;
    }
  }
}
