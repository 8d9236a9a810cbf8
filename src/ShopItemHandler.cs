/*
 * Holds references to one shop row's value text, price text and buy button, which ShopPopup fills
 * in.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemHandler : MonoBehaviour
{
    public Text txtValue;
    public Text txtPrice;
    public Button button;
}
