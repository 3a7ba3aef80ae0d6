/*
 * Containers for character tables. One KKLocalCharacterList gathers level-experience rows and
 * strengthen conditions from two separate loads.
 */
using System.Collections.Generic;

namespace LocalDataProto
{
    /// <summary>
    /// 角色相关的表，由CharacterParser填充
    /// </summary>
    /********************************************/
    public class KKLocalCharacterList
    {
        public List<KKLocalCharacterLvExp> m_lvExpList = new List<KKLocalCharacterLvExp>();
        /// <summary>
        /// Both lists start empty, so either table can be loaded alone and the other list stays
        /// empty.
        /// </summary>
        public List<KKLocalCharacterImproveCond> m_improveCondList = new List<KKLocalCharacterImproveCond>();
    }

    /// <summary>
    /// 等级经验
    /// </summary>
    /********************************************/
    public class KKLocalCharacterLvExp
    {
        public int m_lv;
        public int m_needExp;
    }

    /// <summary>
    /// 强化条件
    /// </summary>
    /********************************************/
    public class KKLocalCharacterImproveCond
    {
        public int m_conditionId;
        /// <summary>
        /// Holds several experience values per condition; Program prints them joined with commas.
        /// </summary>
        public List<int> m_needExpList = new List<int>();
        /// <summary>
        /// The increase rates are floats; Program prints only hp and speed.
        /// </summary>
        public float m_hpIncRate;
        public float m_physicalDmgIncRate;
        public float m_magicalDmgIncRate;
        public float m_physicalDefIncRate;
        public float m_magicalDefIncRate;
        public float m_speedIncRate;
        public float m_criticalIncRate;
        public float m_criticalDmgIncRate;
        public float m_dodgeIncRate;
        public float m_blockIncRate;
        public float m_penetrationIncRate;
        public float m_weaknessIncRate;
    }

    /// <summary>
    /// 升星条件
    /// </summary>
    /********************************************/
    public class KKLocalCharacterStarCond
    {
        /// <summary>
        /// The star condition type holds no data of its own, only this empty nested type.
        /// </summary>
        public class ItemList
        {
        }
    }
}
