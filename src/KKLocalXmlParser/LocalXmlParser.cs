/*
 * Turns XML table text into local-data records and appends them to lists the caller passes in.
 * TBXML does the parsing, and KKUtils.ParseInt/ParseFloat convert numbers, so a missing or
 * malformed number becomes 0. Each record loader finds the root's first child with the record tag,
 * builds one object from its sub-elements, then follows nextSibling until none is left. Buff
 * contexts look up buff ids in a KKLocalBuffInfo list that must already be filled, so that list
 * has to be loaded first. The lists are only appended to and never cleared, so loading the same
 * data twice duplicates entries.
 */
using System;
using System.Collections.Generic;

using LocalDataProto;

namespace KKLocalXmlParser
{
    /// <summary>
    /// Static loaders for skill tables; they take the raw XML string and write into the objects
    /// passed in rather than returning new ones.
    /// </summary>
    public class SkillParser
    {
        public static void LoadBuffInfoData(List<KKLocalBuffInfo> localbuffInfoList, string data)
        {
        }

        /// <summary>
        /// Builds one KKLocalBuffContext per record element. Each context holds exactly six Buff
        /// entries, and each entry pairs a buff id looked up in localbuffInfoList with its trigger
        /// rate.
        /// </summary>
        public static void LoadBuffContextData(List<KKLocalBuffContext> localbuffContextList, List<KKLocalBuffInfo> localbuffInfoList, string data)
        {
            TBXML xmlDoc = new TBXML(data);
            TBXML.TBXMLElement root = xmlDoc.GetRootXMLElement();

            // Only this first pmBuffList child is found by name; after it, the loop reads every
            // following sibling as a record without checking its tag.
            TBXML.TBXMLElement element = xmlDoc.childElement("pmBuffList", root);
            // Handles the current element first, then advances; the loop ends after the last
            // sibling has been handled.
            while (true)
            {
                KKLocalBuffContext localbuffContext = new KKLocalBuffContext();

                TBXML.TBXMLElement subElement = xmlDoc.childElement("buffListId", element);
                // buffListId is optional; when it is absent, m_contextId keeps its default value.
                if (subElement != null)
                {
                    localbuffContext.m_contextId = KKUtils.ParseInt(xmlDoc.textForElement(subElement));
                }

                List<float> buffRate = new List<float>();
                List<int> buffId = new List<int>();

                // XML slots are numbered 1 to 6 while the lists are zero-based, and each pass adds
                // one entry to both lists, so index i in buffId and buffRate always belongs to the
                // same slot. For example, buffId_3 = 1205 and buffRate_3 = 0.25 both land at index
                // 2. Text that does not parse gives id 0 and rate 0.
                for (int i = 1; i <= 6; i++)
                {
                    subElement = xmlDoc.childElement(string.Format("buffId_{0}", i), element);
                    buffId.Add(KKUtils.ParseInt(xmlDoc.textForElement(subElement)));

                    subElement = xmlDoc.childElement(string.Format("buffRate_{0}", i), element);
                    buffRate.Add(KKUtils.ParseFloat(xmlDoc.textForElement(subElement)));
                }

                // All six slots become Buff entries, including those whose id is 0 or matches no
                // buff info, so m_buffList grows by exactly six per record.
                for (int i = 0; i < 6; i++)
                {
                    KKLocalBuffContext.Buff buff = new KKLocalBuffContext.Buff();
                    // Linear search for the first info whose m_id matches; when nothing matches,
                    // this loop leaves m_info unassigned. Each record costs six full scans of the
                    // info list.
                    for (int j = 0; j < localbuffInfoList.Count; j++)
                    {
                        if (buffId[i] == localbuffInfoList[j].m_id)
                        {
                            buff.m_info = localbuffInfoList[j];
                            break;
                        }
                    }

                    // The rate is stored even when no info was found for the slot.
                    buff.m_trigRate = buffRate[i];
                    localbuffContext.m_buffList.Add(buff);
                }

                localbuffContextList.Add(localbuffContext);

                // Any following sibling, whatever its tag name, is read as the next record.
                element = element.nextSibling;

                if (element == null)
                {
                    break;
                }
            }
        }

        public static void LoadActiveSkillData(List<KKLocalActiveSkillInfo> localActiveSkillList, List<KKLocalBuffContext> localbuffContextList, string data)
        {
        }

        public static void LoadPassiveSkillData(List<KKLocalPassiveSkillInfo> localPassiveSkillList, string data)
        {
        }

        /// <summary>
        /// Builds one KKLocalCombineSkillInfo per combineSkillInfo element and per each of its
        /// following siblings. Each record gets scalar fields, two character groups and three QTE
        /// damage values.
        /// </summary>
        public static void LoadCombinationSkillData(List<KKLocalCombineSkillInfo> localcombineSkillList, string data)
        {
            TBXML xmlDoc = new TBXML(data);
            TBXML.TBXMLElement root = xmlDoc.GetRootXMLElement();

            TBXML.TBXMLElement element = xmlDoc.childElement("combineSkillInfo", root);
            while (true)
            {
                KKLocalCombineSkillInfo localcombineSkill = new KKLocalCombineSkillInfo();

                // oppositeSkill is read here into m_id and again further down into m_skillId, so
                // both fields carry the same number.
                TBXML.TBXMLElement subElement = xmlDoc.childElement("oppositeSkill", element);
                if (subElement != null)
                {
                    localcombineSkill.m_id = KKUtils.ParseInt(xmlDoc.textForElement(subElement));
                }

                // combineSkillOrder is stored as the group id; when it is absent, m_groupId keeps
                // its default.
                subElement = xmlDoc.childElement("combineSkillOrder", element);
                if (subElement != null)
                {
                    localcombineSkill.m_groupId = KKUtils.ParseInt(xmlDoc.textForElement(subElement));
                }

                subElement = xmlDoc.childElement("combineSkillName", element);
                if (subElement != null)
                {
                    localcombineSkill.m_name = xmlDoc.textForElement(subElement);
                }

                subElement = xmlDoc.childElement("combineSkillDescription", element);
                if (subElement != null)
                {
                    localcombineSkill.m_desc = xmlDoc.textForElement(subElement);
                }

                // Both attribute types default to 0 when absent; each one is applied to every
                // character in its own group further down.
                int attrAddType1 = 0;
                subElement = xmlDoc.childElement("attributeType_1", element);
                if (subElement != null)
                {
                    attrAddType1 = KKUtils.ParseInt(xmlDoc.textForElement(subElement));//属性加成类型1
                }

                int attrAddType2 = 0;
                subElement = xmlDoc.childElement("attributeType_2", element);
                if (subElement != null)
                {
                    attrAddType2 = KKUtils.ParseInt(xmlDoc.textForElement(subElement));//属性加成类型2
                }

                //----IDs 1
                List<int> IDs1 = new List<int>();
                //----IDs 2
                List<int> IDs2 = new List<int>();
                // characterId_1 and characterId_2 each hold a comma-separated list of ids. Empty
                // pieces are dropped and int parsing accepts surrounding spaces, so "101,
                // 102,,103" gives 101, 102 and 103. A non-numeric piece is not dropped; it becomes
                // 0.
                for (int i = 1; i <= 2; ++i)
                {
                    string characterIds = string.Empty;
                    subElement = xmlDoc.childElement(string.Format("characterId_{0}", i), element);
                    if (subElement != null)
                    {
                        characterIds = xmlDoc.textForElement(subElement);//人物ID
                        string[] array = characterIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                        // ids refers to the list for group i, so one inner loop fills either
                        // group.
                        List<int> ids = IDs1;
                        if (i == 2)
                            ids = IDs2;
                        for (int j = 0; j < array.Length; ++j)
                        {
                            ids.Add(KKUtils.ParseInt(array[j]));
                        }
                    }
                }

                // Each id becomes a CharacterInfo tagged with its group's attribute type. For
                // example, characterId_1 = "101,102" with attributeType_1 = 3 adds (101, 3) and
                // (102, 3) to m_firstCharacterInfoList.
                for (int i = 0; i < IDs1.Count; ++i)
                {
                    KKLocalCombineSkillInfo.CharacterInfo c_info = new KKLocalCombineSkillInfo.CharacterInfo();
                    c_info.m_id = IDs1[i];
                    c_info.m_attrId = attrAddType1;
                    localcombineSkill.m_firstCharacterInfoList.Add(c_info);
                }

                for (int i = 0; i < IDs2.Count; ++i)
                {
                    KKLocalCombineSkillInfo.CharacterInfo c_info = new KKLocalCombineSkillInfo.CharacterInfo();
                    c_info.m_id = IDs2[i];
                    c_info.m_attrId = attrAddType2;
                    localcombineSkill.m_secondCharacterInfoList.Add(c_info);
                }

                // Each field from here on is optional: a missing element leaves the class default,
                // while text that is present but unparsable sets 0.
                subElement = xmlDoc.childElement("characterSyncIncrease", element);
                if (null != subElement)
                {
                    localcombineSkill.m_sameQualityDmgBonus = KKUtils.ParseFloat(xmlDoc.textForElement(subElement));//相同品质对主动技能的伤害加成
                }

                subElement = xmlDoc.childElement("friendshipValueNeed", element);
                if (null != subElement)
                {
                    localcombineSkill.m_intimacyNeed = KKUtils.ParseInt(xmlDoc.textForElement(subElement));//需要的亲密度
                }

                subElement = xmlDoc.childElement("basicTriggerRate", element);
                if (null != subElement)
                {
                    localcombineSkill.m_trigRate = KKUtils.ParseFloat(xmlDoc.textForElement(subElement));//羁绊技能基础触发概率
                }

                subElement = xmlDoc.childElement("triggerRatePerValue", element);
                if (null != subElement)
                {
                    localcombineSkill.m_trigRateInc = KKUtils.ParseFloat(xmlDoc.textForElement(subElement));//羁绊技能增加概率
                }

                subElement = xmlDoc.childElement("strengthenLvNeed", element);
                if (null != subElement)
                {
                    localcombineSkill.m_improveLvNeed = KKUtils.ParseInt(xmlDoc.textForElement(subElement));//需要的强化等级
                }

                subElement = xmlDoc.childElement("starNumNeed", element);
                if (null != subElement)
                {
                    localcombineSkill.m_starLvNeed = KKUtils.ParseInt(xmlDoc.textForElement(subElement));//需要的星级
                }

                // This is the same element already read into m_id above.
                subElement = xmlDoc.childElement("oppositeSkill", element);
                if (null != subElement)
                {
                    localcombineSkill.m_skillId = KKUtils.ParseInt(xmlDoc.textForElement(subElement));

                }

                subElement = xmlDoc.childElement("combineValueNeed", element);
                if (null != subElement)
                {
                    localcombineSkill.m_combineValueNeed = KKUtils.ParseFloat(xmlDoc.textForElement(subElement));//单回合默契值需求
                }

                //ATK
                subElement = xmlDoc.childElement("normalAtkAdd", element);
                if (null != subElement)
                {
                    localcombineSkill.m_normalAtkAddFury = KKUtils.ParseFloat(xmlDoc.textForElement(subElement));//普攻增加怒气
                }
                //Special
                subElement = xmlDoc.childElement("specialSkillAdd", element);
                if (null != subElement)
                {
                    localcombineSkill.m_superSkillAddFury = KKUtils.ParseFloat(xmlDoc.textForElement(subElement));//技能增加怒气


                }
                //Kill
                subElement = xmlDoc.childElement("killAdd", element);
                if (null != subElement)
                {
                    localcombineSkill.m_killAddFury = KKUtils.ParseFloat(xmlDoc.textForElement(subElement));//击杀增加怒气
                }

                //Combine
                subElement = xmlDoc.childElement("perfriendshipAdd", element);
                if (null != subElement)
                {
                    localcombineSkill.m_intimacyAddFury = KKUtils.ParseFloat(xmlDoc.textForElement(subElement));//每点亲密增加怒气
                }
                // Exactly three values are appended, in suffix order 1 to 3, with 0 for any
                // missing element. If only qteDamageIncrease_1 = 0.1 and qteDamageIncrease_3 = 0.3
                // exist, the list is 0.1, 0, 0.3.
                for (int i = 1; i <= 3; i++)
                {
                    subElement = xmlDoc.childElement(string.Format("qteDamageIncrease_{0}", i), element);
                    float value = 0;
                    if (subElement != null)
                    {
                        value = KKUtils.ParseFloat(xmlDoc.textForElement(subElement));
                    }
                    localcombineSkill.m_qteDamageList.Add(value);
                }

                localcombineSkillList.Add(localcombineSkill);

                // As in LoadBuffContextData, every following sibling is treated as another record.
                element = element.nextSibling;

                if (element == null)
                {
                    break;
                }
            }
        }

        public static void LoadCombineSkillUpgradeData(List<KKLocalCombineSkillUpgradeInfo> combineSkillUpdateList, string data)
        {
        }

        public static void LoadFuryGenInfoData(KKLocalSkillList skillList, string data)
        {
        }

        public static void LoadSkillUpgradeValueData(KKLocalSkillList skillList, string data)
        {
        }

        public static void LoadSkillUpgradeCondData(KKLocalSkillList skillList, string data)
        {
        }
    }

    public class StoryChatParser
    {
        public static void LoadStoryChatData(List<KKLocalStoryChatInfo> storyChatInfoList, string data)
        {
        }
    }

    public class TaskParser
    {
        public static void LoadTaskInfoList(List<KKLocalTaskInfo> taskList, string data)
        {
        }

        public static void LoadAchievementInfoList(List<KKLocalAchievementInfo> list, string data)
        {
        }

        public static void LoadDailyInfoList(List<KKLocalDailyQuestInfo> list, string data)
        {
        }

        public static void LoadRewardConfig(string data, KKLocalRewardConfig tempConfig)
        {
        }
    }

    public class TutorialParser
    {
        public static void LoadStepData(List<KKTutorialStep> stepList, string data)
        {
        }

        public static void LoadInfoData(List<KKTutorialInfo> infoList, string data)
        {
        }
    }

    public  class UserDataParser
    {
        public static void LoadUserLvExpData(List<KKLocalUserLvExpInfo> expList, string data)
        {
        }

        public static void LoadApInfoData(List<KKLocalApInfo> infoList, string data)
        {
        }

        public static KKLocalSpInfo LoadSpInfoData(string data)
        {
            return null;
        }

        public static void LoadTiredInfoData(List<KKLocalTiredInfo> infoList, string data)
        {
        }

        public static void LoadRealPvpInfoData(List<KKLocalRealPvpDataInfo> infoList, string data)
        {
        }

        public static void LoadRealPvpConfigData(List<KKLocalRealPvpConfigInfo> infoList, string data)
        {
        }

        public static void LoadFriendInfoEx(KKFriendInfo info, string data)
        {
        }
    }
}
