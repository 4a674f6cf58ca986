/*
 * M_MoveEffect subclass adding an integer interval, 0 by default.
 */
using UnityEngine;

public class M_EjectDieDelay : M_MoveEffect
{	
	public int interval = 0;
}
