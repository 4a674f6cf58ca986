/*
 * Declares no members of its own; Layout_LotteryGoodsItem holds a reference to it.
 */
using UnityEngine;

public class Layout_LotteryRotation : MonoBehaviour
{
	
}
