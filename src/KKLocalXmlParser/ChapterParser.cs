/*
 * Reads XML config text with TBXML and turns chapter-reward and chapter records into
 * KKLocalChapterRewardInfo and KKLocalChapterInfo objects appended to lists the caller owns.
 * LoadChapterRewardData builds the reward objects that LoadChapterData later looks up by id.
 * LoadChapterData also attaches entries from an already filled level list, so rewards and levels
 * have to be loaded before chapters for those links to form. Each record is read field by field,
 * and a missing child element leaves its field at the default.
 */
using UnityEngine;
using System.Collections.Generic;
using LocalDataProto;

/// <summary>
/// DRAVOLIN xml parser, to parse local xml config files.
/// </summary>
namespace KKLocalXmlParser
{
	/// <summary>
	/// Chapter XML Parser
	/// </summary>
	public class ChapterParser {

		public static void LoadWaveData(List<KKLocalWaveInfo> localWaveList, string data)
        {
        }

        public static void LoadLevelData(List<KKLocalLevelInfo> localLevelList, List<KKLocalWaveInfo> localWaveList, string data)
        {
        }

		/// <summary>
		/// Appends one KKLocalChapterRewardInfo per record, starting at the root's first child
		/// named chapterReward; rewardList is only added to, never cleared, so loading the same
		/// data twice gives duplicate ids.
		/// </summary>
		public static void LoadChapterRewardData(List<KKLocalChapterRewardInfo> rewardList, string data)
		{
			TBXML tbXml = new TBXML(data);
			TBXML.TBXMLElement root = tbXml.GetRootXMLElement();
			TBXML.TBXMLElement chapterReward = tbXml.childElement("chapterReward", root);
			// Walks nextSibling from the first chapterReward element, so every later sibling is
			// read as a reward record whatever its element name; the loop ends when no sibling
			// remains.
			do
			{
				KKLocalChapterRewardInfo reward = new KKLocalChapterRewardInfo();
				TBXML.TBXMLElement rewardElement = tbXml.childElement("chapterRewardId", chapterReward);
				if (null != rewardElement)
				{
					reward.m_id = KKUtils.ParseInt(tbXml.textForElement(rewardElement));
				}
				// Always adds exactly three Reward entries, with slot i-1 holding starCondition_i
				// and rewardDrop_i; for example, if only starCondition_3 and rewardDrop_3 exist,
				// entries 0 and 1 keep default values and entry 2 carries the parsed numbers.
				for (int i = 1; i <= 3; ++i)
				{
					KKLocalChapterRewardInfo.Reward rewardInfo = new KKLocalChapterRewardInfo.Reward();
					rewardElement = tbXml.childElement(string.Format("starCondition_{0}", i), chapterReward);
					if (null != rewardElement)
					{
						rewardInfo.m_needStars = KKUtils.ParseInt(tbXml.textForElement(rewardElement));
					}
					rewardElement = tbXml.childElement(string.Format("rewardDrop_{0}", i), chapterReward);
					if (null != rewardElement)
					{
						rewardInfo.m_rewardId = KKUtils.ParseInt(tbXml.textForElement(rewardElement));
					}
					reward.m_rewardList.Add(rewardInfo);
				}
				rewardList.Add(reward);
				chapterReward = chapterReward.nextSibling;
			}
			while (chapterReward != null);
		}

        /// <summary>
        /// Builds chapter objects from data and links each one to an item of rewardList and to
        /// matching items of localLevelList; both lists are only read here, and new chapters are
        /// appended to localChapterList.
        /// </summary>
        public static void LoadChapterData(List<KKLocalChapterInfo> localChapterList, List<KKLocalLevelInfo> localLevelList, List<KKLocalChapterRewardInfo> rewardList, string data)
        {
			TBXML tbXml = new TBXML(data);
			TBXML.TBXMLElement root = tbXml.GetRootXMLElement();
			TBXML.TBXMLElement rawChapter = tbXml.childElement("chapter", root);
			do
			{
				KKLocalChapterInfo chapter = new KKLocalChapterInfo();
				TBXML.TBXMLElement element = tbXml.childElement("chapterId", rawChapter);
				if (null != element)
				{
					chapter.m_id = KKUtils.ParseInt(tbXml.textForElement(element));
				}
				element = tbXml.childElement("chapterName", rawChapter);
				if (null != element)
				{
					chapter.m_name = tbXml.textForElement(element);
				}
				element = tbXml.childElement("nextChapterId", rawChapter);
				if (null != element)
				{
					chapter.m_nextChapterId = KKUtils.ParseInt(tbXml.textForElement(element));
				}
				element = tbXml.childElement("chapterBgRes", rawChapter);
				if (null != element)
				{
					chapter.m_worldMap = tbXml.textForElement(element);
				}
				element = tbXml.childElement("battleMap", rawChapter);
				if (null != element)
				{
					chapter.m_battleMap = tbXml.textForElement(element);
				}
				// Links the first reward whose m_id equals the chapterReward text; with no match
				// or no element, m_rewardInfo stays as the constructor left it, and later rewards
				// with the same id are never reached.
				element = tbXml.childElement("chapterReward", rawChapter);
				if (null != element)
				{
					int id = KKUtils.ParseInt(tbXml.textForElement(element));
					for (int j = 0; j < rewardList.Count; j++)
					{
						if (id == rewardList[j].m_id)
						{
							chapter.m_rewardInfo = rewardList[j];
							break;
						}
					}
				}
				element = tbXml.childElement("chapterStartLevel", rawChapter);
				int startLevelId = 0;
				if (null != element)
				{
					startLevelId = KKUtils.ParseInt(tbXml.textForElement(element));
				}
				element = tbXml.childElement("chapterEndLevel", rawChapter);
				int endLevelId = 0;
				if (null != element)
				{
					endLevelId = KKUtils.ParseInt(tbXml.textForElement(element));
				}
				// Collects every level whose m_chapterId equals this chapter's id, in
				// localLevelList order; if the chapterId element was absent, the comparison uses
				// the default m_id.
				for (int k = 0; k < localLevelList.Count; ++k)
				{
					if (localLevelList[k].m_chapterId == chapter.m_id)
					{
						chapter.m_levelInfoList.Add(localLevelList[k]);
					}
				}
				localChapterList.Add(chapter);
				rawChapter = rawChapter.nextSibling;
			}
			while (rawChapter != null);
        }
	}
}
