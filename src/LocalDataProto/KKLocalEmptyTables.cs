namespace LocalDataProto
{
    // Types of the tables whose loaders are still empty: nothing fills them yet, so they hold
    // no fields.

    /********************************************/
    public class KKBadgeConditionInfo
    {
    }

    /********************************************/
    public class KKBadgeInfo
    {
    }

    /********************************************/
    public class KKBlackSmithImproveInfo
    {
    }

    /********************************************/
    public class KKChampionChestInfo
    {
    }

    /********************************************/
    public class KKEquipmentImproveCond
    {
    }

    /********************************************/
    public class KKEquipmentImproveLimit
    {
    }

    /********************************************/
    public class KKFriendInfo
    {
    }

    /********************************************/
    public class KKItemLotteryInfo
    {
    }

    /********************************************/
    public class KKLocalAbilityInfo
    {
    }

    /********************************************/
    public class KKLocalAchievementInfo
    {
    }

    /********************************************/
    public class KKLocalActiveSkillInfo
    {
    }

    /********************************************/
    public class KKLocalApInfo
    {
    }

    /********************************************/
    public class KKLocalAppearPet
    {
    }

    /********************************************/
    public class KKLocalAreaPortal
    {
    }

    /********************************************/
    public class KKLocalBarrier
    {
    }

    /********************************************/
    public class KKLocalCharacterEvolutionCond
    {
    }

    /********************************************/
    public class KKLocalCharacterGrowSkillInfo
    {
    }

    /********************************************/
    public class KKLocalCharacterLotteryInfo
    {
    }

    /********************************************/
    public class KKLocalCharacterResetInfo
    {
    }

    /********************************************/
    public class KKLocalCharacterStarUpgradeAbility
    {
    }

    /********************************************/
    public class KKLocalCharacterStarUpgradeCntx
    {
    }

    /********************************************/
    public class KKLocalCharacterStudySkillInfo
    {
    }

    /********************************************/
    public class KKLocalCharacterUpgradeAblityList
    {
    }

    /********************************************/
    public class KKLocalCombineSkillUpgradeInfo
    {
    }

    /********************************************/
    public class KKLocalDailyQuestInfo
    {
    }

    /********************************************/
    public class KKLocalEquipmentForging
    {
    }

    /********************************************/
    public class KKLocalEquipmentInfo
    {
    }

    /********************************************/
    public class KKLocalItemDrop
    {
    }

    /********************************************/
    public class KKLocalItemEquipEffect
    {
    }

    /********************************************/
    public class KKLocalItemInfo
    {
    }

    /********************************************/
    public class KKLocalItemMedicineEffect
    {
    }

    /********************************************/
    public class KKLocalItemPockballEffect
    {
    }

    /********************************************/
    public class KKLocalNpc
    {
    }

    /********************************************/
    public class KKLocalNpcPet
    {
    }

    /********************************************/
    public class KKLocalPMAreaInfo
    {
    }

    /********************************************/
    public class KKLocalPMAreaRewardInfo
    {
    }

    /********************************************/
    public class KKLocalPMWorldInfo
    {
    }

    /********************************************/
    public class KKLocalPassiveSkillInfo
    {
    }

    /********************************************/
    public class KKLocalPersonality
    {
    }

    /********************************************/
    public class KKLocalPickUpItem
    {
    }

    /********************************************/
    public class KKLocalPmStaticExchange
    {
    }

    /********************************************/
    public class KKLocalPmStaticExchangeConfig
    {
    }

    /********************************************/
    public class KKLocalPokeHunterInfo
    {
    }

    /********************************************/
    public class KKLocalQusetInfo
    {
    }

    /********************************************/
    public class KKLocalRealPvpConfigInfo
    {
    }

    /********************************************/
    public class KKLocalRealPvpDataInfo
    {
    }

    /********************************************/
    public class KKLocalRewardConfig
    {
    }

    /********************************************/
    public class KKLocalSceneBuildings
    {
    }

    /********************************************/
    public class KKLocalSkillList
    {
    }

    /********************************************/
    public class KKLocalSpInfo
    {
    }

    /********************************************/
    public class KKLocalStoryChatInfo
    {
    }

    /********************************************/
    public class KKLocalTaskInfo
    {
    }

    /********************************************/
    public class KKLocalTiredInfo
    {
    }

    /********************************************/
    public class KKLocalUnLockCondition
    {
    }

    /********************************************/
    public class KKLocalUserLvExpInfo
    {
    }

    /********************************************/
    public class KKLocalWaveInfo
    {
    }

    /********************************************/
    public class KKMountConditionInfo
    {
    }

    /********************************************/
    public class KKMountInfo
    {
    }

    /********************************************/
    public class KKTitleInfo
    {
    }

    /********************************************/
    public class KKTutorialInfo
    {
    }

    /********************************************/
    public class KKTutorialStep
    {
    }
}
