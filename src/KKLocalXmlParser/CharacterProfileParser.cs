/*
 * Builds a KKCharacterProfile from one character's XML text, reading attributes through TBXML and
 * converting them with KKUtils. LoadProfileData is the entry point: it reads the attrs element,
 * then each skill under skillList, then each emoji under emojiList, and writes everything into the
 * profile it is given. For each skill it calls the static helpers for effects, buffs, sounds,
 * start offsets and the illustration. The helpers also call one another: buffs parse their own
 * effects, and effects and bullets parse their own start offsets. The list helpers share one walk:
 * take the first matching child, then follow nextSibling while the sibling has the same element
 * name. The class has no fields, so nothing carries over between calls; every result ends up in
 * the profile or in a list the caller passes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LocalDataProto;

namespace KKLocalXmlParser
{
    /// <summary>
    /// Holds only static methods. The public constructor does nothing, and instances carry no
    /// state.
    /// </summary>
    public class CharacterProfileParser
    {
        public CharacterProfileParser()
        {
        }

        /// <summary>
        /// Appends one KKCharacterProfBuffInfo per buff element to the caller's list and returns
        /// that same list, so callers can ignore the return value and read the list they passed.
        /// Each buff is stamped with skillId, because the buff element itself does not name its
        /// skill. If the element, the list or the document is null, nothing is added and the list
        /// comes back as given, which is null when the list itself was null.
        /// </summary>
        public static List<KKCharacterProfBuffInfo> ParseBufferInfo(List<KKCharacterProfBuffInfo> container, TBXML _xmlMaster, TBXML.TBXMLElement _buffInfoE, int skillId)
        {
            if (_buffInfoE != null && container != null && _xmlMaster != null)
            {
                TBXML.TBXMLElement bufferInfoE = _buffInfoE;
                // The first element is processed without a name check, because callers pass the
                // result of childElement("buff", ...). Later siblings are taken only while they
                // are also named buff, so the walk stops at the first differently named sibling.
                // For example, buff, buff, sound, buff yields two entries.
                do
                {
                    KKCharacterProfBuffInfo bufferInfo = new KKCharacterProfBuffInfo();

                    string _strValue = _xmlMaster.valueOfAttributeForElement("id", bufferInfoE);
                    bufferInfo.m_id = KKUtils.ParseInt(_strValue);

                    _strValue = _xmlMaster.valueOfAttributeForElement("type", bufferInfoE);
                    bufferInfo.m_buffType = KKUtils.ParseInt(_strValue);

                    _strValue = _xmlMaster.valueOfAttributeForElement("duration", bufferInfoE);
                    bufferInfo.m_durationTurn = KKUtils.ParseInt(_strValue);

                    _strValue = _xmlMaster.valueOfAttributeForElement("value", bufferInfoE);
                    bufferInfo.m_buffValue = KKUtils.ParseFloat(_strValue);

                    _strValue = _xmlMaster.valueOfAttributeForElement("delay", bufferInfoE);
                    bufferInfo.m_delay = KKUtils.ParseFloat(_strValue);

                    _strValue = _xmlMaster.valueOfAttributeForElement("isPassive", bufferInfoE);
                    bufferInfo.m_isPassive = KKUtils.ParseBool(_strValue);

                    _strValue = _xmlMaster.valueOfAttributeForElement("actionType", bufferInfoE);
                    bufferInfo.m_actionType = KKUtils.ParseInt(_strValue);

                    _strValue = _xmlMaster.valueOfAttributeForElement("hitRate", bufferInfoE);
                    bufferInfo.m_skillId = skillId;

                    // A missing or empty hitRate defaults to 1 without going through ParseFloat.
                    // Any present value, such as "0.75" or "0", is parsed and stored as is.
                    if (!String.IsNullOrEmpty(_strValue))
                    {
                        bufferInfo.m_hitRate = KKUtils.ParseFloat(_strValue);
                    }
                    else
                    {
                        bufferInfo.m_hitRate = 1f;
                    }

                    // Effects under a buff are always parsed with skill type 1, whatever the
                    // skill's own type is. Skill-level effects in LoadProfileData get the skill's
                    // m_eSkillType instead.
                    TBXML.TBXMLElement effectInfoE = _xmlMaster.childElement("effectInfo", bufferInfoE);
                    List<KKCharacterProfEffectInfo> effectList = ParseEffectInfo(1, _xmlMaster, effectInfoE);

                    // inBuffType sorts each effect into a phase: 0 sets the start effect, 1
                    // appends to the in-buff list, and any other value sets the out effect. Start
                    // and out are single slots, so with two effects of inBuffType 0 the later one
                    // replaces the earlier. Every type 1 effect is kept, in document order.
                    for (int i = 0; i < effectList.Count; i++)
                    {
                        if (effectList[i].m_inBuffType == 0)
                        {
                            bufferInfo.m_effectStart = effectList[i];
                        }
                        else if (effectList[i].m_inBuffType == 1)
                        {
                            bufferInfo.m_effectInList.Add(effectList[i]);
                        }
                        else
                        {
                            bufferInfo.m_effectOut = effectList[i];
                        }
                    }

                    // The buff is added only after its effects are sorted, so the caller's list
                    // receives fully built entries in document order.
                    container.Add(bufferInfo);

                    bufferInfoE = bufferInfoE.nextSibling;
                } while (bufferInfoE != null && _xmlMaster.elementName(bufferInfoE).Equals("buff"));


            }

            return container;
        }

        /// <summary>
        /// Builds a new list of sound entries from the given sound element and its following sound
        /// siblings, stopping at the first sibling with another name. A null element or document
        /// returns an empty list rather than null, so callers can test Count directly. The path is
        /// kept as the raw attribute string.
        /// </summary>
        public static List<KKCharacterProfSoundInfo> ParseSoundInfo(TBXML _xmlMaster, TBXML.TBXMLElement _soundInfoE)
        {
            List<KKCharacterProfSoundInfo> container = new List<KKCharacterProfSoundInfo>();

            if (_soundInfoE != null && container != null && _xmlMaster != null)
            {
                TBXML.TBXMLElement soundInfoE = _soundInfoE;
                do
                {
                    KKCharacterProfSoundInfo soundInfo = new KKCharacterProfSoundInfo();

                    string _strValue = _xmlMaster.valueOfAttributeForElement("id", soundInfoE);
                    soundInfo.m_id = KKUtils.ParseInt(_strValue);

                    _strValue = _xmlMaster.valueOfAttributeForElement("path", soundInfoE);
                    soundInfo.m_path = _strValue;

                    _strValue = _xmlMaster.valueOfAttributeForElement("delay", soundInfoE);
                    soundInfo.m_delay = KKUtils.ParseFloat(_strValue);

                    _strValue = _xmlMaster.valueOfAttributeForElement("isPreAction", soundInfoE);
                    soundInfo.m_isPreAction = KKUtils.ParseBool(_strValue);

                    container.Add(soundInfo);

                    soundInfoE = soundInfoE.nextSibling;
                } while (soundInfoE != null && _xmlMaster.elementName(soundInfoE).Equals("sound"));


            }

            return container;
        }

        /// <summary>
        /// Reads per-character start offsets: each startOffset element pairs a character name with
        /// a vector that KKUtils.ParsePbVector3 parses from its offset attribute. Both effects and
        /// bullets use it, and a null element yields an empty list.
        /// </summary>
        public static List<KKCharacterEffectPositionInfo> ParseEffectPositionInfo(TBXML _xmlMaster, TBXML.TBXMLElement _startOffsetInfoE)
        {
            List<KKCharacterEffectPositionInfo> container = new List<KKCharacterEffectPositionInfo>();

            if (_startOffsetInfoE != null && container != null && _xmlMaster != null)
            {
                TBXML.TBXMLElement startOffsetInfoE = _startOffsetInfoE;
                do
                {
                    KKCharacterEffectPositionInfo positionInfo = new KKCharacterEffectPositionInfo();

                    string _strValue = _xmlMaster.valueOfAttributeForElement("name", startOffsetInfoE);
                    positionInfo.m_characterName = _strValue;

                    _strValue = _xmlMaster.valueOfAttributeForElement("offset", startOffsetInfoE);
                    positionInfo.m_position = KKUtils.ParsePbVector3(_strValue);

                    container.Add(positionInfo);

                    startOffsetInfoE = startOffsetInfoE.nextSibling;
                } while (startOffsetInfoE != null && _xmlMaster.elementName(startOffsetInfoE).Equals("startOffset"));


            }

            return container;
        }

        /// <summary>
        /// Reads a single illustration element, not a sibling list. It returns null when the
        /// element is absent, so a skill with no illustration child gets a null
        /// m_cskillIllustrationInfo rather than an object with zeroed fields.
        /// </summary>
        public static KKCSkillIllustrationInfo ParseIllustrationInfo(TBXML _xmlMaster, TBXML.TBXMLElement _illustrationInfoE)
        {
            if (_illustrationInfoE != null && _xmlMaster != null)
            {
                KKCSkillIllustrationInfo container = new KKCSkillIllustrationInfo();

                string _strValue = _xmlMaster.valueOfAttributeForElement("index", _illustrationInfoE);
                container.m_portraitIndex = KKUtils.ParseInt(_strValue);

                _strValue = _xmlMaster.valueOfAttributeForElement("offsetX", _illustrationInfoE);
                container.m_moveTargetOffsetX = KKUtils.ParseInt(_strValue);

                _strValue = _xmlMaster.valueOfAttributeForElement("layerDepth", _illustrationInfoE);
                container.m_layerDepth = KKUtils.ParseInt(_strValue);

                _strValue = _xmlMaster.valueOfAttributeForElement("bgEffPath", _illustrationInfoE);
                container.m_bgEffPath = _strValue;

                return container;
            }

            return null;
        }


        /// <summary>
        /// Builds a list of effect entries from an effectInfo element and its effectInfo siblings,
        /// tagging each with the given skillType. Only the element is null-checked here, so a
        /// non-null element needs a non-null document. A null element returns an empty list.
        /// </summary>
        public static List<KKCharacterProfEffectInfo> ParseEffectInfo(int skillType, TBXML _xmlMaster, TBXML.TBXMLElement _effectInfoE)
        {
            List<KKCharacterProfEffectInfo> container = new List<KKCharacterProfEffectInfo>();

            if (_effectInfoE != null)
            {
                TBXML.TBXMLElement effectInfoE = _effectInfoE;
                do
                {
                    KKCharacterProfEffectInfo effectInfo = new KKCharacterProfEffectInfo();
                    effectInfo.m_skillType = skillType;

                    string _strValue = _xmlMaster.valueOfAttributeForElement("path", effectInfoE);
                    effectInfo.m_path = _strValue;

                    _strValue = _xmlMaster.valueOfAttributeForElement("boneName", effectInfoE);
                    effectInfo.m_boneName = _strValue;

                    _strValue = _xmlMaster.valueOfAttributeForElement("needFlip", effectInfoE);
                    int needFlip = KKUtils.ParseInt(_strValue);
                    // needFlip is 0 or less for no flip, and greater than 0 for flip. A value of
                    // exactly 2 also selects the ALL flip type. Any other positive value leaves the
                    // flip type at its default.
                    effectInfo.m_needFlip = needFlip > 0 ? true : false;
                    if (needFlip == 2)
                        effectInfo.m_flipType = (int)KK_OBJECT_FLIP_TYPE.KK_OBJECT_FLIP_TYPE_ALL;

                    _strValue = _xmlMaster.valueOfAttributeForElement("useDefaultRotate", effectInfoE);
                    // Integer attributes used as flags count as true only when greater than 0. So
                    // "1" and "3" give true, while "0" and "-1" give false; the same rule holds
                    // for isMat, noParent and isPreEffect below.
                    effectInfo.m_useDefaultRotate = KKUtils.ParseInt(_strValue) > 0 ? true : false;

                    _strValue = _xmlMaster.valueOfAttributeForElement("isMat", effectInfoE);
                    effectInfo.m_isMat = KKUtils.ParseInt(_strValue) > 0 ? true : false;

                    _strValue = _xmlMaster.valueOfAttributeForElement("delay", effectInfoE);
                    effectInfo.m_delay = KKUtils.ParseFloat(_strValue);

                    _strValue = _xmlMaster.valueOfAttributeForElement("inBuffType", effectInfoE);
                    // inBuffType only matters to ParseBufferInfo, which sorts buff effects by it.
                    // Skill-level effects keep the value, but nothing here sorts them.
                    effectInfo.m_inBuffType = KKUtils.ParseInt(_strValue);

                    _strValue = _xmlMaster.valueOfAttributeForElement("position", effectInfoE);
                    // startOffset children are looked at only when the position attribute is
                    // non-empty. An effect that has startOffset children but no position attribute
                    // therefore ends up with an empty m_positionList.
                    if (!String.IsNullOrEmpty(_strValue))
                    {
                        effectInfo.m_position = _strValue;

                        TBXML.TBXMLElement startOffsetE = _xmlMaster.childElement("startOffset", effectInfoE);
                        List<KKCharacterEffectPositionInfo> startOffsetList = ParseEffectPositionInfo(_xmlMaster, startOffsetE);
                        if (startOffsetList.Count > 0)
                        {
                            for (int i = 0; i < startOffsetList.Count; i++)
                            {
                                effectInfo.m_positionList.Add(startOffsetList[i]);
                            }
                        }
                    }

                    _strValue = _xmlMaster.valueOfAttributeForElement("anchor", effectInfoE);
                    effectInfo.m_anchor = KKUtils.ParseInt(_strValue);

                    _strValue = _xmlMaster.valueOfAttributeForElement("anchorOffset", effectInfoE);
                    effectInfo.m_anchorOffset = _strValue;

                    _strValue = _xmlMaster.valueOfAttributeForElement("noParent", effectInfoE);
                    effectInfo.m_noParent = KKUtils.ParseInt(_strValue) > 0 ? true : false;

                    _strValue = _xmlMaster.valueOfAttributeForElement("isPreEffect", effectInfoE);
                    effectInfo.m_isPreEffect = KKUtils.ParseInt(_strValue) > 0 ? true : false;

                    container.Add(effectInfo);

                    effectInfoE = effectInfoE.nextSibling;
                } while (effectInfoE != null && _xmlMaster.elementName(effectInfoE).Equals("effectInfo"));
            }

            return container;
        }


        /// <summary>
        /// Fills the given profile in place from XML text, adding to its skill and emoji lists
        /// rather than replacing them, so loading twice into one profile repeats the entries. A
        /// null string leaves the profile untouched; otherwise property must be non-null. The
        /// attrs, skillList and emojiList sections are each optional and read independently, so a
        /// file with only a skillList leaves the attribute fields as they were.
        /// </summary>
        public static void LoadProfileData(LocalDataProto.KKCharacterProfile property, string data)
        {
            if (data != null)
            {
                TBXML xmlMaster = new TBXML(data);
                TBXML.TBXMLElement rootE = xmlMaster.GetRootXMLElement();

                // All three sections are looked up only as direct children of the root element, so
                // a section nested any deeper is not read.
                TBXML.TBXMLElement attrsE = xmlMaster.childElement("attrs", rootE);
                if (attrsE != null)
                {
                    string _strValue = xmlMaster.valueOfAttributeForElement("id", attrsE);
                    property.m_id = KKUtils.ParseInt(_strValue);

                    _strValue = xmlMaster.valueOfAttributeForElement("scriptName", attrsE);
                    property.m_scriptName = _strValue;

                    _strValue = xmlMaster.valueOfAttributeForElement("name", attrsE);
                    property.m_name = _strValue;

                    _strValue = xmlMaster.valueOfAttributeForElement("element1", attrsE);
                    property.m_element1 = _strValue;

                    _strValue = xmlMaster.valueOfAttributeForElement("element2", attrsE);
                    property.m_element2 = _strValue;

                    _strValue = xmlMaster.valueOfAttributeForElement("normalAttackAT", attrsE);
                    property.m_normalAttackAT = KKUtils.ParseFloat(_strValue);

                    _strValue = xmlMaster.valueOfAttributeForElement("normalSkillAT", attrsE);
                    property.m_normalSkillAT = KKUtils.ParseFloat(_strValue);

                    _strValue = xmlMaster.valueOfAttributeForElement("superSkillPreAT", attrsE);
                    property.m_superSkillPreAT = KKUtils.ParseFloat(_strValue);

                    _strValue = xmlMaster.valueOfAttributeForElement("superSkillAT", attrsE);
                    property.m_superSkillAT = KKUtils.ParseFloat(_strValue);

                    _strValue = xmlMaster.valueOfAttributeForElement("combinationSkillPreAT", attrsE);
                    property.m_combinationSkillPreAT = KKUtils.ParseFloat(_strValue);

                    _strValue = xmlMaster.valueOfAttributeForElement("combinationSkillAT", attrsE);
                    property.m_combinationSkillAT = KKUtils.ParseFloat(_strValue);

                    _strValue = xmlMaster.valueOfAttributeForElement("hitRate", attrsE);
                    property.m_hitRate = KKUtils.ParseFloat(_strValue);

                    _strValue = xmlMaster.valueOfAttributeForElement("height", attrsE);
                    // height is the only attrs field written conditionally: an empty or missing
                    // attribute keeps whatever height the profile already holds. Every other attrs
                    // field is overwritten with its parsed result.
                    if (!String.IsNullOrEmpty(_strValue))
                    {
                        property.m_height = _strValue;
                    }
                }

                TBXML.TBXMLElement skillListE = xmlMaster.childElement("skillList", rootE);
                if (skillListE != null)
                {
                    // Each child of skillList, from the first skill onward, is read as a skill by
                    // following nextSibling with no name check. Any other element placed after the
                    // first skill is therefore parsed as a skill too.
                    TBXML.TBXMLElement skillE = xmlMaster.childElement("skill", skillListE);
                    while (skillE != null)
                    {
                        KKCharacterProfSkillInfo skillInfo = new KKCharacterProfSkillInfo();

                        string _strValue = xmlMaster.valueOfAttributeForElement("id", skillE);
                        skillInfo.m_id = KKUtils.ParseInt(_strValue);

                        _strValue = xmlMaster.valueOfAttributeForElement("name", skillE);
                        skillInfo.m_name = _strValue;

                        _strValue = xmlMaster.valueOfAttributeForElement("animName", skillE);
                        skillInfo.m_animName = _strValue;

                        _strValue = xmlMaster.valueOfAttributeForElement("preAnimName", skillE);
                        skillInfo.m_preAnimName = _strValue;

                        _strValue = xmlMaster.valueOfAttributeForElement("type", skillE);
                        // The skill type read here is passed to ParseEffectInfo below. The element
                        // type, attack type, hit rate, power and id are all copied into each
                        // bullet, so these reads must stay ahead of the effect and bullet blocks.
                        skillInfo.m_eSkillType = KKUtils.ParseInt(_strValue);

                        _strValue = xmlMaster.valueOfAttributeForElement("elementType", skillE);
                        skillInfo.m_elementType = KKUtils.ParseInt(_strValue);

                        _strValue = xmlMaster.valueOfAttributeForElement("classType", skillE);
                        skillInfo.m_classType = KKUtils.ParseInt(_strValue);

                        _strValue = xmlMaster.valueOfAttributeForElement("effectType", skillE);
                        skillInfo.m_eEffectType = KKUtils.ParseInt(_strValue);

                        _strValue = xmlMaster.valueOfAttributeForElement("priority", skillE);
                        skillInfo.m_attackPriority = KKUtils.ParseInt(_strValue);

                        _strValue = xmlMaster.valueOfAttributeForElement("skillPriority", skillE);
                        skillInfo.m_skillPriority = KKUtils.ParseInt(_strValue);

                        _strValue = xmlMaster.valueOfAttributeForElement("attackType", skillE);
                        skillInfo.m_eAttackType = KKUtils.ParseInt(_strValue);

                        _strValue = xmlMaster.valueOfAttributeForElement("index", skillE);
                        skillInfo.m_csCharacterIndex = KKUtils.ParseInt(_strValue);

                        _strValue = xmlMaster.valueOfAttributeForElement("prefab", skillE);
                        skillInfo.m_prefabName = _strValue;

                        _strValue = xmlMaster.valueOfAttributeForElement("damagePercent", skillE);
                        skillInfo.m_damagePercent = KKUtils.ParseFloat(_strValue);

                        _strValue = xmlMaster.valueOfAttributeForElement("furyPercent", skillE);
                        skillInfo.m_furyPercent = KKUtils.ParseFloat(_strValue);

                        _strValue = xmlMaster.valueOfAttributeForElement("targetOffset", skillE);
                        skillInfo.m_targetOffset = KKUtils.ParseFloat(_strValue);

                        _strValue = xmlMaster.valueOfAttributeForElement("trigRate", skillE);
                        skillInfo.m_trigRate = KKUtils.ParseFloat(_strValue);

                        _strValue = xmlMaster.valueOfAttributeForElement("maxBuffTarget", skillE);
                        skillInfo.m_maxBuffTarget = KKUtils.ParseInt(_strValue);

                        _strValue = xmlMaster.valueOfAttributeForElement("qteAnim", skillE);
                        skillInfo.m_qteAnim = _strValue;

                        _strValue = xmlMaster.valueOfAttributeForElement("maxPPVal", skillE);
                        skillInfo.m_maxPPVal = KKUtils.ParseInt(_strValue);

                        _strValue = xmlMaster.valueOfAttributeForElement("hitRate", skillE);
                        skillInfo.m_hitRate = KKUtils.ParseFloat(_strValue);

                        _strValue = xmlMaster.valueOfAttributeForElement("power", skillE);
                        skillInfo.m_skillPower = KKUtils.ParseFloat(_strValue);

                        TBXML.TBXMLElement effectInfoE = xmlMaster.childElement("effectInfo", skillE);
                        List<KKCharacterProfEffectInfo> effectList = ParseEffectInfo(skillInfo.m_eSkillType, xmlMaster, effectInfoE);
                        for (int i = 0; i < effectList.Count; i++)
                        {
                            // Each skill-level effect records the owning skill id in
                            // m_belongSkillId. Buff effects parsed through ParseBufferInfo do not
                            // get this tag.
                            effectList[i].m_belongSkillId = skillInfo.m_id;
                            skillInfo.m_effectInfoList.Add(effectList[i]);
                        }

                        TBXML.TBXMLElement bulletE = xmlMaster.childElement("bullet", skillE);
                        // Bullets use the name-checked sibling walk: the first bullet child and
                        // each following bullet sibling become one entry in m_bulletList, in
                        // document order.
                        if (bulletE != null)
                        {
                            do
                            {
                                KKCharacterProfBulletInfo bulletInfo = new LocalDataProto.KKCharacterProfBulletInfo();

                                _strValue = xmlMaster.valueOfAttributeForElement("id", bulletE);
                                bulletInfo.m_id = KKUtils.ParseInt(_strValue);

                                _strValue = xmlMaster.valueOfAttributeForElement("prefabPath", bulletE);
                                bulletInfo.m_prefabPath = _strValue;

                                _strValue = xmlMaster.valueOfAttributeForElement("prefabFlipType", bulletE);
                                // prefabFlipType collapses to two values: greater than 0 selects
                                // the ALL flip type and anything else selects COMMON. For example,
                                // "2" gives ALL and "0" gives COMMON.
                                bulletInfo.m_prefabFlipType = (KKUtils.ParseInt(_strValue) > 0 ? (int)KK_OBJECT_FLIP_TYPE.KK_OBJECT_FLIP_TYPE_ALL : (int)KK_OBJECT_FLIP_TYPE.KK_OBJECT_FLIP_TYPE_COMMON);

                                _strValue = xmlMaster.valueOfAttributeForElement("effectOnly", bulletE);
                                bulletInfo.m_isEffectOnly = KKUtils.ParseInt(_strValue) > 0 ? true : false;

                                _strValue = xmlMaster.valueOfAttributeForElement("prefabOffsetX", bulletE);
                                bulletInfo.m_prefabOffsetX = KKUtils.ParseFloat(_strValue);

                                _strValue = xmlMaster.valueOfAttributeForElement("prefabDelayDestroy", bulletE);
                                bulletInfo.m_prefabDelayDestroy = KKUtils.ParseFloat(_strValue);

                                _strValue = xmlMaster.valueOfAttributeForElement("hitEffPath", bulletE);
                                bulletInfo.m_hitEffPath = _strValue;

                                _strValue = xmlMaster.valueOfAttributeForElement("hitEffNeedFlip", bulletE);
                                bulletInfo.m_hitEffNeedFlip = KKUtils.ParseInt(_strValue) > 0 ? true : false;

                                _strValue = xmlMaster.valueOfAttributeForElement("hitEffDelayDestroy", bulletE);
                                bulletInfo.m_hitEffDelayDestroy = KKUtils.ParseFloat(_strValue);
                                // A parsed hitEffDelayDestroy of exactly 0 becomes 1, so "0"
                                // yields 1 while "0.3" and "-1" are kept as parsed.
                                if (bulletInfo.m_hitEffDelayDestroy == 0)
                                {
                                    bulletInfo.m_hitEffDelayDestroy = 1;
                                }

                                _strValue = xmlMaster.valueOfAttributeForElement("colliderSize", bulletE);
                                bulletInfo.m_colliderSize = _strValue;
                                // colliderSize stays a string. An empty or missing attribute is
                                // replaced by "1,1,1", three comma-separated components.
                                if (string.IsNullOrEmpty(bulletInfo.m_colliderSize))
                                {
                                    bulletInfo.m_colliderSize = "1,1,1";
                                }

                                _strValue = xmlMaster.valueOfAttributeForElement("delay", bulletE);
                                bulletInfo.m_delay = KKUtils.ParseFloat(_strValue);

                                _strValue = xmlMaster.valueOfAttributeForElement("genTime", bulletE);
                                bulletInfo.m_generateTime = KKUtils.ParseFloat(_strValue);

                                _strValue = xmlMaster.valueOfAttributeForElement("startOffset", bulletE);
                                bulletInfo.m_offsetPos = _strValue;

                                // The startOffset attribute is stored as the raw string and also
                                // acts as a switch: only when it is non-empty are startOffset
                                // child elements parsed into m_offsetPosList.
                                if (!String.IsNullOrEmpty(_strValue))
                                {
                                    TBXML.TBXMLElement startOffsetE = xmlMaster.childElement("startOffset", bulletE);
                                    List<KKCharacterEffectPositionInfo> startOffsetList = ParseEffectPositionInfo(xmlMaster, startOffsetE);

                                    for (int i = 0; i < startOffsetList.Count; i++)
                                    {
                                        bulletInfo.m_offsetPosList.Add(startOffsetList[i]);
                                    }
                                }

                                _strValue = xmlMaster.valueOfAttributeForElement("hitFoot", bulletE);
                                bulletInfo.m_isHitFoot = KKUtils.ParseInt(_strValue) > 0 ? true : false;

                                _strValue = xmlMaster.valueOfAttributeForElement("hitEffOffset", bulletE);
                                bulletInfo.m_hitEffOffset = _strValue;

                                _strValue = xmlMaster.valueOfAttributeForElement("buffHitRate", bulletE);
                                float buffHitRate = KKUtils.ParseFloat(_strValue);
                                // buffHitRate falls back to 1.0 for any value that is not
                                // positive. So "0.4" stays 0.4, while "0" or "-0.2" become 1.0.
                                bulletInfo.m_buffHitRate = buffHitRate > 0 ? buffHitRate : 1.0f;

                                _strValue = xmlMaster.valueOfAttributeForElement("genAtTarget", bulletE);
                                bulletInfo.m_isGenAtTarget = KKUtils.ParseInt(_strValue) > 0 ? true : false;

                                _strValue = xmlMaster.valueOfAttributeForElement("hitDelay", bulletE);
                                bulletInfo.m_hitDelay = KKUtils.ParseFloat(_strValue);

                                _strValue = xmlMaster.valueOfAttributeForElement("lookAtTarget", bulletE);
                                bulletInfo.m_isLookAtTarget = KKUtils.ParseInt(_strValue) > 0 ? true : false;

                                _strValue = xmlMaster.valueOfAttributeForElement("parabolaMove", bulletE);
                                bulletInfo.m_isParabolaMove = KKUtils.ParseInt(_strValue) > 0 ? true : false;

                                _strValue = xmlMaster.valueOfAttributeForElement("isShake", bulletE);
                                bulletInfo.m_isShake = KKUtils.ParseInt(_strValue) > 0 ? true : false;

                                _strValue = xmlMaster.valueOfAttributeForElement("shakeDelay", bulletE);
                                bulletInfo.m_shakeDelay = KKUtils.ParseFloat(_strValue);

                                _strValue = xmlMaster.valueOfAttributeForElement("shakeTime", bulletE);
                                bulletInfo.m_shakeTime = KKUtils.ParseFloat(_strValue);

                                _strValue = xmlMaster.valueOfAttributeForElement("shakePos", bulletE);
                                bulletInfo.m_shakePos = _strValue;

                                // These four values come from the enclosing skill rather than the
                                // bullet element, so every bullet of one skill shares them.
                                // m_isMeeleeAtk is true only when the skill's attackType is
                                // exactly 1.
                                bulletInfo.m_elementType = skillInfo.m_elementType;
                                bulletInfo.m_hitRate = skillInfo.m_hitRate;
                                bulletInfo.m_skillPower = skillInfo.m_skillPower;
                                bulletInfo.m_isMeeleeAtk = skillInfo.m_eAttackType == 1 ? true : false;

                                TBXML.TBXMLElement bufferInfoE = xmlMaster.childElement("buff", bulletE);
                                // Bullet buffs go into the bullet's own buff list and are stamped
                                // with the enclosing skill's id. The returned list is the same
                                // object, so the return value is not kept.
                                ParseBufferInfo(bulletInfo.m_buffInfoList, xmlMaster, bufferInfoE, skillInfo.m_id);

                                TBXML.TBXMLElement soundInfoE = xmlMaster.childElement("sound", bulletE);
                                List<KKCharacterProfSoundInfo> bulletSoundInfoList = ParseSoundInfo(xmlMaster, soundInfoE);
                                if (bulletSoundInfoList.Count > 0)
                                {
                                    // Each sound in turn overwrites m_hitSoundInfo, so the last
                                    // sound in document order is the one kept. More than two
                                    // sounds also logs an error; for example, three sounds log
                                    // once and the third is kept.
                                    if (bulletSoundInfoList.Count > 2)
                                        Debug.LogError("!!!!!!    bulletSoundInfoList.Count > 2, only two....");

                                    for (int i = 0; i < bulletSoundInfoList.Count; i++)
                                    {
                                        bulletInfo.m_hitSoundInfo = bulletSoundInfoList[i];
                                    }
                                }

                                skillInfo.m_bulletList.Add(bulletInfo);

                                bulletE = bulletE.nextSibling;
                            } while (bulletE != null && xmlMaster.elementName(bulletE).Equals("bullet"));
                        }

                        TBXML.TBXMLElement healingInfoE = xmlMaster.childElement("healing", skillE);
                        // Only the first healing child is read. A skill without one leaves
                        // m_healing as the new skill object had it.
                        if (healingInfoE != null)
                        {
                            KKCharacterProfHealingInfo healingInfo = new KKCharacterProfHealingInfo();

                            _strValue = xmlMaster.valueOfAttributeForElement("id", healingInfoE);
                            _strValue = xmlMaster.valueOfAttributeForElement("effPath", healingInfoE);
                            healingInfo.m_effectPath = _strValue;

                            _strValue = xmlMaster.valueOfAttributeForElement("healingHp", healingInfoE);
                            healingInfo.m_healingHp = KKUtils.ParseFloat(_strValue);

                            _strValue = xmlMaster.valueOfAttributeForElement("healingPercent", healingInfoE);
                            healingInfo.m_healingPercent = KKUtils.ParseFloat(_strValue);

                            _strValue = xmlMaster.valueOfAttributeForElement("delay", healingInfoE);
                            healingInfo.m_delay = KKUtils.ParseFloat(_strValue);

                            _strValue = xmlMaster.valueOfAttributeForElement("delayToDestroy", healingInfoE);
                            healingInfo.m_delayToDestroy = KKUtils.ParseFloat(_strValue);
                            // A delayToDestroy of exactly 0 becomes 0.5, so "0" gives 0.5 while
                            // "1.2" is kept.
                            if (healingInfo.m_delayToDestroy == 0)
                                healingInfo.m_delayToDestroy = 0.5f;

                            _strValue = xmlMaster.valueOfAttributeForElement("delayShowText", healingInfoE);
                            healingInfo.m_delayToShowText = KKUtils.ParseFloat(_strValue);

                            _strValue = xmlMaster.valueOfAttributeForElement("delayIdle", healingInfoE);
                            float delayToIdle = KKUtils.ParseFloat(_strValue);
                            // delayIdle is written only when it is positive. A value of "0" or a
                            // negative value leaves m_delayToIdle at whatever the new healing
                            // object holds.
                            if ( delayToIdle > 0 )
                            {
                                healingInfo.m_delayToIdle = delayToIdle;
                            }

                            skillInfo.m_healing = healingInfo;
                        }

                        TBXML.TBXMLElement bufferInfoE1 = xmlMaster.childElement("buff", skillE);
                        // Skill-level buffs come from buff children of the skill element itself,
                        // separate from those nested under each bullet, and go into the skill's
                        // own buff list.
                        ParseBufferInfo(skillInfo.m_buffInfoList, xmlMaster, bufferInfoE1, skillInfo.m_id);

                        TBXML.TBXMLElement soundInfoE1 = xmlMaster.childElement("sound", skillE);
                        List<KKCharacterProfSoundInfo> soundInfoList = ParseSoundInfo(xmlMaster, soundInfoE1);
                        if (soundInfoList.Count > 0)
                        {
                            if (soundInfoList.Count > 2)
                                Debug.LogError("!!!!!!    soundInfoList.Count > 2, only two....");

                            // Sounds are split by isPreAction into two single slots, and a later
                            // sound of the same kind replaces an earlier one. For pre, in, in, the
                            // pre slot gets the first sound and the in slot gets the third, and
                            // the count of three also logs an error.
                            for (int i = 0; i < soundInfoList.Count; i++)
                            {
                                if (soundInfoList[i].m_isPreAction)
                                {
                                    skillInfo.m_preActionSoundInfo = soundInfoList[i];
                                }
                                else
                                {
                                    skillInfo.m_inActionSoundInfo = soundInfoList[i];
                                }
                            }
                        }

                        TBXML.TBXMLElement illustrationE = xmlMaster.childElement("illustration", skillE);
                        // ParseIllustrationInfo returns null when there is no illustration child,
                        // so this field can be null after loading.
                        skillInfo.m_cskillIllustrationInfo = ParseIllustrationInfo(xmlMaster, illustrationE);

                        // Skills are appended in document order, each only after all of its
                        // children have been parsed.
                        property.m_skillInfoList.Add(skillInfo);

                        skillE = skillE.nextSibling;

                    }
                }

                TBXML.TBXMLElement emojiListE = xmlMaster.childElement("emojiList", rootE);
                if (emojiListE != null)
                {
                    TBXML.TBXMLElement emojiE = xmlMaster.childElement("emoji", emojiListE);
                    // As with skills, every sibling of the first emoji is treated as an emoji, with
                    // no name check.
                    while (emojiE != null)
                    {
                        KKCharacterEmojiInfo emojiInfo = new KKCharacterEmojiInfo();
                        // Only type is converted to an int; eyeUV and mouthUV are kept as the raw
                        // attribute strings.
                        string _strValue = xmlMaster.valueOfAttributeForElement("type", emojiE);
                        emojiInfo.m_type = KKUtils.ParseInt(_strValue);
                        _strValue = xmlMaster.valueOfAttributeForElement("eyeUV", emojiE);
                        emojiInfo.m_eyeUV = _strValue;
                        _strValue = xmlMaster.valueOfAttributeForElement("mouthUV", emojiE);
                        emojiInfo.m_mouthUV = _strValue;
                        property.emojiList.Add(emojiInfo);
                        emojiE = emojiE.nextSibling;
                    }
                }
			}
        }
    };

};
