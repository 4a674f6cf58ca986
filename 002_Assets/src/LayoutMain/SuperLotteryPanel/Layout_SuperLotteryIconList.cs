/*
 * Wraps a single Phalanx for a list of lottery icons.
 */
using UnityEngine;

public class Layout_SuperLotteryIconList : MonoBehaviour
{
	public Phalanx phalanx;
}
