/*
 * Result popup that shows one to three stars and a resource value. SetResult keeps the data and
 * starts _IntervalShow, which waits showInterval, places the stars around midStarPos, shows only
 * the first star-count stars and plays their animations, then waits again and turns on the light.
 * The OK button sends the panel back to the pool.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuildFightRewardPanel : Panel {
    private Layout_GuildFightRewardPanel _mLayout;

    Layout_GuildFightRewardPanel _layout
    {
        get
        {
            if (_mLayout == null)
            {
                _mLayout = GetComponent<Layout_GuildFightRewardPanel>();
            }
            return _mLayout;
        }
    }

    public UIButton btnOK
    {
        get
        {
            return _layout.btnOK;
        }
    }

    public UILabel resourcePointsLabel
    {
        get
        {
            return _layout.resourcePointsLabel;
        }
    }

    /// <summary>
    /// Local position of the middle star; the other layouts are offsets from it.
    /// </summary>
    private Vector3 midStarPos = new Vector3(12.5f, 195, 0);

    /// <summary>
    /// Horizontal gap between stars, and how far the outer stars sit below the middle one in the
    /// three-star layout.
    /// </summary>
    private const float horizontalSpace = 137.5f;
    private const float verticalSpace = 20f;

    public float showInterval
    {
        get
        {
            return _layout.showInterval;
        }
    }
    public UISprite[] imgStars
    {
        get
        {
            return _layout.imgStars;
        }
    }
    public GameObject goLight
    {
        get
        {
            return _layout.goLight;
        }
    }

    public List<UISprite> stars
    {
        get
        {
            return _layout.stars;
        }
    }

	protected override void _Init()
    {
		Pool.GetComponent<UIEventListener>(btnOK).onClick += _OnClickBtnOK;
    }

    protected override void _Dispose()
    {
        Pool.GetComponent<UIEventListener>(btnOK).onClick -= _OnClickBtnOK;
    }

    void _OnClickBtnOK(GameObject go)
    {
        _Exit();
    }

    private MutualDotaData _data;

    public void SetResult(byte star, MutualDotaData data, int resource)
    {
        _data = data;
        StartCoroutine(_IntervalShow(star, data, resource));
    }

    void _OnClickBtnClose(GameObject go)
	{
		_Exit();
	}

    /// <summary>
    /// Rolls random nine-digit values every 0.05 s for about two seconds, then shows the real value
    /// padded to nine digits, e.g. 1234 becomes "000001234".
    /// </summary>
    private IEnumerator _IntervalResourceShow(int resource)
    {
        float passedSeconds = 0;
        while (passedSeconds <= 2f)
        {
            resourcePointsLabel.text = resourcePointsLabel.text = UnityEngine.Random.Range(0, 999999999).ToString().PadLeft(9, '0');
            yield return new WaitForSeconds(0.05f);
            passedSeconds += 0.05f;
        }
        resourcePointsLabel.text = resourcePointsLabel.text = resource.ToString().PadLeft(9, '0');
    }

    private IEnumerator _IntervalShow(int star, MutualDotaData data, int resource)
    {
        // The plain resource number is shown straight away, before the first wait.
        resourcePointsLabel.text = resource.ToString();
        var rewards = data.rewards;
        int i = 0;

        yield return new WaitForSeconds(showInterval);

        if (star == 1)
        {
            imgStars[0].transform.localPosition = midStarPos;
        }
        else if (star == 2)
        {
            // Two stars sit half a gap to each side of the middle: x = 12.5 ∓ 68.75, giving -56.25
            // and 81.25.
            imgStars[0].transform.localPosition = midStarPos - 137.5f / 2 * Vector3.right;
            imgStars[1].transform.localPosition = midStarPos + 137.5f / 2 * Vector3.right;
        }
        else if (star == 3)
        {
            // Three stars: the outer ones are a full gap to each side and 20 lower, giving (-125,
            // 175), (12.5, 195) and (150, 175).
            imgStars[0].transform.localPosition = midStarPos - horizontalSpace * Vector3.right - verticalSpace * Vector3.up;
            imgStars[1].transform.localPosition = midStarPos;
            imgStars[2].transform.localPosition = midStarPos + horizontalSpace * Vector3.right - verticalSpace * Vector3.up;
        }

        // Stars from index star onward are disabled and hidden, so a star value of 0 or above 3
        // keeps the stars at their previous positions.
        for (i = 0; i < imgStars.Length; i++)
        {
            imgStars[i].enabled = i < star;
            imgStars[i].gameObject.SetActive(i < star);
            imgStars[i].transform.GetComponent<Animation>().Play();
        }

        yield return new WaitForSeconds(showInterval);
        goLight.gameObject.SetActive(true);
    }

    /// <summary>
    /// Returns the panel to the pool instead of destroying it.
    /// </summary>
    private void _Exit(){
        Pool.Recycle(gameObject);
    }
}
