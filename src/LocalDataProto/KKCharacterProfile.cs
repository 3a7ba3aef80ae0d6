/*
 * Plain data types for one character's profile, filled by CharacterProfileParser.LoadProfileData
 * and read by the example program. They form a tree: a profile holds skills and emojis. A skill
 * holds effects, bullets and buffs, plus an optional healing entry, two optional sounds and an
 * optional illustration. Bullets hold their own buffs and hit sound, and buffs hold start, ongoing
 * and end effects. Every list field starts as an empty list, so readers can count or iterate
 * without null checks, while every single-object reference stays null until something assigns it.
 */
using System.Collections.Generic;

namespace LocalDataProto
{
    /// <summary>
    /// 一个角色的配置，由CharacterProfileParser.LoadProfileData填充
    /// </summary>
    /********************************************/
    public class KKCharacterProfile
    {
        public int m_id;
        public string m_scriptName;
        public string m_name;
        public string m_element1;
        public string m_element2;
        public float m_normalAttackAT;
        public float m_normalSkillAT;
        public float m_superSkillPreAT;
        public float m_superSkillAT;
        public float m_combinationSkillPreAT;
        public float m_combinationSkillAT;
        public float m_hitRate;
        /// <summary>
        /// Kept as text rather than a number; Program prints it unchanged.
        /// </summary>
        public string m_height;
        public List<KKCharacterProfSkillInfo> m_skillInfoList = new List<KKCharacterProfSkillInfo>();
        /// <summary>
        /// The only field without the m_ prefix; code reads it as emojiList.
        /// </summary>
        public List<KKCharacterEmojiInfo> emojiList = new List<KKCharacterEmojiInfo>();
    }

    /// <summary>
    /// 技能
    /// </summary>
    /********************************************/
    public class KKCharacterProfSkillInfo
    {
        public int m_id;
        public string m_name;
        public string m_animName;
        public string m_preAnimName;
        /// <summary>
        /// Type codes such as this one are plain ints, not enums, so any value the table holds is
        /// accepted.
        /// </summary>
        public int m_eSkillType;
        public int m_elementType;
        public int m_classType;
        public int m_eEffectType;
        public int m_attackPriority;
        public int m_skillPriority;
        public int m_eAttackType;
        public int m_csCharacterIndex;
        public string m_prefabName;
        public float m_damagePercent;
        public float m_furyPercent;
        public float m_targetOffset;
        public float m_trigRate;
        public int m_maxBuffTarget;
        public string m_qteAnim;
        public int m_maxPPVal;
        public float m_hitRate;
        public float m_skillPower;
        public List<KKCharacterProfEffectInfo> m_effectInfoList = new List<KKCharacterProfEffectInfo>();
        public List<KKCharacterProfBulletInfo> m_bulletList = new List<KKCharacterProfBulletInfo>();
        /// <summary>
        /// Null for a skill with no healing entry. Unlike the lists beside it, nothing creates it
        /// by default.
        /// </summary>
        public KKCharacterProfHealingInfo m_healing;
        public List<KKCharacterProfBuffInfo> m_buffInfoList = new List<KKCharacterProfBuffInfo>();
        /// <summary>
        /// Each sound slot is null when absent; Program counts only the non-null ones.
        /// </summary>
        public KKCharacterProfSoundInfo m_preActionSoundInfo;
        public KKCharacterProfSoundInfo m_inActionSoundInfo;
        /// <summary>
        /// Null when the skill has no illustration.
        /// </summary>
        public KKCSkillIllustrationInfo m_cskillIllustrationInfo;
    }

    /// <summary>
    /// 特效
    /// </summary>
    /********************************************/
    public class KKCharacterProfEffectInfo
    {
        public int m_skillType;
        public int m_belongSkillId;
        public string m_path;
        public string m_boneName;
        public bool m_needFlip;
        public int m_flipType;
        public bool m_useDefaultRotate;
        public bool m_isMat;
        public float m_delay;
        public int m_inBuffType;
        public string m_position;
        /// <summary>
        /// Each entry pairs a character name with a vector, so one effect can carry a different
        /// start offset per character. The text m_position is kept beside it.
        /// </summary>
        public List<KKCharacterEffectPositionInfo> m_positionList = new List<KKCharacterEffectPositionInfo>();
        public int m_anchor;
        public string m_anchorOffset;
        public bool m_noParent;
        public bool m_isPreEffect;
    }

    /// <summary>
    /// 按角色区分的起始偏移
    /// </summary>
    /********************************************/
    public class KKCharacterEffectPositionInfo
    {
        public string m_characterName;
        /// <summary>
        /// A reference to a class, so it is null until assigned.
        /// </summary>
        public PbVector3 m_position;
    }

    /// <summary>
    /// 子弹
    /// </summary>
    /********************************************/
    public class KKCharacterProfBulletInfo
    {
        public int m_id;
        public string m_prefabPath;
        public int m_prefabFlipType;
        public bool m_isEffectOnly;
        public float m_prefabOffsetX;
        public float m_prefabDelayDestroy;
        public string m_hitEffPath;
        public bool m_hitEffNeedFlip;
        public float m_hitEffDelayDestroy;
        public string m_colliderSize;
        public float m_delay;
        public float m_generateTime;
        public string m_offsetPos;
        public List<KKCharacterEffectPositionInfo> m_offsetPosList = new List<KKCharacterEffectPositionInfo>();
        public bool m_isHitFoot;
        public string m_hitEffOffset;
        public float m_buffHitRate;
        public bool m_isGenAtTarget;
        public float m_hitDelay;
        public bool m_isLookAtTarget;
        public bool m_isParabolaMove;
        public bool m_isShake;
        public float m_shakeDelay;
        public float m_shakeTime;
        public string m_shakePos;
        public int m_elementType;
        public float m_hitRate;
        public float m_skillPower;
        public bool m_isMeeleeAtk;
        /// <summary>
        /// Uses the same buff type as a skill's m_buffInfoList, so buffs can hang off a bullet as
        /// well as off the skill.
        /// </summary>
        public List<KKCharacterProfBuffInfo> m_buffInfoList = new List<KKCharacterProfBuffInfo>();
        /// <summary>
        /// Null when the bullet has no hit sound.
        /// </summary>
        public KKCharacterProfSoundInfo m_hitSoundInfo;
    }

    /// <summary>
    /// 治疗
    /// </summary>
    /********************************************/
    public class KKCharacterProfHealingInfo
    {
        public string m_effectPath;
        public float m_healingHp;
        public float m_healingPercent;
        public float m_delay;
        public float m_delayToDestroy;
        public float m_delayToShowText;
        public float m_delayToIdle;
    }

    /// <summary>
    /// buff
    /// </summary>
    /********************************************/
    public class KKCharacterProfBuffInfo
    {
        public int m_id;
        public int m_buffType;
        public int m_durationTurn;
        public float m_buffValue;
        public float m_delay;
        public bool m_isPassive;
        public int m_actionType;
        public int m_skillId;
        public float m_hitRate;
        /// <summary>
        /// The start and end effects are single references that may be null; only the ongoing
        /// effects form a list.
        /// </summary>
        public KKCharacterProfEffectInfo m_effectStart;
        public List<KKCharacterProfEffectInfo> m_effectInList = new List<KKCharacterProfEffectInfo>();
        public KKCharacterProfEffectInfo m_effectOut;
    }

    /// <summary>
    /// 音效
    /// </summary>
    /********************************************/
    public class KKCharacterProfSoundInfo
    {
        public int m_id;
        public string m_path;
        public float m_delay;
        public bool m_isPreAction;
    }

    /// <summary>
    /// 技能立绘
    /// </summary>
    /********************************************/
    public class KKCSkillIllustrationInfo
    {
        public int m_portraitIndex;
        public int m_moveTargetOffsetX;
        public int m_layerDepth;
        public string m_bgEffPath;
    }

    /// <summary>
    /// 表情
    /// </summary>
    /********************************************/
    public class KKCharacterEmojiInfo
    {
        public int m_type;
        /// <summary>
        /// The UV values stay as raw strings, and nothing here parses them.
        /// </summary>
        public string m_eyeUV;
        public string m_mouthUV;
    }
}
