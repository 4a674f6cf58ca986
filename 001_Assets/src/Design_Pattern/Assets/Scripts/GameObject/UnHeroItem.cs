/*
 * Renders one hero list entry: its icon, name, type badge, centred base star row and a soul stone
 * progress bar. Setting data or calling UpdateItem fills the entry. A click sends
 * SHOW_HERO_SOULSTONE_SOURCE with the hero's template ID and false.
 */
using UnityEngine;
using PureMVC.Patterns;

public class UnHeroItem : MonoBehaviour, IAsynPhalanxItem<HeroData>
{
	private float maxPower = 100;
	float power;

	float _maxWidth;

	Vector3 pos;
	bool isGet = false;
	bool isSet;

	private Layout_UnHeroItem _mLayout;
	private Layout_UnHeroItem _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_UnHeroItem>();
			}
			return _mLayout;
		}
	}

	public Phalanx ph { get { return _layout.ph; } }
	public UISprite bg { get { return _layout.bg; } }
	public UILabel sum_text { get { return _layout.sum_text; } }
	public UISprite _powSlider { get { return _layout._powSlider; } }
	public UILabel name { get { return _layout.name; } }
	public UISprite imgItem { get { return _layout.imgItem; } }
	public UISprite herokind { get { return _layout.herokind; } }

	HeroData _hd;
	/// <summary>
	/// The setter redraws whenever the value is not null, even when it is unchanged.
	/// </summary>
	public HeroData data
	{
		get { return _hd; }
		set
		{
			if (_hd != value)
			{
				_hd = value;
			}
			if (_hd != null)
			{
				UpdateItem(_hd);
			}
		}
	}

	void Awake()
	{
		// Stores the star row's designed position, so re-centring always starts from it and
		// offsets never add up.
		pos = ph.transform.localPosition;
		Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnClickBtnRead;
	}

	private void _OnClickBtnRead(GameObject go)
	{
		Facade.Instance.SendNotification("SHOW_HERO_SOULSTONE_SOURCE", new object[] { _hd.tplID, false });
		Audio.PlayClickOk();
	}

	public void UpdateItem(HeroData itemdata = null)
	{
		if (itemdata != null)
		{
			_hd = itemdata;
			imgItem.spriteName = itemdata.icon;
			name.text = itemdata.name;
			switch (itemdata.type)
			{
				case HeroType.HERO_TYPE_AGILE:
					herokind.spriteName = "Agility";
					break;
				case HeroType.HERO_TYPE_INT:
					herokind.spriteName = "Intelligence";
					break;
				case HeroType.HERO_TYPE_STR:
					herokind.spriteName = "Strength";
					break;
			}
			ph.Reset(1, itemdata.baseStar, 5);
			// Centres the star row. With 3 stars and spacing 30, the row moves left by (3 - 1) *
			// 30 / 2 = 30.
			ph.transform.localPosition = new Vector3(pos.x - ph.spacing * (itemdata.baseStar - 1) / 2, pos.y, pos.z);
			UpdateSum(ItemManager.instance.GetGoodsNum(itemdata.tplID), itemdata.birthSoulStone);
		}
	}

	/// <summary>
	/// Fill is stones owned divided by stones required, capped at 1, so 30 of 60 fills half.
	/// Reaching the requirement sets isGet.
	/// </summary>
	private void UpdateSum(float power, float maxPower)
	{
		float fill;
		if (power < maxPower)
		{
			fill = power / maxPower;
		}
		else
		{
			isGet = true;
			fill = 1;
		}
		_powSlider.fillAmount = fill;
		sum_text.text = string.Format("{0}/{1}", power, maxPower);
	}

	void OnDestroy()
	{
		Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnClickBtnRead;
	}
}
