/*
 * A UI item that lazily finds its Layout_AgainItem, exposes that layout's widgets, and fills a
 * HeroPhoto from HeroData.
 */
using UnityEngine;

public class AgainItem : MonoBehaviour {
    Layout_AgainItem _mLayout;

   

    Vector3 pos;
    HeroPhoto _heroPhoto;
    /// <summary>
    /// Cached after the first GetComponent so later property reads don't search the components
    /// again.
    /// </summary>
    private Layout_AgainItem _layout {
        get {
            if (_mLayout == null) {
                _mLayout = GetComponent<Layout_AgainItem>();
            }
            return _mLayout;
        }
    }

    public UISprite imgItem {
        get {
            return _layout.imgItem;
        }
    }

    public UILabel level {
        get {
            return _layout.level;
        }
    }

    public UISprite icon {
        get {
            return _layout.icon;
        }
    }

    public Phalanx ph {
        get {
            return _layout.ph;
        }
    }

    /// <summary>
    /// Fetched through Pool.GetComponent on the layout's heroPhoto object on first access, then
    /// cached in _heroPhoto.
    /// </summary>
    public HeroPhoto heroPhoto {
        get{
            if(_heroPhoto == null){
                _heroPhoto = Pool.GetComponent<HeroPhoto>(_layout.heroPhoto);
            }
            return _heroPhoto;
        }
    }

    private void Awake() {
        pos = ph.transform.localPosition;
    }

    public void UpdateNews(HeroData news) {
        // A null HeroData leaves the current photo unchanged.
        if (news!= null) {
            heroPhoto.UpdateContent(news);
        }

    }

    private void OnDestroy() {

    }
}
