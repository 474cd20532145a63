/*
 * Applies shop purchases and selections to the player's skin. Buy charges the item's price through
 * the CoinController on the same object and, on success, marks the item purchased and used. Both
 * Buy and Use then reapply the skin index read from the PlayerUse preference and raise
 * OnInfoUpdate.
 */
using System;
using UnityEngine;

public class Shop : MonoBehaviour
{
    private CoinController _coin;
    private GameController _gameController;
    private Player _player;

    public int Using => PlayerPrefs.GetInt("PlayerUse");

    public event Action OnInfoUpdate;

    private void Awake()
    {
        _coin = GetComponent<CoinController>();
        _gameController = GetComponent<GameController>();
        _player = FindObjectOfType<Player>();

        ChangePlayer(Using);
    }

    public void ChangePlayer(int index)
    {
        _player.ChangeSkin(index);
    }

    public void Buy(Item item)
    {
        if (_coin.Buy(item.Price))
        {
            item.Purchased = true;
            item.Used = true;
            ChangePlayer(Using);
            OnInfoUpdate?.Invoke();
        }
    }

    public void Use(Item item)
    {
        item.Used = true;
        ChangePlayer(Using);

        OnInfoUpdate?.Invoke();
    }
}
