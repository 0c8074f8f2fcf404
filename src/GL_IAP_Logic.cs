/*
 * Starts purchases through Billing and grants the product when the callback reports payment. The
 * ad-free flag is saved to a JSON file and restored when the singleton is constructed, the unlock
 * products call GL_SkinManager, and the coin products add money through GL_CoreData. Every paid
 * purchase then shows the reward popup with the product's index in _productIDs.
 */
using System;
using Stores;
using UnityEngine;

/// <summary>
/// 内购: 购买商品, 支付成功后发放商品
/// </summary>
public class GL_IAP_Logic : Singleton<GL_IAP_Logic>
{
    /// <summary>
    /// 商品id, 顺序同商店界面 (也是奖励弹窗 PopGoodReward 的图片序号)
    /// </summary>
    private static readonly string[] _productIDs =
    {
        "no_ads", "unlock_animals", "unlock_accessories", "unlock_tails", "small_coins", "bundle_coins", "chest_coins"
    };

    public bool _isNoAds;

    private GL_FileReadWirte _fileReadWirte = new GL_FileReadWirte();

    /// <summary>
    /// Reads saved data in the constructor; a missing or unreadable file makes Read return null,
    /// which leaves _isNoAds false.
    /// </summary>
    public GL_IAP_Logic()
    {
        _fileReadWirte.Init("IAPData");
        ArchivedData_IAP data = _fileReadWirte.Read() as ArchivedData_IAP;
        if (data != null)
        {
            _isNoAds = data._isNoAds;
        }
    }

    public void BuyProduct(string productID)
    {
        Billing.Purchase(productID, CB_Purchase);
    }

    private void CB_Purchase(string productID, bool isPaid)
    {
        // Unpaid results are only logged and grant nothing.
        if (!isPaid)
        {
            Debug.Log("purchase failed: " + productID);
            return;
        }

        switch (productID)
        {
            case "no_ads":
                _isNoAds = true;
                // A new record holding only this flag is written, replacing the file's contents.
                _fileReadWirte.Wirte(new ArchivedData_IAP { _isNoAds = true });
                Singleton<GL_SkinManager>._instance.UnlockHero(12, true);
                break;
            case "unlock_animals":
                Singleton<GL_SkinManager>._instance.UnlockHero_All();
                break;
            case "unlock_accessories":
                Singleton<GL_SkinManager>._instance.UnlockDecorate_All();
                break;
            case "unlock_tails":
                Singleton<GL_SkinManager>._instance.UnlockTrail_All();
                break;
            case "small_coins":
                Singleton<GL_CoreData>._instance.AddMoney(3000);
                break;
            case "bundle_coins":
                Singleton<GL_CoreData>._instance.AddMoney(8000);
                break;
            case "chest_coins":
                Singleton<GL_CoreData>._instance.AddMoney(15000);
                break;
        }

        // An ID not found in _productIDs gives index -1; for example, small_coins gives 4.
        Singleton<UI_Diplomats>._instance.ShowUI("PopGoodReward", Array.IndexOf(_productIDs, productID));
    }
}

/// <summary>
/// 内购存档数据
/// </summary>
[System.Serializable]
public class ArchivedData_IAP
{
    public bool _isNoAds;
}
