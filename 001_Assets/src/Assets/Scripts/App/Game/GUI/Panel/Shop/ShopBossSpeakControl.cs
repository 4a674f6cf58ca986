using System.Collections.Generic;
using UnityEngine;

// The shop keeper's speech bubble: one of the table's lines for the shop and moment, hidden after a while.
public class ShopBossSpeakControl : MonoBehaviour
{
    public const float SHOW_TIME = 5f;

    private UILabel _txtSpeak;
    private float _leftTime;

    public UILabel txtSpeak
    {
        get
        {
            if (_txtSpeak == null)
            {
                _txtSpeak = Pool.GetComponent<UILabel>(UIUtil.GetChildByName<Transform>(gameObject, "txtSpeak", true) ?? transform);
            }
            return _txtSpeak;
        }
    }

    // vipShop: the player's VIP level opens the hidden shop; the table's lines don't differ by it.
    public void Reset(ShopCommodity.ShopType shopType, ShopBossSpeakManager.SpeakType speakType, bool vipShop)
    {
        List<string> speaks = ShopBossSpeakManager.Instance.GetSpeaks(shopType, speakType);
        if (speaks.Count == 0)
        {
            gameObject.SetActive(false);
            return;
        }
        txtSpeak.text = speaks[Random.Range(0, speaks.Count)];
        _leftTime = SHOW_TIME;
        gameObject.SetActive(true);
    }

    void Update()
    {
        _leftTime -= Time.deltaTime;
        if (_leftTime <= 0f)
        {
            gameObject.SetActive(false);
        }
    }
}
