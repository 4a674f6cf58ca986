/*
 * Shows a countdown label for a timed shop. Init chooses two text keys by shop type. Every frame,
 * Update reads that shop's refresh time from MysteryShopTimeManager, takes the interval
 * TimeManager reports for it, and writes hh:mm:ss into the txtUpdateTime child found in Awake.
 */
using UnityEngine;

public class UpdateMystreyShopTime : MonoBehaviour 
{
    private ShopCommodity.ShopType _shopType;
    private UILabel _txtUpdateTime;
    private string _updateTimeStr1;
    private string _updateTimeSrt2;
    private void Awake()
    {
        if (null == _txtUpdateTime)
        {
            _txtUpdateTime = UIUtil.GetChildByName<UILabel>(this.gameObject, "txtUpdateTime");
        }
    }

    public void Init(ShopCommodity.ShopType shopType)
    {
        _shopType = shopType;
        // Types without a case keep the keys from any earlier call.
        switch (_shopType)
        {
            case ShopCommodity.ShopType.MYSTERY:
                _updateTimeStr1= "shop_mystery_left_time1";
                _updateTimeSrt2= "shop_mystery_left_time2";
                break;
            case ShopCommodity.ShopType.BLACK:
                _updateTimeStr1 = "shop_black_left_time2";
                _updateTimeSrt2 = "shop_black_left_time2";
                break;
            case ShopCommodity.ShopType.INTERSTELLAR:
                _updateTimeStr1 = "shop_interstellar_left_time2";
                _updateTimeSrt2 = "shop_interstellar_left_time2";
                break;
            default:
                break;
        }
    }

	void Update () 
    {
        int refreshTime = MysteryShopTimeManager.Instance.ShowTime(_shopType);
        int differTime =(int)TimeManager.instance.GetTimeInterval(refreshTime);
        // Only an interval of 3600 seconds or less updates the label, and the shown time is 3600
        // minus the interval, so 1800 gives 00:30:00. The second key covers the final 60 seconds
        // of that range, clamped at zero.
        if (differTime <= 60 * 60)
        {
            if (differTime < 60 * 60 - 60)
            {
                _txtUpdateTime.text = Basic.Managers.OTManager.Get(_updateTimeStr1, ChangeTimeToString(60 * 60 - differTime) );
            }
            else
            {
                int leftTimeShow = Mathf.Max(0, 60 * 60-differTime);
                _txtUpdateTime.text = Basic.Managers.OTManager.Get(_updateTimeSrt2, ChangeTimeToString(leftTimeShow));        
            }
        }
	}

    private string ChangeTimeToString(int changeTime)
    {
        string resultString = string.Empty;
        // Splits a count of seconds into hours, minutes and seconds, each padded to two digits, so
        // 3725 gives 01:02:05.
        int hour = changeTime / (60 * 60);
        int minute = changeTime % (60 * 60) / 60;
        int second = changeTime % (60);
        resultString = string.Format("{0}:{1}:{2}", hour.ToString().PadLeft(2, '0'),
                                                 minute.ToString().PadLeft(2, '0'),
                                                 second.ToString().PadLeft(2, '0'));

        return resultString;
    }
}
