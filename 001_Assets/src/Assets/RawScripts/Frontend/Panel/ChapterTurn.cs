/*
 * Sizes a turn icon and shows its star rating using a Phalanx of star slots and a background
 * sprite. UpdateContent is the only entry point: a starNum of 0 or less hides the stars, and a
 * higher value resets the slots and switches them on or off by pattern.
 */
using UnityEngine;

public class ChapterTurn : MonoBehaviour
{
	private Layout_ChapterTurn _mLayout;
	/// <summary>
	/// Fetches the Layout_ChapterTurn on the same GameObject on first use and caches it.
	/// </summary>
	private Layout_ChapterTurn _layout
	{
		get
		{
			if (_mLayout == null)
			{
				_mLayout = GetComponent<Layout_ChapterTurn>();
			}
			return _mLayout;
		}
	}
	
	public UISprite icon 			{get{return _layout.icon;}}
    public UISprite starsBg 		{get{return _layout.starsBg;}}
    public Phalanx stars 			{get{return _layout.stars;}}
    public float middleY 			{get{return _layout.middleY;}}
	public int MAX_STARS			{get{return _layout.MAX_STARS;}}

    void Start()
    {
    }

    public void UpdateContent(int width, int height, bool isArrow, int starNum)
    {
        icon.height = height;
        icon.width = width;
        if (starNum <= 0)
        {
            stars.gameObject.SetActive(false);
            starsBg.gameObject.SetActive(false);
        }
        else
        {
            stars.gameObject.SetActive(true);
            // The background takes its atlas from the star template. It is flipped vertically by
            // the -1 y scale and placed at a fixed y.
            starsBg.atlas = stars.template.GetComponent<UISprite>().atlas;
            starsBg.spriteName = "StarFull 01";
			starsBg.transform.localPosition = new Vector3( starsBg.transform.localPosition.x , -54.26f , starsBg.transform.localPosition.z);
			starsBg.transform.localScale = new Vector3(1, -1, 1);
            starsBg.gameObject.SetActive(true);

            // After the reset, the slots are toggled by starNum. With three slots, 1 star shows
            // only slot 1 (odd indices), 2 stars show slots 0 and 2 (even indices), and 3 or more
            // show all of them.
            stars.Reset(1, MAX_STARS, MAX_STARS);
            switch (starNum)
            {
                case 1:
                    for (var i = 0; i < stars.items.Count; i++)
                    {
                        if (i % 2 == 0)
                        {
                            stars.items[i].gameObject.SetActive(false);
                        }
                        else
                        {
                            stars.items[i].gameObject.SetActive(true);
                        }
                    }
                    break;
                case 2:
                    for (var j = 0; j < stars.items.Count; j++)
                    {
                        if (j % 2 == 0)
                        {
                            stars.items[j].gameObject.SetActive(true);
                        }
                        else
                        {
                            stars.items[j].gameObject.SetActive(false);
                        }
                    }
                    break;
                default:
                    for (var i = 0; i < stars.items.Count; i++)
                    {
                        stars.items[i].gameObject.SetActive(true);
						// Slot 1's y is set to middleY on every pass of the loop, lining it up
						// with the others when every slot shows.
						stars.items[1].transform.localPosition = new Vector3 () { x = stars.items [1].transform.localPosition.x, y = middleY, z = stars.items[1].transform.localPosition.z };
                    }
                    break;
            }
        }
    }
}
