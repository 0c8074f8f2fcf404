/*
 * Starts an in-app purchase for the product id the caller passes.
 */
using UnityEngine;

public class UI_InterfaceCell_InternalPurchase : MonoBehaviour
{
    public void ClickInternalPurchase(string str)
    {
        Singleton<GL_IAP_Logic>._instance.BuyProduct(str);
    }
}
