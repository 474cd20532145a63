using UnityEngine;

/// <summary>
/// Keeps the coins in PlayerPrefs, counts the coins picked up on every stage and pays for the shop.
/// </summary>
public class CoinController : MonoBehaviour
{
    private UIController _ui;

    public int Coins
    {
        get { return PlayerPrefs.GetInt("Coins"); }
        private set
        {
            PlayerPrefs.SetInt("Coins", value);
            _ui.ChangeCoin(value.ToString());
        }
    }

    private void Awake()
    {
        _ui = FindObjectOfType<UIController>();
    }

    /// <summary>
    /// Must run after Holder.Init, because it subscribes to Holder.Stages.
    /// </summary>
    public void Init(Holder holder)
    {
        _ui.ChangeCoin(Coins.ToString());
        foreach (var stage in holder.Stages)
        {
            stage.OnPickUpCoin += OnPickUpCoin;
        }
    }

    private void OnPickUpCoin()
    {
        Coins++;
    }

    /// <summary>
    /// Takes the price only when there are enough coins.
    /// </summary>
    public bool Buy(int price)
    {
        if (Coins < price)
        {
            return false;
        }
        Coins -= price;
        return true;
    }
}
