/*
 * ScriptableObject asset holding the diamond-to-coin exchange table as rows.
 */
using UnityEngine;

public class CoinExchange : ScriptableObject
{
    public CoinExchangeItem[] tpls;
}
