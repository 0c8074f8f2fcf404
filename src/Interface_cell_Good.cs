/*
 * Fills one shop item cell from its Data_Good: icon, reward text, price, and a buy button that
 * starts the in-app purchase for the item's product id. The product id "no_ads" gets the smaller
 * reward font and no coin icon; every other id gets the larger font and the coin icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_InterfaceCell_Good : MonoBehaviour
{
    private Data_Good _data;

    public void Init(Data_Good data)
    {
        _data = data;

        Image img_good = SUIFW.UnityHelper.GetTheChildNodeComponetScripts<Image>(gameObject, "img_good");
        if (img_good != null)
        {
            img_good.overrideSprite = data._sprite;
        }

        Text t_num = SUIFW.UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "t_num");
        if (t_num != null)
        {
            t_num.text = _data._reward;

            if (data._iapID == "no_ads")
            {
                t_num.fontSize = 52;
            }
            else
            {
                t_num.fontSize = 72;
            }
        }

        Text t_value = SUIFW.UnityHelper.GetTheChildNodeComponetScripts<Text>(gameObject, "t_value");
        if (t_value != null)
        {
            t_value.text = _data._price;
        }

        // The prefab must contain an img_value node holding a Button, because the listener is
        // added without a null check.
        Button btn_value = SUIFW.UnityHelper.GetTheChildNodeComponetScripts<Button>(gameObject, "img_value");
        btn_value.onClick.AddListener(Btn_Buy);

        Transform imgCoinTF = SUIFW.UnityHelper.FindTheChildNode(gameObject, "img_coin");
        if (imgCoinTF != null)
        {
            bool b = _data._iapID == "no_ads";
            imgCoinTF.gameObject.SetActive(!b);
        }
    }

    private void Btn_Buy()
    {
        Singleton<GL_IAP_Logic>._instance.BuyProduct(_data._iapID);
    }
}

public class Data_Good
{
    public Sprite _sprite;
    public string _reward;
    public string _price;
    public string _iapID;
}
