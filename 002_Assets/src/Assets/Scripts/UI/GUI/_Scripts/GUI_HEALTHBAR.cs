/*
 * Holds two health-bar sliders with their time values, and the bar colours used for the player's
 * heroes and the opponent's heroes.
 */
using UnityEngine;

public class GUI_HEALTHBAR : MonoBehaviour
{
	public UISlider highSpeedBar;
	public UISlider slowSpeedBar;
	public float highSpeedTime = 0.5f;
	public float slowSpeedTime = 2;
	public Color myHeroBarColor = Color.blue;
	public Color oppHeroBarColor = Color.red;
}
