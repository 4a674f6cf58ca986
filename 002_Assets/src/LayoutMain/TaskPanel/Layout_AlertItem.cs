/*
 * Holds the icon and text label for one alert entry.
 */
using UnityEngine;

public class Layout_AlertItem : MonoBehaviour {
	//图标
	public UISprite icon;
	//内容
	public UILabel text;
}
