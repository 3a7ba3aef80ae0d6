/*
 * Base MonoBehaviour for entities in the message system. SetId hands each entity a number from a
 * shared static counter, and EntityManager files the entity under that number. Subclasses override
 * HandleMessage to react to Telegrams; the base returns false, meaning the message was not
 * handled.
 */
using UnityEngine;

namespace MyStateMachine
{
    /// <summary>
    /// 此类主要来自战斗游戏中的基类游戏实体类
    /// </summary>
    /// <see cref="MonoBehaviour"/>
    public class BaseGameEntity : MonoBehaviour
    {
        #region Variable

        private long mId;
        private static long m_idCount = 1;

        #endregion

        #region Unity_Basic_Method

        /********************************************/
        public virtual void Update() { }


        #endregion

        #region Others_Method

        /********************************************/
        protected void SetId()
        {
            // Ids start at 1 and rise by one per call. mId stays 0 until SetId runs, so an entity
            // registered before calling it is filed under 0.
            mId = m_idCount++;
        }

        /********************************************/
        public long GetId()
        {
            return mId;
        }

        /// <summary>
        /// 实体的每个类都必须定义一个HandleMessage 来处理其他类给自己的消息
        /// </summary>
        /********************************************/
        public virtual bool HandleMessage(Telegram telegram) 
        {
            return false;
        }

        #endregion
    }
}
