/*
 * M_MoveEffect subclass adding isLook, false by default, and flySpeed, 1000 by default.
 */
using UnityEngine;

public class M_Liner : M_MoveEffect
{
	public bool isLook = false;
	public int flySpeed = 1000;
}
