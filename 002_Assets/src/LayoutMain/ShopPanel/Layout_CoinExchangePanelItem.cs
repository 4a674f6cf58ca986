/*
 * Holds coin, diamond and crit labels for one exchange entry.
 */
using UnityEngine;

public class Layout_CoinExchangePanelItem : MonoBehaviour
{
	public UILabel txtCoinNum;
	
	public UILabel txtDiamondNum;
	
	public UILabel txtCrit;
}
