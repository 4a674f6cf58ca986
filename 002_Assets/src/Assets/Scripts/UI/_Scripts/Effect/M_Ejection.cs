/*
 * M_MoveEffect subclass adding an isLook flag, false by default.
 */
using UnityEngine;

public class M_Ejection : M_MoveEffect
{
	public bool isLook = false;
}
