/*
 * Data types for buff groups and combination skills, filled by SkillParser. A buff group holds
 * buffs that each link to a KKLocalBuffInfo and carry their own trigger rate.
 */
using System.Collections.Generic;

namespace LocalDataProto
{
    /// <summary>
    /// buff信息
    /// </summary>
    /********************************************/
    public class KKLocalBuffInfo
    {
        public int m_id;
    }

    /// <summary>
    /// buff组，由SkillParser.LoadBuffContextData填充
    /// </summary>
    /********************************************/
    public class KKLocalBuffContext
    {
        /// <summary>
        /// 一个buff及其触发概率
        /// </summary>
        /********************************************/
        public class Buff
        {
            /// <summary>
            /// A reference to a buff info record, not a copy of its fields; KKLocalBuffInfo itself
            /// holds only an id.
            /// </summary>
            public KKLocalBuffInfo m_info;
            /// <summary>
            /// Kept per entry, so the same buff info can appear in several groups with different
            /// rates.
            /// </summary>
            public float m_trigRate;
        }

        public int m_contextId;
        public List<Buff> m_buffList = new List<Buff>();
    }

    /// <summary>
    /// 羁绊技能，由SkillParser.LoadCombinationSkillData填充
    /// </summary>
    /********************************************/
    public class KKLocalCombineSkillInfo
    {
        /// <summary>
        /// 参与的角色及其属性加成类型
        /// </summary>
        /********************************************/
        public class CharacterInfo
        {
            public int m_id;
            public int m_attrId;
        }

        public int m_id;
        public int m_groupId;
        public string m_name;
        public string m_desc;
        /// <summary>
        /// Two separate participant lists; Program prints their sizes as first + second.
        /// </summary>
        public List<CharacterInfo> m_firstCharacterInfoList = new List<CharacterInfo>();
        public List<CharacterInfo> m_secondCharacterInfoList = new List<CharacterInfo>();
        public float m_sameQualityDmgBonus;
        public int m_intimacyNeed;
        public float m_trigRate;
        public float m_trigRateInc;
        public int m_improveLvNeed;
        public int m_starLvNeed;
        public int m_skillId;
        public float m_combineValueNeed;
        public float m_normalAtkAddFury;
        public float m_superSkillAddFury;
        public float m_killAddFury;
        public float m_intimacyAddFury;
        /// <summary>
        /// A variable-length list of floats rather than fixed fields.
        /// </summary>
        public List<float> m_qteDamageList = new List<float>();
    }
}
