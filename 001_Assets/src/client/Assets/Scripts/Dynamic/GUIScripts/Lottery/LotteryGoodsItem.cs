/*
 * Drives one lottery reward slot. Its widgets come from a Layout_LotteryGoodsItem on the same
 * object, which is fetched once and cached. Setting ItemData looks up the goods entity and redraws
 * the name, count and icon. Callers then switch the rotation script on with StartMove, toggle the
 * labels with ShowDetail and toggle the star effect with ShowEffect.
 */
using UnityEngine;
using Basic.Managers;

public class LotteryGoodsItem : MonoBehaviour
{
    private Layout_LotteryGoodsItem _mLayout;
    private Layout_LotteryGoodsItem _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_LotteryGoodsItem>();
            }
            return _mLayout;
        }
    }

    public UISprite bgIcon { get { return _layout.bgIcon; } }                               //背景
    public UISprite stoneIcon { get { return _layout.stoneIcon; } }                          //宝石槽

    public UISprite m_LotteryGoodsIcon { get { return _layout.m_LotteryGoodsIcon; } }        //物品图标
    public UILabel m_labName { get { return _layout.m_labName; } }                           //物品名称
    public UILabel sum { get { return _layout.sum; } }                                       //物品数量
    public UILabel m_labHeroToStone { get { return _layout.m_labHeroToStone; } }             //英雄转换的星魂数量
    public int iScaleTimes { get { return _layout.iScaleTimes; } }                           //缩放比
    private LotteryRotation _lotteryRotation;
    private LotteryScale _lotteryScale;
    /// <summary>
    /// The rotation and scale components are taken from the layout's objects on first access and
    /// then cached.
    /// </summary>
    public LotteryRotation m_LotteryRotationScript //旋转
    {
        get
        {
            if (_lotteryRotation == null)
            {
                _lotteryRotation = Pool.GetComponent<LotteryRotation>(_layout.m_LotteryRotationScript);
            }
            return _lotteryRotation;
        }
    }
    public LotteryScale m_LotteryScaleScript    //缩小
    {
        get
        {
            if (_lotteryScale == null)
            {
                _lotteryScale = Pool.GetComponent<LotteryScale>(_layout.m_LotteryScaleScript);
            }
            return _lotteryScale;
        }
    }
    public GameObject m_objLotteryEffect { get { return _layout.m_objLotteryEffect; } }      //改变星星的状态

    private NetProtocol.lotteryItem m_LotteryItem; //对应的数据 

    public NetProtocol.lotteryItem ItemData 
    {
        set
        {
            m_LotteryItem = value;
            UpdateItem();
        }
    }

    public void StartMove()
    {
        m_LotteryRotationScript.enabled = true;
    }

    private void UpdateItem()
    {
        GoodsEntity ge = ItemManager.instance.GetGoodsEntity(m_LotteryItem.goodid);
        m_labName.text = ge.goods_name;
        // The count is shown only above one: a count of 3 shows "3", while a count of 1 leaves the
        // label empty.
        sum.text = m_LotteryItem.count > 1 ? m_LotteryItem.count.ToString() : string.Empty;
        // A non-empty part marks a chip, so UIUtil styles the icon and background and the gem slot
        // shows the part sprite. Other goods get the plain BG01 background tinted by quality, and
        // the slot is hidden.
        if (!string.IsNullOrEmpty(ge.part))
        {
            UIUtil.SetChipSprite(m_LotteryGoodsIcon, bgIcon, ge.icon, ge.quality);
            stoneIcon.gameObject.SetActive(true);
            stoneIcon.spriteName = ge.part;
        }
        else
        {
            m_LotteryGoodsIcon.spriteName = ge.icon;
            m_LotteryGoodsIcon.type = UISprite.Type.Sliced;
            bgIcon.spriteName = "BG01";
            bgIcon.color = ItemManager.instance.GetGradeColor(ge.quality);
            stoneIcon.gameObject.SetActive(false);
        }
        // Every redraw clears the converted-soul text, so SetHeroToStone must be called after
        // ItemData when that text is needed.
        m_labHeroToStone.text = null;
    }

    public void SetHeroToStone(string str)
    {
        m_labHeroToStone.text = str;
    }
    private bool m_bShowHeroToStorn;
    public bool ShowHeroToStone 
    {
        get 
        {
            return m_bShowHeroToStorn;
        }
        set 
        {
            m_bShowHeroToStorn = value;
        }
    }

    /// <summary>
    /// Hiding disables both labels. Showing enables the name, and enables the converted-soul label
    /// only when ShowHeroToStone is set; otherwise that label keeps its current state.
    /// </summary>
    public void ShowDetail(bool showTitle)
    {
        if (!showTitle)
        {
            m_labHeroToStone.enabled = false;
            m_labName.enabled = false;
        }
        else
        {
            m_labName.enabled = true;
            if (m_bShowHeroToStorn)
            {
                m_labHeroToStone.enabled = true;
            }
        }
    }
    //调整特效表现
    public void ShowEffect(bool isShow)
    {
        // The effect object is optional in the layout, so a missing one is skipped.
        if (m_objLotteryEffect != null)
        {
            m_objLotteryEffect.SetActive(isShow);
        }
    }
}
