/*
 * Drives the generic StateMachine with LogState objects that append each Enter, Execute, Exit and
 * OnMessage call to a shared list, so asserts can compare the exact call order. The entity facts
 * use TestEntity, which takes an id and registers itself with the EntityManager singleton in Awake
 * and records every telegram it handles. The message facts send through EntityMessageManager
 * either at once or with a delay. A delayed send is pumped by sending "Update" to a GameObject
 * that holds the manager. The EntityManager instance is shared by all facts, so each creates fresh
 * entities and works only with their ids.
 */
using System.Collections.Generic;
using System.Threading;
using UnityEngine;
using Xunit;

using MyStateMachine;

/// <summary>
/// 状态机和实体消息
/// </summary>
/********************************************/
public class StateMachineTests
{
    /// <summary>
    /// 把每次调用记入拥有者（一个列表）
    /// </summary>
    /********************************************/
    private class LogState : State<List<string>>
    {
        private string m_name;
        /// <summary>
        /// Becomes the return value of OnMessage; false makes the machine pass the message on to
        /// the global state.
        /// </summary>
        private bool m_accepts;

        public LogState(string name, bool accepts)
        {
            m_name = name;
            m_accepts = accepts;
        }

        public override void Enter(List<string> log) { log.Add(m_name + " enter"); }
        public override void Exit(List<string> log) { log.Add(m_name + " exit"); }
        public override void Execute(List<string> log) { log.Add(m_name + " execute"); }

        public override bool OnMessage(List<string> log, Telegram telegram)
        {
            log.Add(m_name + " message " + telegram.mMsgId);
            return m_accepts;
        }
    }

    /// <summary>
    /// 取得id、注册自己并记下收到的消息
    /// </summary>
    /********************************************/
    private class TestEntity : BaseGameEntity
    {
        public List<Telegram> m_received = new List<Telegram>();

        /// <summary>
        /// AddComponent runs Awake, so an entity already has its id and is registered when
        /// CreateEntity returns.
        /// </summary>
        private void Awake()
        {
            SetId();
            EntityManager.Instance().RegisterEntity(this);
        }

        public override bool HandleMessage(Telegram telegram)
        {
            m_received.Add(telegram);
            return true;
        }
    }

    private static TestEntity CreateEntity()
    {
        return new GameObject("entity").AddComponent<TestEntity>();
    }

    #region state machine
    [Fact]
    public void StateMachineDrivesStates()
    {
        List<string> log = new List<string>();
        StateMachine<List<string>> sm = new StateMachine<List<string>>(log);
        LogState global = new LogState("global", true);
        LogState a = new LogState("a", true);
        LogState b = new LogState("b", true);

        // The expected log follows this trace: setting the global and current states calls Enter
        // on each; SMUpdate executes global before current; ChangeState exits a, then enters b;
        // ChangeToPrevState exits b and enters a again; the message goes to a, which accepts it,
        // so global never sees it.
        sm.SetGlobalState(global);
        sm.SetCurrState(a);
        sm.SMUpdate();
        sm.ChangeState(b);
        Assert.True(sm.CurrStateEquals(b));
        sm.ChangeToPrevState();
        // The fourth Telegram argument is the message id, logged as "message 7".
        Assert.True(sm.HandleMessage(new Telegram(0, 1, 2, 7, null)));

        Assert.True(sm.CurrStateEquals(a));
        // CurrStateEquals compares by reference, so a new LogState with the same name and flag is
        // not equal.
        Assert.False(sm.CurrStateEquals(new LogState("a", true)));
        Assert.Equal(new[] { "global enter", "a enter", "global execute", "a execute", "a exit", "b enter", "b exit", "a enter", "a message 7" }, log);
    }

    [Fact]
    public void ChangeToPrevStateBeforeAnyChangeKeepsTheState()
    {
        List<string> log = new List<string>();
        StateMachine<List<string>> sm = new StateMachine<List<string>>(log);
        LogState a = new LogState("a", true);
        sm.SetCurrState(a);

        // With no earlier change there is no previous state, so the call neither exits nor
        // re-enters a, and the log holds only the first Enter.
        sm.ChangeToPrevState();

        Assert.True(sm.CurrStateEquals(a));
        Assert.Equal(new[] { "a enter" }, log);
    }

    [Fact]
    public void GlobalStateSeesMessageOnlyWhenCurrentRefuses()
    {
        List<string> log = new List<string>();
        StateMachine<List<string>> sm = new StateMachine<List<string>>(log);
        sm.SetGlobalState(new LogState("global", false));
        sm.SetCurrState(new LogState("accepting", true));
        Assert.True(sm.HandleMessage(new Telegram(0, 1, 2, 1, null)));

        sm.ChangeState(new LogState("refusing", false));
        // When both current and global refuse, HandleMessage returns false; message 1 shows that
        // the global state is not asked while the current one accepts.
        Assert.False(sm.HandleMessage(new Telegram(0, 1, 2, 2, null)));

        Assert.Equal(new[] { "global enter", "accepting enter", "accepting message 1", "accepting exit", "refusing enter", "refusing message 2", "global message 2" }, log);
    }
    #endregion

    #region entities and messages
    [Fact]
    public void EntitiesAreRegisteredFoundAndRemoved()
    {
        TestEntity first = CreateEntity();
        TestEntity second = CreateEntity();

        // Ids are expected to be nonzero and distinct, and lookup returns the same instance.
        Assert.NotEqual(0, first.GetId());
        Assert.NotEqual(first.GetId(), second.GetId());
        Assert.Same(second, EntityManager.Instance().GetEntityFromId(second.GetId()));

        // Removal affects only that id, and the other entity can still be found.
        EntityManager.Instance().RemoveEntity(second);
        Assert.Null(EntityManager.Instance().GetEntityFromId(second.GetId()));
        Assert.Same(first, EntityManager.Instance().GetEntityFromId(first.GetId()));
    }

    [Fact]
    public void MessageWithoutDelayArrivesBeforeSendReturns()
    {
        TestEntity sender = CreateEntity();
        TestEntity receiver = CreateEntity();

        // With no delay, the receiver's HandleMessage runs before SendMsg returns, and the sender
        // id, message id and user data arrive unchanged.
        EntityMessageManager.SendMsg(sender.GetId(), receiver.GetId(), 3, "hi");

        Telegram telegram = Assert.Single(receiver.m_received);
        Assert.Equal(sender.GetId(), telegram.mSender);
        Assert.Equal(3, telegram.mMsgId);
        Assert.Equal("hi", telegram.mUserData);

        EntityManager.Instance().RemoveEntity(receiver);
        // A message to an id that is no longer registered is dropped, and the count stays at one.
        EntityMessageManager.SendMsg(sender.GetId(), receiver.GetId(), 4, null);
        Assert.Single(receiver.m_received);
    }

    [Fact]
    public void DelayedMessageArrivesOnAFrameAfterItsTime()
    {
        GameObject game = new GameObject("game");
        game.AddComponent<EntityMessageManager>();
        TestEntity receiver = CreateEntity();

        // The first argument is the delay; the first Update comes before it has passed, so nothing
        // is delivered.
        EntityMessageManager.SendMsg(0.05f, 0, receiver.GetId(), 5, null);
        game.SendMessage("Update");
        Assert.Empty(receiver.m_received);

        // Waiting alone delivers nothing: delivery happens only inside Update, once the 60 ms
        // sleep has outlasted the 0.05 delay.
        Thread.Sleep(60);
        Assert.Empty(receiver.m_received);
        game.SendMessage("Update");
        Assert.Equal(5, Assert.Single(receiver.m_received).mMsgId);
        // A delivered message leaves the queue, so another Update does not repeat it.
        game.SendMessage("Update");
        Assert.Single(receiver.m_received);
    }

    [Fact]
    public void DueMessageWaitsUntilItsReceiverIsRegisteredAgain()
    {
        GameObject game = new GameObject("game");
        game.AddComponent<EntityMessageManager>();
        TestEntity receiver = CreateEntity();

        EntityMessageManager.SendMsg(0.01f, 0, receiver.GetId(), 6, null);
        // The receiver is removed before the message falls due. The due Update neither delivers it
        // nor discards it. Once the entity is registered again, the next Update delivers it.
        EntityManager.Instance().RemoveEntity(receiver);
        Thread.Sleep(20);
        game.SendMessage("Update");
        Assert.Empty(receiver.m_received);

        EntityManager.Instance().RegisterEntity(receiver);
        game.SendMessage("Update");
        Assert.Equal(6, Assert.Single(receiver.m_received).mMsgId);
    }
    #endregion
}
