/*
 * Declares one static quest loader whose empty body returns without touching its list or reading
 * its data.
 */
using System.Collections.Generic;
using LocalDataProto;
using UnityEngine;

namespace KKLocalXmlParser
{
    public class QuestParser
    {
        public QuestParser()
        {
        }

        public static void LoadQusetData(List<KKLocalQusetInfo> QuestInfoList, string data)
        {

        }
    }
};
