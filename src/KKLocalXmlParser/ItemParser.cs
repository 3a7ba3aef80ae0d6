/*
 * Declares static loaders for item, equipment, forging, improvement, lottery and item-effect
 * lists, each taking a target list and a data string. Every method body here is empty, so a call
 * returns at once, does not read the data string, and leaves the list it receives exactly as
 * passed.
 */
using System.Collections.Generic;
using LocalDataProto;
using UnityEngine;

namespace KKLocalXmlParser
{
    public class ItemParser
    {
        public ItemParser()
        {
        }

        public static void LoadDroppingList(List<KKLocalItemDrop> droppingList, string data)
        {
        }

        public static void LoadEquipmentList(List<KKLocalEquipmentInfo> localEquipmentList, string data)
        {
        }

        public static void LoadForgingData(List<KKLocalEquipmentForging> localEquipmentForgingList, string data)
        {
        }

        public static void LoadEquipmentImproveCondList(List<KKEquipmentImproveCond> equipmentImproveCondList, string data)
        {
        }

        public static void LoadBlackSmithImproveInfoList(List<KKBlackSmithImproveInfo> improveInfoList, string data)
        {
        }

        public static void LoadItemLotteryInfoList(List<KKItemLotteryInfo> itemLotteryInfoList, string data)
        {
        }

        public static void LoadItemPokeballEffList(List<KKLocalItemPockballEffect> list, string data)
        {

        }

        public static void LoadItemMedicineEffList(List<KKLocalItemMedicineEffect> list, string data)
        {

        }

        public static void LoadItemEquipEffList(List<KKLocalItemEquipEffect> list, string data)
        {

        }

        /// <summary>
        /// LoadItemData takes five target lists and one data string. Like the other methods here,
        /// it returns without changing any of them.
        /// </summary>
        public static void LoadItemData(List<KKLocalItemInfo> localItemInfoList, List<KKLocalEquipmentInfo> localEquipmentList, List<KKLocalItemPockballEffect> pokeballEffList, List<KKLocalItemMedicineEffect> medicineEffList, List<KKLocalItemEquipEffect> equipEffList, string data)
        {

        }

        public static void LoadEquipmentImproveLimitedList(List<KKEquipmentImproveLimit> limitList, string data)
        {

        }
    }
};
