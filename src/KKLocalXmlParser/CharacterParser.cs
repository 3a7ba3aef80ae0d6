/*
 * Parses XML config text with TBXML into character progression data stored on a
 * KKLocalCharacterList. Level-experience thresholds go to m_lvExpList and strengthen conditions go
 * to m_improveCondList. Each set is read record by record from the first matching child of the
 * root and then along its following siblings. Integer fields go through KKUtils.ParseInt and
 * percentage fields through KKUtils.ParseFloat, and an absent child element leaves its field at
 * the default. The methods only append, so clearing and load order are up to the caller.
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
	/// 角色相关的XML解析
	/// </summary>
	public class CharacterParser {

		/// <summary>
		/// Reads expCondition records into KKLocalCharacterLvExp objects pairing a level with the
		/// experience it needs; entries keep document order, so m_lvExpList follows the XML order
		/// rather than being sorted by level.
		/// </summary>
		public static void LoadExpLvData(KKLocalCharacterList localCharacterList, string data)
		{
			TBXML tbXml = new TBXML(data);
			TBXML.TBXMLElement root = tbXml.GetRootXMLElement();
			TBXML.TBXMLElement rawExpCon = tbXml.childElement("expCondition", root);
			// Each pass handles one record and then moves to nextSibling, so any sibling element
			// after the first expCondition is also read as a record.
			do
			{
				KKLocalCharacterLvExp expC = new KKLocalCharacterLvExp();
				TBXML.TBXMLElement element = tbXml.childElement("level", rawExpCon);
				if (null != element)
				{
					expC.m_lv = KKUtils.ParseInt(tbXml.textForElement(element));
				}
				element = tbXml.childElement("needExp", rawExpCon);
				if (null != element)
				{
					expC.m_needExp = KKUtils.ParseInt(tbXml.textForElement(element));
				}
				localCharacterList.m_lvExpList.Add(expC);
				rawExpCon = rawExpCon.nextSibling;
			}
			while (rawExpCon != null);
		}

        public static void LoadEnemyData(KKLocalCharacterList localCharacterList, List<KKLocalAbilityInfo> abilityList, string data)
        {
        }

        public static void LoadUpgradeCondData(KKLocalCharacterList localCharacterList, string data)
        {
        }

		/// <summary>
		/// Reads strengthenCondition records into KKLocalCharacterImproveCond objects, each holding
		/// an id, a list of experience needs and a set of stat increase rates.
		/// </summary>
		public static void LoadImproveCondData(KKLocalCharacterList localCharacterList, string data)
		{
			TBXML tbXml = new TBXML(data);
			TBXML.TBXMLElement root = tbXml.GetRootXMLElement();
			TBXML.TBXMLElement rawImproveCond = tbXml.childElement("strengthenCondition", root);
			do
			{
				KKLocalCharacterImproveCond improveCond = new KKLocalCharacterImproveCond();
				TBXML.TBXMLElement element = tbXml.childElement("strengthenConditionId", rawImproveCond);
				if (null != element)
				{
					improveCond.m_conditionId = KKUtils.ParseInt(tbXml.textForElement(element));
				}
				// Only the levelNeedExp1 to levelNeedExp5 elements that are present get added, so
				// the list holds zero to five values and gaps close up: with levelNeedExp1,
				// levelNeedExp3 and levelNeedExp4 present, the list is three long and index 1
				// holds the levelNeedExp3 value.
				for (int i = 1; i <= 5; ++i)
				{
					element = tbXml.childElement(string.Format("levelNeedExp{0}", i), rawImproveCond);
					if (null != element)
					{
						improveCond.m_needExpList.Add(KKUtils.ParseInt(tbXml.textForElement(element)));
					}
				}
				// Each IncreasePercent element feeds one rate field, for example
				// psyDamageIncreasePercent into m_physicalDmgIncRate; the text goes through
				// ParseFloat with no scaling in this method, so the value keeps whatever unit the
				// XML uses.
				element = tbXml.childElement("hpIncreasePercent", rawImproveCond);
				if (null != element)
				{
					improveCond.m_hpIncRate = KKUtils.ParseFloat(tbXml.textForElement(element));
				}
				element = tbXml.childElement("psyDamageIncreasePercent", rawImproveCond);
				if (null != element)
				{
					improveCond.m_physicalDmgIncRate = KKUtils.ParseFloat(tbXml.textForElement(element));
				}
				element = tbXml.childElement("magDamageIncreasePercent", rawImproveCond);
				if (null != element)
				{
					improveCond.m_magicalDmgIncRate = KKUtils.ParseFloat(tbXml.textForElement(element));
				}
				element = tbXml.childElement("psyDefIncreasePercent", rawImproveCond);
				if (null != element)
				{
					improveCond.m_physicalDefIncRate = KKUtils.ParseFloat(tbXml.textForElement(element));
				}
				element = tbXml.childElement("magDefIncreasePercent", rawImproveCond);
				if (null != element)
				{
					improveCond.m_magicalDefIncRate = KKUtils.ParseFloat(tbXml.textForElement(element));
				}
				element = tbXml.childElement("speedIncreasePercent", rawImproveCond);
				if (null != element)
				{
					improveCond.m_speedIncRate = KKUtils.ParseFloat(tbXml.textForElement(element));
				}
				element = tbXml.childElement("criticalIncreasePercent", rawImproveCond);
				if (null != element)
				{
					improveCond.m_criticalIncRate = KKUtils.ParseFloat(tbXml.textForElement(element));
				}
				element = tbXml.childElement("criticalDamageIncreasePercent", rawImproveCond);
				if (null != element)
				{
					improveCond.m_criticalDmgIncRate = KKUtils.ParseFloat(tbXml.textForElement(element));
				}
				element = tbXml.childElement("dodgeIncreasePercent", rawImproveCond);
				if (null != element)
				{
					improveCond.m_dodgeIncRate = KKUtils.ParseFloat(tbXml.textForElement(element));
				}
				element = tbXml.childElement("blockRateIncreasePercent", rawImproveCond);
				if (null != element)
				{
					improveCond.m_blockIncRate = KKUtils.ParseFloat(tbXml.textForElement(element));
				}
				element = tbXml.childElement("penetrationIncreasePercent", rawImproveCond);
				if (null != element)
				{
					improveCond.m_penetrationIncRate = KKUtils.ParseFloat(tbXml.textForElement(element));
				}
				element = tbXml.childElement("weaknessAtkIncreasePercent", rawImproveCond);
				if (null != element)
				{
					improveCond.m_weaknessIncRate = KKUtils.ParseFloat(tbXml.textForElement(element));
				}
				// The record is appended even when none of its child elements were found, which
				// gives an entry made only of default values.
				localCharacterList.m_improveCondList.Add(improveCond);
				rawImproveCond = rawImproveCond.nextSibling;
			}
			while (rawImproveCond != null);
		}

        public static void LoadStarItemData(List<KKLocalCharacterStarCond.ItemList> starItemList, string data)
        {
        }

        public static void LoadStarCondData(KKLocalCharacterList localCharacterList, List<KKLocalCharacterStarCond.ItemList> starItemList, string data)
        {
        }

        public static void LoadPetsAbilityData(List<KKLocalAbilityInfo> abilityList, string data)
        {
        }

        public static void LoadPetsData(KKLocalCharacterList localCharacterList, List<KKLocalAbilityInfo> abilityList, string data)
        {
        }

        public static void LoadLotteryData(List<KKLocalCharacterLotteryInfo> lotteryList, string data)
        {
        }

		public static void LoadStarUpgradeCntxData(List<KKLocalCharacterStarUpgradeCntx> list, string data)
		{
		}

		public static void LoadStarUpgradeAbilityData(List<KKLocalCharacterStarUpgradeAbility> list, string data)
		{
		}

		public static void LoadPersonalityData(List<KKLocalPersonality> list, string data)
		{
		}

		public static void LoadEvolutionConditionData(List<KKLocalCharacterEvolutionCond> list, string data)
		{
		}

		public static void LoadUpgradeAblityData(List<KKLocalCharacterUpgradeAblityList> list, string data)
		{
		}

		public static void LoadResetData(List<KKLocalCharacterResetInfo> list, string data)
		{
		}

		public static void LoadGrowSkillData(List<KKLocalCharacterGrowSkillInfo> list, string data)
		{
		}

		public static void LoadStudySkillData(List<KKLocalCharacterStudySkillInfo> list, string data)
		{
		}
		public static void PmStaticExchangeConfig(List<KKLocalPmStaticExchangeConfig> list, string data)
		{
		}
		public static void LoadPmStaticExchange(List<KKLocalPmStaticExchange> list, string data)
		{
		}
    }
}
