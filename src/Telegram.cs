using System;
using UnityEngine;

using MyStateMachine;

/// <summary>
/// 延迟状态机消息的类
/// </summary>
/********************************************/
public class Telegram
{
    /// <summary>
    /// Entity ids as issued by BaseGameEntity.SetId; the receiver is looked up again when the
    /// message is delivered.
    /// </summary>
    public long mSender;
    public long mReceiver;
    public int mMsgId;
    /// <summary>
    /// Holds the raw delay when built; the dispatcher replaces it with an absolute
    /// realtimeSinceStartup deadline for queued messages.
    /// </summary>
    public float mDispatchTime;//发送时间
    public object mUserData;

    #region functions
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="delay">延迟</param>
    /// <param name="sender">发送者</param>
    /// <param name="receiver">接受者</param>
    /// <param name="msgId">消息id</param>
    /// <param name="userData">发送的消息</param>
    /********************************************/
    public Telegram(float delay, long sender, long receiver, int msgId, System.Object userData)
    {
        mSender = sender;
        mReceiver = receiver;
        mDispatchTime = delay;
        mMsgId = msgId;
        mUserData = userData;
    }
    #endregion
}
