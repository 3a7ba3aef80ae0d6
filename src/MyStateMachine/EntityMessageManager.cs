/*
 * MonoBehaviour front end for the dispatcher. The static SendMsg overloads forward to
 * EntityMessageDispatcher, and Update drives delayed delivery, so delayed messages only arrive
 * while an instance of this component is active in the scene. m_self holds the live instance
 * between Awake and OnDestroy.
 */
using UnityEngine;

namespace MyStateMachine
{
    /// <summary>
    /// 实体消息管理器
    /// </summary>
    /********************************************/
    public class EntityMessageManager : MonoBehaviour
    {
        #region vars
        static private EntityMessageManager m_self;
        #endregion

        #region functions

        /// <summary>
        /// 单例
        /// </summary>
        /********************************************/
        private void Awake()
        {
            m_self = this;
        }

        /// <summary>
        /// 删除单例
        /// </summary>
        /********************************************/
        void OnDestroy()
        {
            m_self = null;
        }

        /// <summary>
        /// 没有延时发送消息
        /// </summary>
        /********************************************/
        public static void SendMsg(long sender, long receiver, int msgId, System.Object userData)
        {
            // A zero delay makes the dispatcher deliver within this call, before SendMsg returns.
            EntityMessageManager.SendMsg(0, sender, receiver, msgId, userData);
        }

        /// <summary>
        /// 带延时发送消息
        /// </summary>
        /********************************************/
        public static void SendMsg(float delay, long sender, long receiver, int msgId, System.Object userData)
        {
            EntityMessageDispatcher.Instance().DispatchMessage(delay, sender, receiver, msgId, userData);
        }

        /********************************************/
        void Update()
        {
            // Runs once per frame, so a telegram due at 13.5 is delivered on the first frame whose
            // check finds the real time at or past 13.5.
            EntityMessageDispatcher.Instance().DispatchDelayedMessages();
        }

        #endregion
    }

}//end namespace
