/*
 * Declares static loaders for world, area, unlock condition, portal, appearing pet, NPC, NPC pet,
 * barrier, pickup, area reward, building and hunter lists, each taking a target list and a data
 * string. Every body is empty, so each call returns immediately and leaves its list as given. The
 * constructor also does nothing, and the class holds no state.
 */
using System.Collections.Generic;
using LocalDataProto;
using UnityEngine;

namespace KKLocalXmlParser
{
    public class SceneParser
    {
        public SceneParser()
        {
        }

        public static void LoadPMWorldData(List<KKLocalPMWorldInfo> worldInfoList, string data)
        {

        }

        public static void LoadPMAreaData(List<KKLocalPMAreaInfo> areaInfoList, string data)
        {

        }

        public static void LoadUnLockConditionData(List<KKLocalUnLockCondition> unLockInfoList, string data)
        {

        }

        public static void LoadAreaPortalData(List<KKLocalAreaPortal> areaPortalInfoList, string data)
        {

        }

        public static void LoadAppearPetData(List<KKLocalAppearPet> appearPetInfoList, string data)
        {

        }

        public static void LoadNpcData(List<KKLocalNpc> npcInfoList, string data)
        {

        }

        public static void LoadNpcPetData(List<KKLocalNpcPet> npcPetInfoList, string data)
        {

        }

        public static void LoadBarrierData(List<KKLocalBarrier> barrierInfoList, string data)
        {

        }

        public static void LoadPickUpItemData(List<KKLocalPickUpItem> pickUpInfoList, string data)
        {

        }

        public static void LoadAreaRewardData(List<KKLocalPMAreaRewardInfo> areaRewardList, string data)
        {

        }

        public static void LoadBuildingsData(List<KKLocalSceneBuildings> buildingsList, string data)
        {

        }

        public static void LoadPokeHunterData(List<KKLocalPokeHunterInfo> pokeHunterList, string data)
        {

        }

    }
};
