/*
 * Lazily created singleton that maps entity ids to BaseGameEntity objects, so the message
 * dispatcher can turn a receiver id into an object. The id is read at registration time, so SetId
 * must have run before RegisterEntity.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MyStateMachine
{
    /// <summary>
    /// 实体管理器
    /// </summary>
    /********************************************/
    public class EntityManager
    {
        #region vars
        private static EntityManager mSelf;
        private Dictionary<long, BaseGameEntity> mEntityList = new Dictionary<long, BaseGameEntity>();
        #endregion

        #region functions
        /// <summary>
        /// 获取单例
        /// </summary>
        /********************************************/
        public static EntityManager Instance()
        {
            if (mSelf == null)
            {
                mSelf = new EntityManager();
            }
            return mSelf;
        }

        /// <summary>
        /// 注册一个状态机，实质是向map中进行注册
        /// </summary>
        /********************************************/
        public void RegisterEntity(BaseGameEntity entity)
        {
            if (entity != null)
            {
                // Dictionary.Add throws ArgumentException when the id is already present, so a
                // second entity with the same id cannot be registered.
                mEntityList.Add(entity.GetId(), entity);
            }
        }

        /// <summary>
        /// 从map中删除一个状态机
        /// </summary>
        /********************************************/
        public void RemoveEntity(BaseGameEntity entity)
        {
            if (entity != null)
            {
                // Removing an id that is not registered does nothing.
                mEntityList.Remove(entity.GetId());
            }
        }

        /// <summary>
        /// 根据id获取对应的状态机信息
        /// </summary>
        /********************************************/
        public BaseGameEntity GetEntityFromId(long id)
        {
            // Unknown ids give null; the dispatcher relies on this to drop messages for absent
            // receivers.
            if (mEntityList.ContainsKey(id))
            {
                return mEntityList[id];
            }
            return null;
        }
        #endregion
    }

}//end namespace
