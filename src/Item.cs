/*
 * Connects one shop skin to its saved state and its buttons. Awake routes the buy and use buttons
 * to the scene's Shop and redraws the item whenever Shop raises OnInfoUpdate, and Start draws it
 * once. States are checked as using, then purchased, then unpurchased, so a used item shows as
 * using even if it is not marked purchased.
 */
using System;
using UnityEngine;

/// <summary>
/// One skin in the shop. Purchased is kept per skin index; Used is the skin index saved under
/// "PlayerUse", which Shop.Using reads.
/// </summary>
public class Item : MonoBehaviour
{
    public int Price;
    public int Index;

    public event Action OnPurchased;

    private Shop _shop;
    private ItemUI _ui;

    public bool Purchased
    {
        get { return PlayerPrefs.GetInt("Purchased" + Index) == 1; }
        set
        {
            PlayerPrefs.SetInt("Purchased" + Index, value ? 1 : 0);
            if (value)
            {
                OnPurchased?.Invoke();
            }
        }
    }

    public bool Used
    {
        // With no saved choice GetInt gives 0, so the item with Index 0 counts as used by default.
        get { return PlayerPrefs.GetInt("PlayerUse") == Index; }
        set
        {
            // Setting false writes nothing, so only saving another item's index makes this one
            // unused.
            if (value)
            {
                PlayerPrefs.SetInt("PlayerUse", Index);
            }
        }
    }

    private void Awake()
    {
        _shop = FindObjectOfType<Shop>();
        _ui = GetComponent<ItemUI>();
        _ui.BuyBtn.onClick.AddListener(() => _shop.Buy(this));
        _ui.UseBtn.onClick.AddListener(() => _shop.Use(this));
        _shop.OnInfoUpdate += UpdateState;
    }

    private void Start()
    {
        UpdateState();
    }

    private void UpdateState()
    {
        if (Used)
        {
            _ui.StateUsing();
        }
        else if (Purchased)
        {
            _ui.StatePurchased();
        }
        else
        {
            _ui.StateUnpurchased();
        }
    }
}
