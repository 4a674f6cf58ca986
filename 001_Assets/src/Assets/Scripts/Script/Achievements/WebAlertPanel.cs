/*
 * A pooled panel that drifts upward for a set time and then returns itself to the pool.
 * `SetAlertInfo` stores the callbacks and lays out id/count pairs in a grid of items, each filled
 * through `ItemAndNum`, centring a lone item at the layout's middle position.
 */
using NetProtocol;
using PureMVC.Patterns;
using System;
using System.Collections.Generic;
using UnityEngine;

public class WebAlertPanel : Panel
{
    private Layout_WebAlertPanel _mLayout;

    /// <summary>
    /// Upward speed in local units per second; with the defaults (200 units per second for 1
    /// second) the panel rises about 200 units.
    /// </summary>
    public float speed = 200f;

    public float uptime = 1;

    private Action _okHandler;

    private Action _cancelHandler;

    private Vector3 _defaultContentMiddlePosition;

    /// <summary>
    /// Seconds accumulated by `Update`; once it exceeds `uptime`, the panel is recycled.
    /// </summary>
    private float _time = 0;

    private Layout_WebAlertPanel _layout
    {
        get
        {
            if (_mLayout == null) { _mLayout = GetComponent<Layout_WebAlertPanel>(); }
            return _mLayout;
        }
    }

    public PhalanxTeam content
    {
        get { return _layout.content; }
    }

    public Vector3 contentMiddlePosition
    {
        get { return _layout.contentMiddlePosition; }
    }

    public GameObject goUpper
    {
        get { return _layout.goUpper; }
    }

    public GameObject goMiddle
    {
        get { return _layout.goMiddle; }
    }

    public GameObject goLower
    {
        get { return _layout.goLower; }
    }

    void Update()
    {
        if (_time <= uptime)
        {
            _time += Time.deltaTime;
            this.transform.localPosition = this.transform.localPosition + speed * Vector3.up * Time.deltaTime;
            return;
        }

        // Runs on the first frame after `_time` passes `uptime`.
        Pool.Recycle(this.gameObject);
    }

    public void SetAlertInfo(string alertMessage, List<KeyValuePair<int, int>> itemList, Action okHandler = null, Action cancelHandler = null)
    {
        _okHandler = okHandler;

        _cancelHandler = cancelHandler;

        _ArrangeItems(itemList);
    }

    private void _ArrangeItems(List<KeyValuePair<int, int>> itemList)
    {
        // Requires a non-null list.
        content.Reset(itemList.Count, 2, itemList.Count);
        content.ResetPosition();
        // Item i of the grid shows `itemList[i]`, so `Reset` must not produce more items than the
        // list holds.
        for (int i = 0; i < content.items.Count; i++)
        {
            var itemContainer = Pool.GetComponent<ItemAndNum>(content.items[i]);
            itemContainer.UpdateContent(itemList[i]);
        }

        // Exactly one item moves the grid to the layout's middle position; any other count uses
        // the stored default.
        if (itemList.Count == 1)
        {
            content.transform.localPosition = contentMiddlePosition;
        }
        else
        {
            content.transform.localPosition = _defaultContentMiddlePosition;
        }

        var offset = Mathf.Max(0, (Mathf.Ceil(itemList.Count / 2f) - 1) * content.spacing.y);
    }
}
