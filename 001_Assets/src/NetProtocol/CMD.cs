namespace NetProtocol
{
    // 配置表更新的协议号 (PackageType.UPDATE_*_TPL)
    public enum CMD
    {
        UPDATE_TPL_DOWN             = 16000,
        ENCHANTING_TPL_UPDATE       = 16001,
        SKILL_TPL_UPDATE            = 16002,
        EQUIP_TPL_UPDATE            = 16003,
        HERO_TO_STONE_TPL_UPDATE    = 16004,
        HORN_TPL_UPDATE             = 16005,
        GOODS_TPL_UPDATE            = 16006,
        COLOR_TPL_UPDATE            = 16008,
        GUIDE_HEROID_TPL_UPDATE     = 16009,
        LOTTERYGOODS_TPL_UPDATE     = 16010,
        VIP_TPL_UPDATE              = 16011,
        PLAYERLEVELUP_TPL_UPDATE    = 16012,
        OPEN_LIMIT_TPL_UPDATE       = 16013,
        PVP_REWARD_TPL_UPDATE       = 16015,
        SHOP_BOSS_SPEAK_TPL_UPDATE  = 16016,
        COIN_EXCHANGE_TPL_UPDATE    = 16017,
        PS_EXCHANGE_TPL_UPDATE      = 16018,
        SHOPCOMMODITY_TPL_UPDATE    = 16019,
        TASKLIST_TPL_UPDATE         = 16020,
        VIPINTRODUCTION_TPL_UPDATE  = 16021,
        ACTIVITYREWARD_TPL_UPDATE   = 16022,
        ELITE_TPL_UPDATE            = 16024,
        NEW_ACTIVITY_TPL_UPDATE     = 16025,
        FLASHCARD_TPL_UPDATE        = 16026,
        SEVENDAYS_TPL_UPDATE        = 16027,
        QTE_TPL_UPDATE              = 16028,
        BOX_TPL_UPDATE              = 16029,
    }
}
