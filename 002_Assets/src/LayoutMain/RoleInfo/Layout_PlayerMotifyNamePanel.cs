/*
 * Exposes Cancle, OK and Rand buttons and the name UIInput.
 */
using UnityEngine;

public class Layout_PlayerMotifyNamePanel : Layout_Panel
{
	public UIButton btnCancle;
	
	public UIButton btnOk;
	
	public UIButton btnRand;
	
	public UIInput inputName;
}
