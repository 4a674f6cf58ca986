/*
 * Lists each hero of both sides with their portrait and the damage they dealt. Every bar is
 * measured against the highest damage on either side.
 */
using UnityEngine;

public class DotaStatistics : Panel 
{
	private Layout_DotaStatistics _mLayout;

	private Layout_DotaStatistics _layout
	{
		get
		{
			if(_mLayout == null)
			{
				_mLayout = GetComponent<Layout_DotaStatistics>();
			}
			return _mLayout;
		}
	}

	public UIButton btnClose{get {return _layout.btnClose;}}
	public Phalanx phxMyHero{get {return _layout.phxMyHero;}}
	public Phalanx phxOppHero{get {return _layout.phxOppHero;}}

	protected override void _Init()
	{
		DotaProxy proxy = PureMVC.Patterns.Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;

		int count = 0;
		int maxHurt = 0;
		// Both loops feed one shared maxHurt, so both grids use the same scale. If every hero
		// dealt no damage, maxHurt stays 0.
		foreach(var item in proxy.myHeroes)
		{
			if(item.dynamicData.other.hurtOther > maxHurt)
			{
				maxHurt = item.dynamicData.other.hurtOther;
			}
		}
		foreach(var item in proxy.currentOppHeroes)
		{
			if(item.dynamicData.other.hurtOther > maxHurt)
			{
				maxHurt = item.dynamicData.other.hurtOther;
			}
		}

		phxMyHero.Reset(proxy.myHeroes.Count, 1, proxy.myHeroes.Count);
		for(count = 0; count < proxy.myHeroes.Count; count ++)
		{
			HeroData data = proxy.myHeroes[count];
			phxMyHero.Get<HeroPhoto>(count).UpdateContent(data);
			phxMyHero.Get<HeroStatisticsItem>(count).UpdateContent(data.dynamicData.other.hurtOther, maxHurt);
		}
		phxOppHero.Reset(proxy.currentOppHeroes.Count, 1, proxy.currentOppHeroes.Count);
		for(count = 0; count < proxy.currentOppHeroes.Count; count ++)
		{
			HeroData data = proxy.currentOppHeroes[count];
			phxOppHero.Get<HeroPhoto>(count).UpdateContent(data);
			phxOppHero.Get<HeroStatisticsItem>(count).UpdateContent(data.dynamicData.other.hurtOther, maxHurt);
		}


		// _Dispose removes this listener again, so a reused pooled panel does not close twice.
		Pool.GetComponent<UIEventListener> (btnClose).onClick += _OnClickBtnClose;
	}

	void _OnClickBtnClose(GameObject go)
	{
		Pool.Recycle(this.gameObject);
	}


	protected override void _Dispose()
	{
		Pool.GetComponent<UIEventListener> (btnClose).onClick -= _OnClickBtnClose;
	}
}
