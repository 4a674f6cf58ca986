// 公告的类型: TAG_* 决定点开公告时做什么, *SHOW 决定公告页面的按钮跳到哪里
public enum AnnouncementType
{
    TAG_DOTA = 1,
    TAG_ORIGINAL_SOUL_FETTERS = 2,
    TAG_PURE_GOLDEN_SOUL = 3,
    TAG_NOTICE_BOARD = 4,
    TAG_CHIEF_LIU_WU = 5,
    TAG_BOUNTY_HUNTER = 6,
    TAG_ACT = 7,            //打开网页
    /// <summary>
    /// One past the last TAG value.
    /// </summary>
    MAX = 8,

    /// <summary>
    /// The *SHOW values reuse 1 to 6, so each equals a TAG member numerically.
    /// </summary>
    HEROSHOW = 1,
    ACTIVITYSHOW = 2,
    STOREYSHOW = 3,
    TROOPSHOW = 4,
    OTHERTYPE = 5,
    GUILDSHOW = 6,
}
