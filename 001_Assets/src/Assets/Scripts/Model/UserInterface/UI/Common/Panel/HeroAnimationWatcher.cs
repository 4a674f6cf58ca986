using UnityEngine;

// Shows the heroes that a box may give, one after the other, in the panel's hero picture.
public class HeroAnimationWatcher : MonoBehaviour
{
    public const float SHOW_TIME = 3f;

    private int[] _heroIds = new int[0];
    private int _index;
    private float _leftTime;

    public int currentHeroId { get { return _heroIds.Length == 0 ? 0 : _heroIds[_index]; } }

    public void InitContent()
    {
        _heroIds = new int[0];
        _index = 0;
    }

    public void UpdateContent(params int[] heroIds)
    {
        _heroIds = heroIds;
        _index = 0;
        _leftTime = SHOW_TIME;
        _Show();
    }

    // the current hero's card in the picture
    private void _Show()
    {
        HeroTplItem tpl = HeroManager.instance.GetHeroTplItem(currentHeroId);
        if (tpl != null)
        {
            GetComponent<UITexture>().mainTexture = Resourcer.Get<Texture>("HEROCARD", tpl.heroAtlas.ToString());
        }
    }

    void Update()
    {
        if (_heroIds.Length < 2)
        {
            return;
        }
        _leftTime -= Time.deltaTime;
        if (_leftTime <= 0f)
        {
            _index = (_index + 1) % _heroIds.Length;
            _leftTime = SHOW_TIME;
            _Show();
        }
    }
}
