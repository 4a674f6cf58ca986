/*
 * Scrolls one horn message leftward across a clipped strip by moving its label every frame. The
 * background is hidden once the label's right end has scrolled past the left edge, and it is shown
 * again once that end is at or beyond the screen width. When the label is far enough left, the
 * panel moves to the next message in HornProxy's list (wrapping to the first) and restarts the
 * label near the right side. Awake registers the panel with HornMediator, which can set the index
 * to the newest message.
 */
using PureMVC.Patterns;
using UnityEngine;

public class HornPanel : MonoBehaviour
{

    public float MOVE_WAIT = 2;

    public float Speed
    {
        get { return _layout.Speed; }
    }
    public UILabel Labtxt
    {
        get { return _layout.Labtxt; }
    }

    public UIPanel drog
    {
        get { return _layout.drog; }
    }

    public UISprite bg
    {
        get { return _layout.bg; }
    }

    private Layout_HornPanel _mLayout;
    //记录当前喇叭消息珍藏的目录
    private int index;
    private float _labPosition;

    void Awake()
    {
        //默认为显示第一条消息
        index = 0;
        Labtxt.text = GetHorn(index);
        HornMediator._hornPanel = this.gameObject.GetComponent<HornPanel>();
        // Clips the scrolling label to a strip as wide as the screen and 28 units high.
        drog.baseClipRegion = new Vector4(0, 0, Screen.width, 28);
    }

    private Layout_HornPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_HornPanel>();
            }
            return _mLayout;
        }
    }

    

    void Update()
    {
        
        // This is the label's right end (its x plus its width), used both to toggle the background
        // and to decide when to wrap.
        _labPosition = Labtxt.transform.localPosition.x + Labtxt.width;

        // Between -20 and Screen.width neither branch runs, so the background keeps its last
        // state.
        if (_labPosition < -20)
        {
            bg.gameObject.SetActive(false);
        }
        else if(_labPosition >= Screen.width)
        {
            bg.gameObject.SetActive(true);
        }


        // For example, a right end at -201 triggers the wrap. With only one message the index is
        // not advanced, so the same text scrolls again.
        if (_labPosition < -200)
        {
            if (proxy.txtSave.Count > 1)
            {
                index++;
                if (index >= proxy.txtSave.Count)
                {
                    index = 0;
                }
            }
            Labtxt.text = GetHorn(index);
            // The label restarts at Screen.width - 300, and its y and z stay the same.
            Labtxt.transform.localPosition = new Vector3(Screen.width-300, Labtxt.transform.localPosition.y, Labtxt.transform.localPosition.z);
        }
        else
        {
            // Speed is subtracted once per frame rather than scaled by time, so the scroll rate
            // follows the frame rate.
            Labtxt.transform.localPosition = new Vector3(Labtxt.transform.localPosition.x - Speed, Labtxt.transform.localPosition.y, Labtxt.transform.localPosition.z);
        }
    }

    

    private HornProxy proxy
    {
        // The proxy is fetched from the facade on every access.
        get { return Facade.Instance.RetrieveProxy(HornProxy.NAME) as HornProxy; }
    }

    private string GetHorn(int index)
    {
        if (proxy.txtSave.Count > 0)
        {
            // Empty list and null entries both produce an empty label.
            return proxy.txtSave[index] == null ? string.Empty : proxy.txtSave[index];
        }
        else
        {
            return string.Empty;
        }

    }

    public void UpdateIndex(int sum)
    {
        index = sum;
    }

}
