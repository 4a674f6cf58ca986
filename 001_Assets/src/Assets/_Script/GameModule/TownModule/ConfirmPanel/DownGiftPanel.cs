/*
 * Runs the optional asset download for this panel and then claims a task reward. On init it hooks
 * up the close and download buttons, then asks VersionHelper where the download stands. If it has
 * finished, it goes straight to the opened-box state. If it is still running, it goes back through
 * the download handler so the progress display picks up again. Progress comes from a coroutine
 * that polls the bundle loaders, and the completion callback claims the reward before showing the
 * finished state.
 */
using System.Collections.Generic;
using Basic.Managers;
using Config;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System.Collections;
using UnityEngine;

public class DownGiftPanel : Panel {
	private Layout_DownGiftPanel _mLayout;
	/// <summary>
	/// Looks up the layout component on first access and caches it; every UI property below reads
	/// through this.
	/// </summary>
	private Layout_DownGiftPanel _layout {
		get {
			if (_mLayout == null) {
				_mLayout = GetComponent<Layout_DownGiftPanel>();
			}
			return _mLayout;
		}
	}

    

	public UIButton _btnClose {
		get { return _layout._btnClose; }
	}

    public UIButton _btnDownload {
        get { return _layout._btnDownload; }
    }

	public UILabel message {get { return _layout.message; } }
	public UIProgressBar progressBar { get { return _layout.progressBar; } }
	public UILabel txtProcess { get { return _layout.txtProcess; } }
	public UISprite _goldBoxClose { get { return _layout._goldBoxClose; } }
	public UISprite _goldBoxOpen { get { return _layout._goldBoxOpen; } }

	public enum Phase {
		Loading,
		Getting
	}
	private Phase _phase;

	protected override void _Init() {
       
		// These handlers are removed again in _Dispose, since the mediator recycles the panel
		// through the pool.
		Pool.GetComponent<UIEventListener>(_btnClose).onClick += _OnBtnCloseClick;
		Pool.GetComponent<UIEventListener>(_btnDownload).onClick += _OnDownloadClick;
		
		bool isFinish = VersionHelper.instance.IsFinishDownloadGift();
	
		if(isFinish){
			_FinishDownload();
		}else if( VersionHelper.instance.IsDownloading()) {
			// Passing null is harmless because the handler never reads its argument.
			_OnDownloadClick(null);
		}
	}

	protected void _OnBtnCloseClick(GameObject go) {
        Facade.Instance.SendNotification (TownNotes.HIDE_DOWN_GIFT_PANEL);
	}

	protected void _OnDownloadClick(GameObject go){
        // Removing the handler first means a second click cannot start another download while this
        // one runs.
        Pool.GetComponent<UIEventListener>(_btnDownload).onClick -= _OnDownloadClick;
        message.gameObject.SetActive(false);
        progressBar.gameObject.SetActive(true);
        txtProcess.gameObject.SetActive(true);
		// The callback runs once the bundles are done. If the returned list is null or empty, no
		// progress coroutine starts, though the callback can still fire.
		List<IBundleLoader> als = VersionHelper.instance.DownloadLevelAssetBundle(9 , delegate() { 
			//领取经验
            getGiftInTask();

			_FinishDownload();
        });
		
		if(als != null && als.Count > 0){
			StartLoadingPanel(als);
		};
    }

	private void getGiftInTask(){
		int task_id = 10000;
		
		bool isfind = false;
		// The loop only sets a flag; if the task is absent, the alert path returns before any
		// proxy call.
		foreach(Update_achievementDown item in TaskManager.instance.updateTask)
		{
			if (item.id == task_id) {
				isfind = true;
			}
		}
		
		if (!isfind) {
			GameObject alert = Pool.GetUI("GUI_Alert");
			Pool.GetComponent<Alert>(alert).content = OTManager.Get("task_finish_before");
			return;
		}

		TaskProxy proxy = Facade.Instance.RetrieveProxy(TaskProxy.NAME) as TaskProxy;
		
		Tasklist task = TaskManager.instance.GetTaskEntity(task_id);
		if (task != null) {
			// The award list gets one entry only when award_exp is positive, so otherwise an empty
			// list is set. When task is null, awardList is left as it was, but GetTask still runs.
			List<KeyValuePair<int,int>> awardlist =new List<KeyValuePair<int, int>>();
			int itemid = 83;
			if(task.award_exp > 0)
			{
				awardlist.Add(new KeyValuePair<int, int>(itemid,task.award_exp));
			}
			proxy.awardList = awardlist;
		}
		proxy.GetTask(new int[]{task_id});
	}

	private void _FinishDownload(){
        Facade.Instance.SendNotification (TownNotes.UPDATE_TOWN_PLAYINFO);
        // Returns early when the button cannot be resolved, so the town info update above is still
        // sent but the visuals are left alone.
        if (_btnDownload == null) {
            return;
        }
        Pool.GetComponent<UIEventListener>(_btnDownload).onClick -= _OnDownloadClick;
        _goldBoxClose.gameObject.SetActive(false);
        _goldBoxOpen.gameObject.SetActive(true);
		txtProcess.text = "100 %";
	}

	protected override void _Dispose() {
		Pool.GetComponent<UIEventListener>(_btnClose).onClick -= _OnBtnCloseClick;
		Pool.GetComponent<UIEventListener>(_btnDownload).onClick -= _OnDownloadClick;
	}

	public void StartLoadingPanel(List<IBundleLoader> als) {
		StartCoroutine(_changeProgress(als));
	}
	
	IEnumerator _changeProgress(List<IBundleLoader> als) {
		if (_phase == Phase.Loading) {
			
			progressBar.value = 0;
			txtProcess.text = "0 %";
			// Polls every popOutTime seconds. The format "#00.0" shows 0.423 as "42.3 %" and 0.05
			// as "05.0 %".
			while (!_IsAllLoaded(als)) {
				float v = _GetProcess(als);
				progressBar.value = v;
				txtProcess.text = (v*100).ToString("#00.0") + " %";
				
				yield return new WaitForSeconds(popOutTime);
			}
			txtProcess.text = "100 %";
			progressBar.value = 1;
		}
	}
	
	bool _IsAllLoaded(List<IBundleLoader> als) {
		foreach (var l in als) {
			if (!l.isLoadEnd) {
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Progress is weighted by bundle size: sizes 100 and 300 at progress 1.0 and 0.5 give
	/// (100+150)/400 = 0.625. A total size of zero returns 0 instead of dividing.
	/// </summary>
	float _GetProcess(List<IBundleLoader> als) {
		uint tS = 0;
		float tV = 0;
		
		foreach (var l in als) {
			tS += l.versionBundle.size;
			tV += l.versionBundle.size * l.GetProgress();
		}
		return tS > 0 ? (tV / tS) : 0;
	}
}
