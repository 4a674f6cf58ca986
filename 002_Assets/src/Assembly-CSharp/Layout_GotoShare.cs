/*
 * Layout holding the read, authorization and information buttons of a share view.
 */
using UnityEngine;

public class Layout_GotoShare : MonoBehaviour
{
	public UIButton btnRead;

	public UIButton btnAuthorization;

	public UIButton btnInformation;

	public Layout_GotoShare()
	{
	}
}
