/*
 * Holds two lists of hero action layouts and a preActionX value that defaults to 1700.
 */
using UnityEngine;
using System.Collections.Generic;

public class Layout_SimpleAI : MonoBehaviour {
	
	public int preActionX = 1700;
	
	public List<Layout_HeroAction> preAction ;
	
	public List<Layout_HeroAction> actionOrders;
}
