/*
 * Stands in for the engine to run two message-driven entities, then optionally prints data tables.
 * Main links the two shared states into a cycle. It builds a Game object that holds an
 * EntityMessageManager and two child entities, whose Awake runs inside AddComponent. It sends one
 * message to Bob and a delayed one to Alice, then calls Update on every object in the hierarchy
 * until Alice's state machine is in Busy. After that, if a folder is given as the first argument,
 * LoadTables parses each known XML file found there with its parser and prints its records.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using UnityEngine;

using KKLocalXmlParser;
using LocalDataProto;
using MyStateMachine;

/// <summary>
/// 示例程序：代替引擎创建物体、调用Awake和每帧的Update，再载入命令行给出的目录中的表
/// </summary>
/********************************************/
public class Program
{
    /// <summary>
    /// 示例实体：取得id并注册自己，消息交给状态机处理
    /// </summary>
    /********************************************/
    public class ExampleEntity : BaseGameEntity
    {
        /// <summary>
        /// Public so that ExampleState.OnMessage can change this entity's state through it; it is
        /// null until Awake runs.
        /// </summary>
        public StateMachine<ExampleEntity> m_stateMachine;

        /********************************************/
        private void Awake()
        {
            // Runs from AddComponent, so by the time CreateEntity returns the entity has its id,
            // is registered with EntityManager and has Idle set as its current state.
            SetId();
            EntityManager.Instance().RegisterEntity(this);
            m_stateMachine = new StateMachine<ExampleEntity>(this);
            m_stateMachine.SetCurrState(m_idle);
        }

        /********************************************/
        public override void Update()
        {
            m_stateMachine.SMUpdate();
        }

        /********************************************/
        public override bool HandleMessage(Telegram telegram)
        {
            // The current state answers every message routed to this entity, and the state
            // machine's result is returned unchanged.
            return m_stateMachine.HandleMessage(telegram);
        }
    }

    /// <summary>
    /// 收到消息后切换到m_next状态
    /// </summary>
    /********************************************/
    public class ExampleState : State<ExampleEntity>
    {
        /// <summary>
        /// Used only in printed lines. The same two instances are shared by every entity, so a
        /// state keeps no data for any one entity.
        /// </summary>
        private string m_name;
        /// <summary>
        /// Main links Idle and Busy to each other, so each handled message flips the receiver
        /// between the two.
        /// </summary>
        public ExampleState m_next;

        /********************************************/
        public ExampleState(string name)
        {
            m_name = name;
        }

        /********************************************/
        public override void Enter(ExampleEntity entity)
        {
            // entity.name reads the GameObject's name, so this prints Alice or Bob.
            Console.WriteLine("{0} (id {1}) enters {2}", entity.name, entity.GetId(), m_name);
        }

        /********************************************/
        public override bool OnMessage(ExampleEntity entity, Telegram telegram)
        {
            Console.WriteLine("{0} got message {1} from id {2}: {3}", entity.name, telegram.mMsgId, telegram.mSender, telegram.mUserData);
            // Any message switches state, whatever its id, and returning true reports it as
            // handled. Example: Bob, in Idle, gets message 1 and moves to Busy.
            entity.m_stateMachine.ChangeState(m_next);
            return true;
        }
    }

    #region vars
    /// <summary>
    /// These are static and created before Main runs, so Awake can already set m_idle as the start
    /// state.
    /// </summary>
    private static ExampleState m_idle = new ExampleState("Idle");
    private static ExampleState m_busy = new ExampleState("Busy");
    #endregion

    #region functions
    /********************************************/
    public static void Main(string[] args)
    {
        // Both links must be in place before any message is handled, because OnMessage reads
        // m_next.
        m_idle.m_next = m_busy;
        m_busy.m_next = m_idle;

        GameObject game = new GameObject("Game");
        // The root object holds the message manager, and the update loop also covers the root, so
        // each frame's Update message reaches the manager too.
        game.AddComponent<EntityMessageManager>();
        ExampleEntity alice = CreateEntity("Alice", game);
        ExampleEntity bob = CreateEntity("Bob", game);

        EntityMessageManager.SendMsg(alice.GetId(), bob.GetId(), 1, "hello");
        // The leading float is a delay, so Alice leaves Idle only once this telegram is handled.
        EntityMessageManager.SendMsg(0.25f, bob.GetId(), alice.GetId(), 2, "see you later");

        // 每一帧对每个物体调用Update，直到延迟消息到达
        while (!alice.m_stateMachine.CurrStateEquals(m_busy))
        {
            // Real time has to pass for the delay to expire: with 10 ms sleeps, the 0.25 s delay
            // takes about 25 passes at least. The loop has no other exit.
            Thread.Sleep(10);
            foreach (Transform trans in game.GetComponentsInChildren<Transform>())
            {
                // The stub's SendMessage finds a parameterless Update by reflection, public or
                // private, on each component of each object.
                trans.gameObject.SendMessage("Update");
            }
        }

        if (args.Length > 0)
        {
            LoadTables(args[0]);
        }
    }

    /********************************************/
    private static ExampleEntity CreateEntity(string name, GameObject parent)
    {
        GameObject go = new GameObject(name);
        // Setting parent adds the object to Game's child list, which is how the update loop
        // reaches it.
        go.transform.parent = parent.transform;
        return go.AddComponent<ExampleEntity>();
    }

    /// <summary>
    /// 读取目录中的一个表，不存在时为null
    /// </summary>
    /********************************************/
    private static string ReadTable(string folder, string file)
    {
        string path = Path.Combine(folder, file);
        // A missing file gives null so that the caller skips that table; other read errors from
        // File.ReadAllText are not caught.
        return File.Exists(path) ? File.ReadAllText(path) : null;
    }

    /// <summary>
    /// 载入目录中存在的表，每条记录打印一行
    /// </summary>
    /********************************************/
    private static void LoadTables(string folder)
    {
        // Declared outside the if, so the chapter loader below gets these rewards, or an empty
        // list when chapterReward.xml is absent.
        List<KKLocalChapterRewardInfo> rewardList = new List<KKLocalChapterRewardInfo>();
        string data = ReadTable(folder, "chapterReward.xml");
        if (data != null)
        {
            ChapterParser.LoadChapterRewardData(rewardList, data);
            foreach (KKLocalChapterRewardInfo reward in rewardList)
            {
                Console.Write("chapter reward {0}:", reward.m_id);
                foreach (KKLocalChapterRewardInfo.Reward tier in reward.m_rewardList)
                {
                    Console.Write(" {0} stars -> drop {1};", tier.m_needStars, tier.m_rewardId);
                }
                Console.WriteLine();
            }
        }

        data = ReadTable(folder, "chapter.xml");
        if (data != null)
        {
            List<KKLocalChapterInfo> chapterList = new List<KKLocalChapterInfo>();
            // rewardList is passed to the parser together with a level list that is discarded
            // afterwards. A chapter whose m_rewardInfo stays null prints "none".
            ChapterParser.LoadChapterData(chapterList, new List<KKLocalLevelInfo>(), rewardList, data);
            foreach (KKLocalChapterInfo chapter in chapterList)
            {
                Console.WriteLine("chapter {0} {1}: next {2}, map {3}, reward {4}, {5} levels", chapter.m_id, chapter.m_name, chapter.m_nextChapterId,
                    chapter.m_worldMap, chapter.m_rewardInfo == null ? "none" : chapter.m_rewardInfo.m_id.ToString(), chapter.m_levelInfoList.Count);
            }
        }

        KKLocalCharacterList characterList = new KKLocalCharacterList();
        data = ReadTable(folder, "expCondition.xml");
        if (data != null)
        {
            CharacterParser.LoadExpLvData(characterList, data);
            foreach (KKLocalCharacterLvExp lvExp in characterList.m_lvExpList)
            {
                Console.WriteLine("level {0}: needs {1} exp", lvExp.m_lv, lvExp.m_needExp);
            }
        }

        data = ReadTable(folder, "strengthenCondition.xml");
        if (data != null)
        {
            CharacterParser.LoadImproveCondData(characterList, data);
            foreach (KKLocalCharacterImproveCond cond in characterList.m_improveCondList)
            {
                Console.WriteLine("strengthen condition {0}: exp [{1}], hp +{2}, speed +{3}", cond.m_conditionId, string.Join(", ", cond.m_needExpList),
                    cond.m_hpIncRate, cond.m_speedIncRate);
            }
        }

        data = ReadTable(folder, "pmBuffList.xml");
        if (data != null)
        {
            List<KKLocalBuffContext> contextList = new List<KKLocalBuffContext>();
            // The buff info list passed in is new and empty, and it is dropped after the call.
            SkillParser.LoadBuffContextData(contextList, new List<KKLocalBuffInfo>(), data);
            foreach (KKLocalBuffContext context in contextList)
            {
                Console.WriteLine("buff list {0}: rates [{1}]", context.m_contextId, string.Join(", ", context.m_buffList.ConvertAll(buff => buff.m_trigRate)));
            }
        }

        data = ReadTable(folder, "combineSkillInfo.xml");
        if (data != null)
        {
            List<KKLocalCombineSkillInfo> combineList = new List<KKLocalCombineSkillInfo>();
            SkillParser.LoadCombinationSkillData(combineList, data);
            foreach (KKLocalCombineSkillInfo skill in combineList)
            {
                Console.WriteLine("combine skill {0} {1}: {2} + {3} characters, trigger rate {4}", skill.m_id, skill.m_name,
                    skill.m_firstCharacterInfoList.Count, skill.m_secondCharacterInfoList.Count, skill.m_trigRate);
            }
        }

        data = ReadTable(folder, "profile.xml");
        if (data != null)
        {
            KKCharacterProfile profile = new KKCharacterProfile();
            CharacterProfileParser.LoadProfileData(profile, data);
            Console.WriteLine("profile {0} {1}: elements {2}/{3}, hit rate {4}, height {5}, {6} emojis", profile.m_id, profile.m_name, profile.m_element1,
                profile.m_element2, profile.m_hitRate, profile.m_height, profile.emojiList.Count);
            foreach (KKCharacterProfSkillInfo skill in profile.m_skillInfoList)
            {
                // Either sound slot may be null, so the count is 0, 1 or 2.
                int sounds = (skill.m_preActionSoundInfo == null ? 0 : 1) + (skill.m_inActionSoundInfo == null ? 0 : 1);
                Console.WriteLine("  skill {0} {1}: {2} effects, {3} bullets, {4} buffs, {5} sounds", skill.m_id, skill.m_name,
                    skill.m_effectInfoList.Count, skill.m_bulletList.Count, skill.m_buffInfoList.Count, sounds);
            }
        }
    }
    #endregion
}
