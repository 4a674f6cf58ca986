/*
 * Statistics row with a damage slider and its label.
 */
using UnityEngine;

public class Layout_HeroStatisticsItem : MonoBehaviour
{
    public UISlider barHurt;
    public UILabel txtHurt;
}
