/*
 * Draws one earlier coin exchange result: setting item stores the server reply and refreshes the
 * three labels from it and from the coinExchangeItems template.
 */
using UnityEngine;

public class CoinExchangePanelItem : MonoBehaviour {
    private Layout_CoinExchangePanelItem _mLayout;
    private Layout_CoinExchangePanelItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = this.GetComponent<Layout_CoinExchangePanelItem>();
            }
            return _mLayout;
        }
    }

    public UILabel txtCoinNum
    {
        get
        {
            return _layout.txtCoinNum;
        }
    }

    public UILabel txtDiamondNum
    {
        get
        {
            return _layout.txtDiamondNum;
        }
    }

    public UILabel txtCrit
    {
        get
        {
            return _layout.txtCrit;
        }
    }

    private NetProtocol.Coin_exchangeDown _item;

    /// <summary>
    /// The setter always redraws, so even assigning the same reply again refreshes the labels.
    /// </summary>
    public NetProtocol.Coin_exchangeDown item
    {
        get
        {
            return _item;
        }
        set
        {
            _item = value;
            UpdateContent();
        }
    }

    public void UpdateContent()
    {
        int coinLastTimes = _item.lastTimes;
        CoinExchangeItem coinExchangeItem = TPLManager.instance.coinExchangeItems[coinLastTimes];
        // The crit label is filled only when is_crit exceeds 1, but the coin amount always
        // multiplies by is_crit, e.g. base 1000 gives 1000 at is_crit 1 and 2000 at is_crit 2.
        if (_item.is_crit > 1)
        {
            txtCrit.text = Basic.Managers.OTManager.Get("coin_exchange_crit", _item.is_crit.ToString());
        }
        else
        {
            txtCrit.text = string.Empty;
        }
        txtCoinNum.text = (coinExchangeItem.coin * _item.is_crit).ToString();
        txtDiamondNum.text = coinExchangeItem.diamond.ToString();
    }
}
