/*
 * One chapter entry in an async phalanx. Assigning Data builds the chapter's layout prefab under
 * this item and hands the data to its BattleChapterPanel. A new chapter recycles the old layout
 * and builds the new one. When the item is active, the build is delayed by buildIndex tenths of a
 * second to stagger items. The same chapter only refreshes the existing panel.
 */
using UnityEngine;
using System.Collections;
using Basic.Managers;
using Basic.Unity.UI;
using Config;

public class BattleChapterItem : MonoBehaviour, IAsynPhalanxItem<BattleChapterItem.Data>
{
    public class Data
    {
        public BookChapter chapter;
        public BattleChapterPanel.ArrowType arrowType;
        public int turnId;
        public BattlePanel parent;
        public int chapterIndex;
        public int buildIndex;
    }

    private Data _data;
    public Data data
    {
        get { return _data; }
        set
        {
            // A chapter counts as new when no data is set yet or the chapter reference differs.
            // Otherwise the stored Data stays in place and the panel is refreshed from it.
            if (_data == null || _data.chapter != value.chapter)
            {
                _data = value;
                transform.localScale = new Vector3(0.94f, transform.localScale.y, transform.localScale.z);
                _OnChapterReset();
            }
            else
            {
                _OnChapterUpdate();
            }
        }
    }

    void _OnChapterReset()
    {
        if (_layout != null)
        {
            Pool.Recycle(_layout);
            _layout = null;
        }

        if (_data.buildIndex > 0 && gameObject.activeSelf)
        {
            StartCoroutine(_AsynBuildLayout(_data));
        }
        else
        {
            _BuildLayout(data);
        }
    }

    IEnumerator _AsynBuildLayout(Data data)
    {
        // For example, a buildIndex of 3 waits 0.3 seconds before building.
        yield return new WaitForSeconds(data.buildIndex * 0.1f);
        _BuildLayout(data);
    }

    void _BuildLayout(Data data)
    {
        // Data replaced during the delay is skipped, so a stale coroutine adds no layout.
        if (data == _data)
        {
            // Normal chapters use the GUI_Battle_ prefab for their index; all other types use
            // GUI_Battle_Elite_.
            if (data.chapter.type == DotaType.Normal)
            {
                _layout = Pool.Get(string.Format("GUI_Battle_{0}", data.chapterIndex), transform);
            }
            else
            {
                _layout = Pool.Get(string.Format("GUI_Battle_Elite_{0}", data.chapterIndex), transform);
            }
            _OnChapterUpdate();
        }
    }

    public void _OnChapterUpdate()
    {
        // There is nothing to refresh until the layout exists, for example while a delayed build
        // is pending.
        if (null == _layout)
            return;

        BattleChapterPanel panel = Pool.GetComponent<BattleChapterPanel>(_layout);
        if (null == panel)
            return;

        panel.UpdateBattleChapterPanel(data);
    }

    GameObject _layout;
}
