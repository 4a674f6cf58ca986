/*
 * One carousel image. UpdateImg records the notice and its index, then loads the picture from
 * GameConfig.HOST plus pic_url. When the first image (index 0) loads, it asks the mediator to show
 * the panel.
 */
using UnityEngine;
using System.Collections;
using PureMVC.Patterns;

public class NoticeItem : MonoBehaviour {

    private Layout_NoticeItem _mLayout;

    private Layout_NoticeItem _layout
    {
        get
        {
            if (_mLayout == null)
                _mLayout = GetComponent<Layout_NoticeItem>();
            return _mLayout;
        }
    }
    private int _index;
    public int index
    {
        get
        {
            return _index;
        }
    }

    public UITexture img
    {
        get { return _layout.img; }
    }

    NetProtocol.AnouncementDown _innerNoticesDown;

    public void UpdateImg(NetProtocol.AnouncementDown innerNoticesDown, int index)
    {
        _innerNoticesDown = innerNoticesDown;
        _index = index;
        // Runs on Engine.Instance because the notices panel is still inactive while images load.
        Engine.Instance.StartCoroutine(_loadImg());
    }

    IEnumerator _loadImg()
    {
        // Reads the entry at the stored index from the manager's list, which NoticesPanel sorted
        // before assigning indices.
        NetProtocol.AnouncementDown down = InnerNoticesManager.instance.updateNotices[index];
        string url = GameConfig.HOST + down.pic_url;
        // The image stays hidden until the download succeeds; if it fails, it simply stays hidden.
        img.gameObject.SetActive(false);
        WWW www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            img.mainTexture = www.texture;
            img.gameObject.SetActive(true);
            // Only the first notice's image triggers showing the panel.
            if (index == 0)
            {
                Facade.Instance.SendNotification(NoticesNotes.SHOW_NOTICES_PANEL);
            }

        }
    }
}
