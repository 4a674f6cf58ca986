/*
 * Renders one reward tier of an activity. UpdateContent stores the activity id and the tier's
 * progress, fills the description, and shows either the claimed flag or the claim button. It
 * enables the button only when the activity's progress has reached the tier, hides both for reward
 * types other than 1, 4 and 6, and lays the tier's goods out in rows of five. A click sends
 * CLAIM_REWARDS with the id and progress, in the order NewActivityCmd expects.
 */
using UnityEngine;
using PureMVC.Patterns;

public class NewActivityReward : MonoBehaviour
{
    private const int MAX_COLUMNS_NUM = 5;
    private Layout_NewActivityReward _mLayout;

    private bool _isClaimed;

    private int _activityId;

    private int _progress;

    private Layout_NewActivityReward _layout
    {
        get
        {
            if(null == _mLayout)
            {
                _mLayout = GetComponent<Layout_NewActivityReward>();
            }
            
            return _mLayout;
        }
    }

    public UIButton claimBtn { get { return _layout.claimBtn; } }
    public UISprite claimedFlag { get { return _layout.claimedFlag; } }
    public UILabel descLabel { get { return _layout.descLabel; } }

    public PhalanxBox rewards { get { return _layout.rewards; } }

    public bool isClaimed
    {
        get { return _isClaimed; }
        private set { _isClaimed = value; }
    }
    
    public int activityId
    {
        get { return _activityId; }
        private set { _activityId = value; }
    }

    public int progress
    {
        get { return _progress; }
        private set { _progress = value; }
    }

	void Start () {
        Pool.GetComponent<UIEventListener>(claimBtn).onClick += _OnClickClaimBtn;
    }
    
    void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(claimBtn).onClick -= _OnClickClaimBtn;
    }
    
    public void UpdateContent(NewActivityManager.GoingActivity activity, Activity entity, int idx)
    {
        activityId = activity.id;

        // This tier's progress value serves both as the claim key sent to the server and as the
        // threshold compared below.
        progress = entity.rewards[idx].progress;
        
        var thisRewards = entity.rewards[idx];
        
        // Abs means a negative progress value in the config still shows as a positive number in
        // the text.
        descLabel.text = string.Format(entity.rewardsDesc, System.Math.Abs(thisRewards.progress));

        // A tier counts as claimed when its progress value appears in the activity's pickedRewards
        // list.
        if(activity.pickedRewards.Exists(e => e == thisRewards.progress))
        {
            claimBtn.gameObject.SetActive(false);
            claimedFlag.gameObject.SetActive(true);
        }
        else
        {
            claimBtn.gameObject.SetActive(true);
            claimedFlag.gameObject.SetActive(false);
        }
        
        // A progress of 0 never enables the button, even for a tier at 0 or below. For example,
        // tier 10 with progress 12 is enabled, while tier 10 with progress 8 is greyed out. The
        // enabled state is set even when the button is hidden.
        if(activity.progress != 0 && activity.progress >= progress)
        {
            UIUtil.SetButtonColor(claimBtn, Color.white);
            claimBtn.isEnabled = true;
        }
        else
        {
            UIUtil.SetButtonColor(claimBtn, UIUtil.GrayColor);
            claimBtn.isEnabled = false;
        }


        // This check overrides the visibility set above, so for other reward types the row shows
        // only its text and goods.
        if(entity.rewardsType != 1 &&
           entity.rewardsType != 4 && 
           entity.rewardsType != 6)
        {
            claimBtn.gameObject.SetActive(false);
            claimedFlag.gameObject.SetActive (false);
        }

        // The row count is ceil(items / 5). For example, 7 items give 2 rows holding 7 cells in
        // total. This matches the extra 80 per row that NewActivityDetails adds between tiers.
        rewards.Reset(Mathf.CeilToInt(thisRewards.items.Length / (float)MAX_COLUMNS_NUM), MAX_COLUMNS_NUM, thisRewards.items.Length);
        for(int i = 0;i < rewards.items.Count; i++)
        {
            NewActivityRewardItem item = Pool.GetComponent<NewActivityRewardItem>(rewards.items[i]);

            item.UpdateContent(thisRewards.items[i]);
        }
    }
    
    private void _OnClickClaimBtn(GameObject go)
    {
        // The array order is activity id, then tier progress, which NewActivityCmd reads back as
        // rewards[0] and rewards[1].
        int[] param = new int[] { activityId, progress };
        Facade.Instance.SendNotification(NewActivityNotes.CLAIM_REWARDS, param);
    }
}
