/*
 * Animates battle reward drops, either goods or gold. Drop registers the instance in a static list
 * and runs _DoDrop, a curved fall toward an offset with random sideways jitter, after which a
 * click may pick it up. Gold instead bounces dropCount times in DropAgain and then picks itself
 * up. Every pickup path ends in _DoDisappear, which flies to pickupedPos, shrinks, credits
 * pickupedItem or pickupedCoin on the DotaProxy and recycles the object. During a QTE pause, drops
 * are credited at once; QteRemoveAll credits and clears pending drops, and RemoveAll clears them
 * without crediting.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

using PureMVC.Interfaces;
using PureMVC.Patterns;
using Basic.Managers;

public class ItemRewardDroper : MonoBehaviour {

    /// <summary>
    /// Used as the spread width when there is no icon, and as the margin for the right-edge
    /// mirroring.
    /// </summary>
    private const int DEFALT_WIDTH = 70;

    private Layout_ItemRewardDroper _mLayout;
    private Layout_ItemRewardDroper _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_ItemRewardDroper>();
            }
            return _mLayout;
        }
    }

    public float intervalBetweenPicker { get { return _layout.intervalBetweenPicker; } }

    public float dropTime { get { return _layout.dropTime; } }

    public float pickupTime { get { return _layout.pickupTime; } }

    public Vector3 stayOffset { get { return _layout.stayOffset; } }

    public int paddingRight { get { return _layout.paddingRight; } }

    public int marginRight { get { return _layout.marginRight; } }

    /// <summary>
    /// Amount added to pickupedCoin when a gold drop is collected.
    /// </summary>
    public int rewardCount;

    public UISprite rewardIcon { get { return _layout.rewardIcon; } }

    public UISprite imgRewaedGoodsIcon { get { return _layout.imgRewaedGoodsIcon; } }

    public UISprite imgRewardGoodsBg { get { return _layout.imgRewardGoodsBg; } }

    public UISprite imgRewardPart { get { return _layout.imgRewardPart; } }

    public GameObject textureLightObj { get { return _layout.textureLightObj; } }

    public PickUpType type;

    /// <summary>
    /// Shifts the landing x by this many icon widths so several drops spread out.
    /// </summary>
    public int shiftCount;

    public int dropCount { get { return _layout.dropCount; } }

    /// <summary>
    /// Shared by all instances. Entries are added in Drop and removed after pickup, on destroy, or
    /// by the two clear methods.
    /// </summary>
    private static List<ItemRewardDroper> _allDroper = new List<ItemRewardDroper>();

	/// <summary>
	/// Counts goods revealed by manual clicks and selects which reward item to show next. It is
	/// reset only by RemoveAll.
	/// </summary>
	private static int _pickedItemCount = 0;

    public Vector3 pickupedPos;

    /// <summary>
    /// Becomes true once a drop has landed and is cleared before any pickup starts, so each drop is
    /// picked up once.
    /// </summary>
    bool _canPickup;
    /// <summary>
    /// Set while flying away. It also ends the _DoDrop loop early if a pickup starts mid-fall.
    /// </summary>
    bool _isPicking;

    public void Drop() {
        if (MatchManager.instance.match.isQtePause) {
            var proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
            switch (this.type) {
                case PickUpType.Goods:
                    proxy.pickupedItem++;
                    break;
                case PickUpType.Gold:
                    proxy.pickupedCoin += rewardCount;
                    break;
            }
            Pool.Recycle(this.gameObject);
        } else {
            _allDroper.Add(this);
            _canPickup = false;
            _isPicking = false;
            StartCoroutine(_DoDrop());
        }
    }


    IEnumerator _DoDrop() {

        float elaspedTime = 0;

        Vector3 stayPos = transform.localPosition;
        Vector3 toPos = stayPos + this.stayOffset;
        float width;
        if (rewardIcon == null)
            width = DEFALT_WIDTH;
        else
            width = rewardIcon.width;
        toPos.x += shiftCount * width;
        // Random jitter in [-width, width] on top of the shift.
        toPos.x += UnityEngine.Random.Range(-width, width);

        Vector3 pos = stayPos;

        float vx = toPos.x - stayPos.x;
        float vy = toPos.y - stayPos.y;
        // Chosen so that y = a*t² reaches vy exactly at t = dropTime. For example, vy = -100 and
        // dropTime 0.5 give a = -400, so y is -25 at t = 0.25.
        float a = vy / Mathf.Pow(dropTime, 2);
		bool isReturn = false;

        while (elaspedTime < dropTime && _isPicking == false) {
            yield return null;
            elaspedTime += Time.deltaTime;
            pos.x = Mathf.Lerp( stayPos.x,toPos.x,elaspedTime / dropTime);
			// Past the right limit, x is mirrored back and isReturn is set so the later bounces
			// head left. With screenWidth 1280 the limit is 605, and x = 650 becomes 560.
			if(pos.x > (AspectUtility.screenWidth - DEFALT_WIDTH) / 2)
			{
				isReturn = true;
				pos.x = AspectUtility.screenWidth - DEFALT_WIDTH - pos.x;
			}
            pos.y = a * Mathf.Pow(elaspedTime,2);
            transform.localPosition = pos;
        }

        _canPickup = true;

        // After one more frame, gold turns clickable pickup off again and bounces on its own.
        yield return null;
        if (this.type == PickUpType.Gold) {
            _canPickup = false;
			int count = 0;
			StartCoroutine(DropAgain(this.gameObject,isReturn,count,stayOffset.y));
        }
    }

	/// <summary>
	/// Each bounce moves half of stayOffset.x sideways and swings y by sin(2πt) times a height that
	/// halves every call. For stayOffset.y = -80 the heights are 40, then 20, then 10. The
	/// recursion ends after dropCount bounces with an automatic pickup.
	/// </summary>
	IEnumerator DropAgain(GameObject go,bool isReturn,int count,float y)
	{
		count ++;
		float elaspedTime = 0;
		Vector3 stayPos = Vector3.zero;
		Vector3 toPos = Vector3.zero;
		Vector3 pos = Vector3.zero;

        toPos = go.transform.localPosition;
        toPos.x += isReturn ? -0.5f * stayOffset.x : 0.5f * stayOffset.x;
		float radius = Vector3.Distance(go.transform.localPosition,toPos);

        stayPos = go.transform.localPosition;
        Vector3 mid = stayPos;
        mid.x += isReturn ? -0.5f * radius : 0.5f * radius;
        mid.y = 0.5f * Mathf.Abs(y);
		
		pos = stayPos;
		elaspedTime = 0;
		while(elaspedTime < dropTime)
		{
			yield return null;
			elaspedTime += Time.deltaTime;
			pos.x = Mathf.Lerp( stayPos.x,toPos.x,elaspedTime / dropTime);
		
			if(pos.x > (Screen.currentResolution.width - DEFALT_WIDTH) / 2)
			{
				pos.x = Screen.currentResolution.width - DEFALT_WIDTH - pos.x;
			}

            pos.y = stayPos.y + Mathf.Sin(2f * Mathf.PI * elaspedTime) * mid.y;
			go.transform.localPosition = pos;
		}
		if(count < dropCount)
		{
            yield return StartCoroutine(DropAgain(go, isReturn, count, mid.y));
		}
		else{
			_PickUp();
		}
	}

    /// <summary>
    /// A manual pickup passes false, which for goods also reveals the next reward item's icon.
    /// </summary>
    void OnClick() {

        if (this._canPickup) {
            this._canPickup = false;
            _PickUp(false);
        }
    }

    /// <summary>
    /// The list position i staggers each disappear by i * intervalBetweenPicker. Removal from the
    /// list happens only after the coroutine yields, so the loop never sees the list change.
    /// </summary>
    public static void PickUpAll() {
        for (int i = 0; i < _allDroper.Count; i++) {
            if (_allDroper[i]._canPickup) {
                _allDroper[i]._canPickup = false;
                _allDroper[i]._PickUp(true, i);
            }
        }
    }
    /// <summary>
    /// Counts drops that are currently clickable.
    /// </summary>
    public static int GetPickUpNum() {
        int num = 0;
        for (int i = 0; i < _allDroper.Count; i++) {
            if (_allDroper[i]._canPickup) {
                num += 1;
            }
        }
        return num;
    }


    void _PickUp(bool IsAutoPickUp = true , int index = 0) {
        var proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        switch (this.type) {
            case PickUpType.Goods:

                if (!IsAutoPickUp && rewardIcon != null) {
                    rewardIcon.gameObject.SetActive(false);

                    try {
                        int rewardItemId = 0;
                        int rewardCount = 0;
                        int index1 = 0;
                        // Walks the rewards, summing the counts of type 3 entries until the total
                        // passes _pickedItemCount, and keeps the item id where it stops. With
                        // [type 3 ×2 id A, type 1, type 3 ×1 id B] and a counter of 2, it returns
                        // B. Running off the end throws, which is caught and logged.
                        while(index1 <= _pickedItemCount){
                            if (proxy.data.rewards[rewardCount].type == 3) {
                                index1 += proxy.data.rewards[rewardCount].count;
                                rewardItemId = proxy.data.rewards[rewardCount].item_id;
                            }
                            rewardCount++;
                        }
					
                        
						if (rewardItemId > 0) 
						{
							_pickedItemCount ++;
                            GoodsEntity rewardItemEntity = ItemManager.instance.GetGoodsEntity(rewardItemId);
                            imgRewardGoodsBg.gameObject.SetActive(true);
							imgRewaedGoodsIcon.gameObject.SetActive(true);

                            if (!string.IsNullOrEmpty(rewardItemEntity.part))
                            {
                                UIUtil.SetChipSprite(imgRewaedGoodsIcon, imgRewardGoodsBg, rewardItemEntity.icon, rewardItemEntity.quality);
                                imgRewardPart.gameObject.SetActive(true);
                                imgRewardPart.spriteName = rewardItemEntity.part;
                            }
                            else 
                            {
                                imgRewaedGoodsIcon.spriteName = rewardItemEntity.icon;
                                imgRewardGoodsBg.spriteName = "BG01";
                                imgRewardGoodsBg.color = ItemManager.instance.GetGradeColor(rewardItemEntity.quality);
                                imgRewardPart.gameObject.SetActive(false);
                            }
                        }
					}catch(Exception e){
						Log.Debug("_PickUp" + e);
					}
                }
                break;
            case PickUpType.Gold:

                break;
        }
        // Every path ends here. Gold has no extra step.
        StartCoroutine(_DoDisappear(index * intervalBetweenPicker));
    }


    IEnumerator _DoDisappear(float delay = 0) {

        if (delay > 0) {
            yield return new WaitForSeconds(delay);
        }
        // Stops any _DoDrop loop that is still running before the fly-away begins.
        _isPicking = true;
        yield return null;

        float elaspedTime = 0;

        Vector3 from = this.transform.localPosition;
        Vector3 to = this.pickupedPos;

        while (elaspedTime < pickupTime) {
            yield return null;
            elaspedTime += Time.deltaTime;
            this.transform.localPosition = Vector3.Lerp(from,to, elaspedTime / pickupTime);
            // Lerping from the current scale each frame eases the shrink toward half size.
            this.transform.localScale = Vector3.Lerp(this.transform.localScale, Vector3.one * 0.5f, elaspedTime / pickupTime);
        }

        _isPicking = false;
        _allDroper.Remove(this);
        var proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;

        switch (this.type) {

            case PickUpType.Goods:
                proxy.pickupedItem++;
                break;

            case PickUpType.Gold:
                proxy.pickupedCoin += rewardCount;
                break;
        }
        Pool.Recycle(this.gameObject);
    }

    public static void RemoveAll() {

        // Iterates backwards so RemoveAt does not skip entries. Nothing is credited here.
        for (int i = _allDroper.Count -1; i >=0  ; --i) {
            Pool.Recycle(_allDroper[i].gameObject);
            _allDroper.RemoveAt(i);
        }
		_pickedItemCount = 0;
    }

    public static void QteRemoveAll() {

        Log.Debug("------------------- Qte Remove all !!!!");
        var proxy = Facade.Instance.RetrieveProxy(DotaProxy.NAME) as DotaProxy;
        // Credits each pending drop as if it had been picked, then recycles it.
        for (int i = _allDroper.Count - 1; i >= 0; --i) {
            switch (_allDroper[i].type) {
                case PickUpType.Goods:
                    proxy.pickupedItem++;
                    break;
                case PickUpType.Gold:
                    proxy.pickupedCoin += _allDroper[i].rewardCount;
                    break;
            }

            Log.Debug("---------------- Qte remove " + _allDroper[i].gameObject.name);
            Pool.Recycle(_allDroper[i].gameObject);
            _allDroper.RemoveAt(i);
        }
    }

    /// <summary>
    /// Keeps destroyed instances out of the shared list.
    /// </summary>
    void OnDestroy() {
        _allDroper.Remove(this);
    }
    void Update() {
        if (textureLightObj != null) {
            // Spins the glow 5 degrees per frame.
            textureLightObj.transform.Rotate(Vector3.forward * 5, Space.World);
        }
    }
}
