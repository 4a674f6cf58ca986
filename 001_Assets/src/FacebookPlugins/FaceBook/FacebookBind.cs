/*
 * A MonoBehaviour with only an empty constructor; TownMediator loads it under the GUI_BindFacebook
 * name.
 */
using UnityEngine;

public class FacebookBind : MonoBehaviour {

	public FacebookBind () {

	}
}
