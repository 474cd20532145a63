/*
 * Switches a shop item's controls between three exclusive states: unpurchased shows the price and
 * Buy, purchased shows Use, and using shows the Used marker. Awake takes the Item on the same
 * object, and the item's OnPurchased event moves the UI to the purchased state automatically.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemUI : MonoBehaviour
{
    private Item _item;

    public Text Price;
    public Button BuyBtn;
    public Button UseBtn;
    public GameObject UsedBtn;

    private void Awake()
    {
        _item = GetComponent<Item>();
        _item.OnPurchased += StatePurchased;
    }

    public void StateUsing()
    {
        BuyBtn.gameObject.SetActive(false);
        UseBtn.gameObject.SetActive(false);
        UsedBtn.gameObject.SetActive(true);
        Price.gameObject.SetActive(false);
    }

    public void StateUnpurchased()
    {
        Price.text = _item.Price.ToString();
        BuyBtn.gameObject.SetActive(true);
        UseBtn.gameObject.SetActive(false);
        UsedBtn.gameObject.SetActive(false);
        Price.gameObject.SetActive(true);
    }

    public void StatePurchased()
    {
        BuyBtn.gameObject.SetActive(false);
        UsedBtn.gameObject.SetActive(false);
        UseBtn.gameObject.SetActive(true);
        Price.gameObject.SetActive(false);
    }
}
