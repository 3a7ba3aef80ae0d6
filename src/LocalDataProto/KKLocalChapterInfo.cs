/*
 * Data types for chapters and their star rewards, filled by ChapterParser. A chapter can point to
 * one reward record and owns a list of levels.
 */
using System.Collections.Generic;

namespace LocalDataProto
{
    /// <summary>
    /// 章节奖励，由ChapterParser.LoadChapterRewardData填充
    /// </summary>
    /********************************************/
    public class KKLocalChapterRewardInfo
    {
        /// <summary>
        /// 一档奖励
        /// </summary>
        /********************************************/
        public class Reward
        {
            public int m_needStars;
            public int m_rewardId;
        }

        public int m_id;
        /// <summary>
        /// One entry per tier; the list starts empty.
        /// </summary>
        public List<Reward> m_rewardList = new List<Reward>();
    }

    /// <summary>
    /// 章节，由ChapterParser.LoadChapterData填充
    /// </summary>
    /********************************************/
    public class KKLocalChapterInfo
    {
        public int m_id;
        public string m_name;
        public int m_nextChapterId;
        public string m_worldMap;
        public string m_battleMap;
        /// <summary>
        /// A shared reference to a reward record, null when the chapter has none, in which case
        /// Program prints "none".
        /// </summary>
        public KKLocalChapterRewardInfo m_rewardInfo;
        public List<KKLocalLevelInfo> m_levelInfoList = new List<KKLocalLevelInfo>();
    }

    /// <summary>
    /// 关卡
    /// </summary>
    /********************************************/
    public class KKLocalLevelInfo
    {
        /// <summary>
        /// The level's only field, naming the chapter it belongs to.
        /// </summary>
        public int m_chapterId;
    }
}
