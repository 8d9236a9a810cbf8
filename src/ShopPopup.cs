/*
 * Coin shop listing two consumable packs. On the first show it builds one row per pack from a
 * prefab, taking the localized price from the store controller or a fixed price string when the
 * product is null; later shows reuse those rows. Each row's button buys the consumable at its list
 * index, and the success callback maps that index to a coin amount and credits it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

using Common;
using UI;

public class ShopPopup : Popup
{
    public ShopItemHandler itemPrefab;
    public Transform itemParent;
    public VideoIcon videoIcon;
    
    /// <summary>
    /// Rows are kept in creation order, and a row's position here is the consumable index it buys.
    /// </summary>
    List<ShopItemHandler> listItem = new List<ShopItemHandler>();
    
    public override void OnShow(params object[] param)
    {
        MonoPersistent<GoogleAnalytic>.Instance.LogEvent(AnalyticEventDefine.ShowShop);
        
        // Rows are built only once, so a price read while the product is null keeps its fixed
        // string for this popup instance.
        if (listItem.Count == 0)
        {
            var product = MonoPersistent<StoreController>.Instance.GetConsumable(0);
            AddItem(Service<CommonService>.Instance.FormatNumber(20000), product == null ? "$0.99" : product.metadata.localizedPriceString);

            product = MonoPersistent<StoreController>.Instance.GetConsumable(1);
            AddItem(Service<CommonService>.Instance.FormatNumber(80000), product == null ? "$2.99" : product.metadata.localizedPriceString);
        }
       
        videoIcon.OnShow(2000);
    }
    
    public void AddItem(string value, string price)
    {
        var item = Instantiate(itemPrefab);
        item.gameObject.SetActive(true);
        item.transform.SetParent(itemParent);
        item.transform.localScale = itemPrefab.transform.localScale;
        item.txtValue.text = value;
        item.txtPrice.text = price;
        // Captured before Add, so the first row gets 0 and the second gets 1; the lambda closes
        // over this local copy, not over listItem.Count.
        int index = listItem.Count;
        item.button.onClick.AddListener(() => Buy(index));
        
        listItem.Add(item);
    }
    
    private void Buy(int index)
    {
        MonoPersistent<StoreController>.Instance.BuyConsumable(index, delegate(Product product)
        {
            int coinAdd = 0;
            
            switch (index)
            {
                case 0:
                    coinAdd = 20000;
                    MonoPersistent<GoogleAnalytic>.Instance.LogEvent(AnalyticEventDefine.BuyCoin20000);
                    break;
                    
                case 1:
                    coinAdd = 80000;
                    MonoPersistent<GoogleAnalytic>.Instance.LogEvent(AnalyticEventDefine.BuyCoin80000);
                    break;
            }
            
            // An index with no case leaves coinAdd at 0, so no coins are added.
            if (coinAdd > 0)
            {
                MonoPersistent<GameController>.Instance.AddCoin(coinAdd);
            }
        }, delegate(string error)
        {
            // Purchase errors are shown to the player as a notification.
            UIController.Instance.Notify(error, null);
        });
    }
}
