/*
 * Shows a no-button alert with a loading percentage while a list of bundle loaders finishes.
 * SetTotal does nothing in resources mode. Otherwise it reuses the alert or takes one from the
 * pool and starts a coroutine on it. In the Loading phase that coroutine polls every 0.1 seconds
 * and writes the size-weighted progress. Once all loaders end, it raises onComplete and hides the
 * alert. HideLoading also stops the polling loop by clearing _loading.
 */
using Basic.Net.Sockets;
using Basic.Net.Tools;
using Basic.Interfaces;
using UnityEngine;
using System.Collections;
using Basic.Managers.Helper;
using Basic.Managers;
using System.Collections.Generic;

/// <summary>
/// Alert of displaying the guage while updating and loading.
/// </summary>
public class LoadingAssetsAlert
{
    public enum Phase
    {
        Loading,//正在加载AB中
        Getting,//正在下载AB中
    }

    public Phase phase;

    public int mGetCountInGetting;
    public int mTotalCountInGetting = 1;

    // Alert UI for displaying guage
    private Alert _alertLoading;
    private bool _loading;

    public event System.Action onComplete;

    public void SetTotal(List<IBundleLoader> als)
    {
        if (GameConfig.USE_RESOURCES)
        {
            return;
        }

        if (this._alertLoading == null)
        {
            this._alertLoading = Pool.GetUI<Alert>("GUI_Alert_NoBtn");
        }

        this._alertLoading.StartCoroutine(this._Init(als));
    }

    IEnumerator _Init(List<IBundleLoader> als)
    {
        this._loading = true;
        if (this.phase == Phase.Loading)
        {
            while (!this._IsAllLoaded(als) && this._loading)
            {
                // The label is written only once progress is above zero. For example, two 200-byte
                // bundles at 0.5 and 0.3 give 160/400, shown as "40 %".
                if (this._GetProcess(als) * 100 > 0)
                {
                    this._alertLoading.content = (this._GetProcess(als) * 100).ToString("#00") + " %";
                }
                yield return new WaitForSeconds(0.1f);
            }

            if (onComplete != null)
            {
                onComplete();
            }

            this.HideLoading();
        }
    }

    public void HideLoading()
    {
        _loading = false;

        if (this._alertLoading != null)
        {
            Pool.Recycle(this._alertLoading.gameObject);
            this._alertLoading = null;
        }
    }

    private bool _IsAllLoaded(List<IBundleLoader> als)
    {
        foreach (IBundleLoader kvp in als)
        {
            if (!kvp.isLoadEnd)
            {
                return false;
            }
        }
        return true;
    }

    private float _GetProcess(List<IBundleLoader> als)
    {
        uint totalSize = 0;
        float downloadSize = 0;

        for (int i = 0; i < als.Count; ++i) // 遍历要载入的AB列表
        {
            totalSize += als[i].versionBundle.size; // 计算AB列表的总文件大小
            downloadSize += als[i].versionBundle.size * als[i].GetProgress(); // 计算当前已经加载的文件大小
        }

        // With a total size of zero the progress is 0 instead of a division by zero.
        return totalSize > 0 ? downloadSize / totalSize : 0;
    }
}
