/*
 * Each frame, sets the child slider to the boss's share of health while MatchManager has a boss.
 * The slider is found on first need.
 */
using UnityEngine;

// The boss's health bar over the battle screen.
public class BossHealthBar : MonoBehaviour
{
    private UISlider _slider;

    void Update()
    {
        Hero boss = MatchManager.instance.boss;
        if (boss == null)
        {
            return;
        }
        if (_slider == null)
        {
            _slider = GetComponentInChildren<UISlider>();
        }
        if (_slider != null && boss.maxHealth > 0)
        {
            // The 1f forces float division, and maxHealth > 0 guards against division by zero.
            // Health 250 of 1000 gives 0.25, and -10 gives 0.
            _slider.value = Mathf.Max(0, boss.health) * 1f / boss.maxHealth;
        }
    }
}
