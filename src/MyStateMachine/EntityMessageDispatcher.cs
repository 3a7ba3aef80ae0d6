/*
 * Routes Telegrams between entities by id. DispatchMessage delivers at once when the delay is zero
 * or negative; otherwise it stamps a due time and queues the telegram. DispatchDelayedMessages,
 * which EntityMessageManager.Update calls each frame, delivers queued telegrams whose time has
 * come. The receiver is resolved through EntityManager when sending and again when a delayed
 * telegram comes due.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MyStateMachine
{
    public class EntityMessageDispatcher
    {
        #region vars

        private static EntityMessageDispatcher mSelf;
        /// <summary>
        /// A plain list in insertion order, not sorted by due time; every pass scans all of it.
        /// </summary>
        private List<Telegram> mPriorityQ = new List<Telegram>();

        #endregion

        #region functions

        /// <summary>
        /// set/get the singletion instance
        /// </summary>
        /********************************************/
        public static EntityMessageDispatcher Instance()
        {
            if (mSelf == null)
            {
                mSelf = new EntityMessageDispatcher();
            }
            return mSelf;
        }

        /// <summary>
        /// send a msg to receiver;
        /// 如果是大于0的延时，则立即加入缓冲列表中，否则直接send
        /// </summary>
        /********************************************/
        public void DispatchMessage(float delay, long sender, long receiver, int msgId, System.Object userData)
        {
            // A receiver unknown at send time means the message is dropped and nothing is queued.
            BaseGameEntity receiverEntity = EntityManager.Instance().GetEntityFromId(receiver);

            if (receiverEntity == null)
            {
                return;
            }

            Telegram telegram = new Telegram(delay, sender, receiver, msgId, userData);

            if (delay <= 0.0f)
            {
                Discharge(receiverEntity, telegram);
            }
            else
            {
                // The due time is in realtimeSinceStartup seconds, unaffected by Time.timeScale;
                // it replaces the delay the constructor stored in mDispatchTime. For example, a
                // send at 12.0 with delay 1.5 is due at 13.5.
                telegram.mDispatchTime = Time.realtimeSinceStartup + delay;
                mPriorityQ.Add(telegram);
            }
        }

        /// <summary>
        /// 将msg消息草，这里条用了去完成相应的handle
        /// </summary>
        /********************************************/
        private void Discharge(BaseGameEntity entity, Telegram telegram)
        {
            if (entity != null && telegram != null)
            {
                // The bool returned by HandleMessage is not used, so a message counts as delivered
                // whether or not it was handled.
                entity.HandleMessage(telegram);
            }
            else
            {
                Debug.LogError("Discharge...param error..!");
            }
        }

        /// <summary>
        /// 派发到期的延迟消息
        /// </summary>
        /********************************************/
        public void DispatchDelayedMessages()
        {
            // Iterating a copy lets Remove run inside the loop. Telegrams queued by handlers
            // during this pass are not in the copy and wait for the next call.
            foreach (Telegram telegram in mPriorityQ.ToArray())
            {
                if (Time.realtimeSinceStartup >= telegram.mDispatchTime)
                {
                    BaseGameEntity receiverEntity = EntityManager.Instance().GetEntityFromId(telegram.mReceiver);
                    // If the receiver is gone when the telegram comes due, the telegram stays
                    // queued and is checked again on every later call.
                    if (receiverEntity != null)
                    {
                        Discharge(receiverEntity, telegram);
                        mPriorityQ.Remove(telegram);
                    }
                }
            }
        }

        #endregion
    }
}
