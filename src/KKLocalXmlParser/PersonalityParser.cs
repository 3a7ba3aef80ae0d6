/*
 * Declares static loaders for title, mount, mount condition, badge, badge condition and champion
 * chest lists, each with a target list and a data string. The bodies are empty, so each call
 * returns at once and leaves its list unchanged.
 */
using System.Collections.Generic;
using LocalDataProto;
using UnityEngine;

namespace KKLocalXmlParser
{
    public class PersonalityParser
    {
        public PersonalityParser()
        {
        }
        public static void LoadPokeTitleData(List<KKTitleInfo> TitleList, string data)
        {

        }
        public static void LoadPokeMountData(List<KKMountInfo> MountList, string data)
        {

        }
        public static void LoadPokeMountConditionData(List<KKMountConditionInfo> MountConditionList, string data)
        {

        }
        public static void LoadBadgeData(List<KKBadgeInfo> badgeConditionList, string data)
        {

        }
        public static void LoadBadgeConditionData(List<KKBadgeConditionInfo> badgeConditionList, string data)
        {

        }
        public static void LoadChampionInfoData(List<KKChampionChestInfo> championChestInfo, string data)
        {

        }
    }
};
