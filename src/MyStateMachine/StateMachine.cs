/*
 * Generic finite-state machine. State<T> supplies no-op Enter, Exit, Execute and OnMessage hooks
 * that concrete states override, and every hook receives the owner as its argument.
 * StateMachine<T> keeps the owner plus current, previous and global states. SMUpdate runs the
 * global state's Execute and then the current one's. ChangeState exits the old state, remembers it
 * and enters the new one, while HandleMessage offers a Telegram to the current state first and
 * then to the global state.
 */
using UnityEngine;

namespace MyStateMachine
{
    /// <summary>
    /// OnMessage returning false means not handled, which lets the machine offer the telegram to
    /// the global state next.
    /// </summary>
    public class State<entity_type>
    {
        #region function

        /// <summary>
        /// 当进入某状态时的处理
        /// </summary>
        /********************************************/
        public virtual void Enter(entity_type type)
        {

        }

        /// <summary>
        /// 当离开某个状态时的处理
        /// </summary>
        /********************************************/
        public virtual void Exit(entity_type type)
        {

        }

        /// <summary>
        /// 状态的主要处理
        /// </summary>
        /********************************************/
        public virtual void Execute(entity_type type)
        {

        }

        /// <summary>
        /// 响应发送过来的消息
        /// </summary>
        /********************************************/
        public virtual bool OnMessage(entity_type type, Telegram telegram)
        {
            return false;
        }

        #endregion
    }

    /// <summary>
    /// 状态机模块
    /// </summary>
    /********************************************/
    public class StateMachine<entity_type>
    {
        #region vars

        /// <summary>
        /// Passed into every Enter, Execute, Exit and OnMessage call.
        /// </summary>
        private entity_type mOwner;                 //状态拥有者
        private State<entity_type> mPrevState;      //上一个State
        private State<entity_type> mCurrState;      //当前State
        private State<entity_type> mGlobalState;    //全局State，无论当前state是什么都会优先执行

        #endregion

        #region function

        /// <summary>
        /// 构造函数
        /// </summary>
        /********************************************/
        public StateMachine(entity_type entity)
        {
            mOwner = entity;
        }

        /// <summary>
        /// 设置子状态
        /// </summary>
        /********************************************/
        public void SetCurrState(State<entity_type> state)
        {
            // Unlike ChangeState, this neither exits the old current state nor records it as
            // previous; a null state throws at Enter.
            mCurrState = state;
            mCurrState.Enter(mOwner);
        }

        /// <summary>
        /// 设置全局状态
        /// </summary>
        /********************************************/
        public void SetGlobalState(State<entity_type> state)
        {
            // Replaces the global state without calling Exit on the old one; the new state is
            // entered immediately.
            mGlobalState = state;
            mGlobalState.Enter(mOwner);
        }

        /// <summary>
        /// 更新状态信息
        /// </summary>
        /********************************************/
        public void SMUpdate()
        {
            // The global state executes before the current state on every update.
            if (mGlobalState != null)
            {
                mGlobalState.Execute(mOwner);
            }

            if (mCurrState != null)
            {
                mCurrState.Execute(mOwner);
            }
        }

        /// <summary>
        /// 设置新状态
        /// </summary>
        /********************************************/
        public void ChangeState(State<entity_type> state)
        {
            // A null state is rejected with a logged error and nothing changes. Otherwise the old
            // current state becomes mPrevState even when it is null, which is the case on the
            // first change after construction if no state was set.
            if (state != null)
            {
                //记录前一个状态
                mPrevState = mCurrState;
                //执行退出当前状态
                if (mCurrState != null)
                {
                    mCurrState.Exit(mOwner);
                }

                mCurrState = state;
                mCurrState.Enter(mOwner);
            }
            else
            {
                Debug.LogError("ChangeState, state==null");
            }
        }

        /// <summary>
        /// 设置为前一个状态
        /// </summary>
        /********************************************/
        public void ChangeToPrevState()
        {
            // After changing from A to B, this returns to A and makes B the previous state, so
            // repeated calls toggle between the two. With no previous state, ChangeState receives
            // null and only logs an error.
            ChangeState(mPrevState);
        }

        /// <summary>
        /// 接收消息
        /// </summary>
        /********************************************/
        public bool HandleMessage(Telegram telegram)
        {
            // The current state gets the first chance, and returning true stops the search.
            if (mCurrState != null && mOwner != null)  //this--->Owner--->参照Title界面
            {
                if (mCurrState.OnMessage(mOwner, telegram))
                {
                    return true;
                }
            }

            // Reached only when the current state is absent or did not handle the telegram.
            if (mGlobalState != null && mOwner != null)
            {
                if (mGlobalState.OnMessage(mOwner, telegram))
                {
                    return true;
                }
            }
            return false;
        }

        public bool CurrStateEquals(State<entity_type> state)
        {
            // Compares object references, so two distinct instances of the same state class are
            // not equal. Returns false whenever no current state is set.
            if(mCurrState != null && mCurrState == state)
            {
                return true;
            }
            return false;
        }

        #endregion
    }
}
