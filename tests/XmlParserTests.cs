/*
 * Loads small XML strings through the KKLocalXmlParser parsers and checks the data objects they
 * fill. Some loaders link tables to each other. Chapters look up rewards loaded earlier and pick
 * levels by chapter id, and buff contexts resolve ids against a given buff list, so the referenced
 * tables are loaded or built first. One PROFILE string covers the character profile parser, and
 * LoadFirstSkill parses it again for each fact that inspects the first skill. Several numbered
 * columns map to fixed-length lists in which slot n sits at index n-1.
 */
using System.Collections.Generic;
using Xunit;

using KKLocalXmlParser;
using LocalDataProto;

/// <summary>
/// 表的载入，经由TBXML
/// </summary>
/********************************************/
public class XmlParserTests
{
    #region chapter and character
    [Fact]
    public void ChapterTakesItsRewardAndLevels()
    {
        // The first reward row has only an id; the second fills the star condition and the drop
        // for slot 2.
        List<KKLocalChapterRewardInfo> rewardList = new List<KKLocalChapterRewardInfo>();
        ChapterParser.LoadChapterRewardData(rewardList, "<r><chapterReward><chapterRewardId>1</chapterRewardId></chapterReward>" +
            "<chapterReward><chapterRewardId>2</chapterRewardId><starCondition_2>12</starCondition_2><rewardDrop_2>102</rewardDrop_2></chapterReward></r>");
        KKLocalLevelInfo level1 = new KKLocalLevelInfo { m_chapterId = 5 };
        KKLocalLevelInfo other = new KKLocalLevelInfo { m_chapterId = 6 };
        KKLocalLevelInfo level2 = new KKLocalLevelInfo { m_chapterId = 5 };
        List<KKLocalChapterInfo> chapterList = new List<KKLocalChapterInfo>();

        // Levels are passed with chapter ids 5, 6, 5, so the chapter has to select by m_chapterId
        // and keep the input order.
        ChapterParser.LoadChapterData(chapterList, new List<KKLocalLevelInfo> { level1, other, level2 }, rewardList,
            "<r><chapter><chapterId>5</chapterId><chapterName>Cave</chapterName><chapterReward>2</chapterReward></chapter></r>");

        KKLocalChapterInfo chapter = Assert.Single(chapterList);
        Assert.Equal("Cave", chapter.m_name);
        // chapterReward 2 resolves to the reward row with that id, the same object as
        // rewardList[1].
        Assert.Same(rewardList[1], chapter.m_rewardInfo);
        Assert.Equal(new[] { level1, level2 }, chapter.m_levelInfoList);
        // Each reward keeps three slots even when only slot 2 is filled; slot 2 lands at index 1
        // with drop 102 and 12 stars.
        Assert.Equal(3, rewardList[1].m_rewardList.Count);
        Assert.Equal(102, rewardList[1].m_rewardList[1].m_rewardId);
        Assert.Equal(12, rewardList[1].m_rewardList[1].m_needStars);
    }

    [Fact]
    public void CharacterTablesFillTheCharacterList()
    {
        KKLocalCharacterList list = new KKLocalCharacterList();

        // The XML comment between rows is skipped, so exactly two rows load.
        CharacterParser.LoadExpLvData(list, "<r><expCondition><level>1</level><needExp>100</needExp></expCondition>" +
            "<!-- next --><expCondition><level>2</level><needExp>250</needExp></expCondition></r>");
        CharacterParser.LoadImproveCondData(list, "<r><strengthenCondition><strengthenConditionId>3</strengthenConditionId>" +
            "<levelNeedExp1>10</levelNeedExp1><levelNeedExp2>20</levelNeedExp2><levelNeedExp4>40</levelNeedExp4>" +
            "<hpIncreasePercent>0.5</hpIncreasePercent><weaknessAtkIncreasePercent>2</weaknessAtkIncreasePercent></strengthenCondition></r>");

        Assert.Equal(2, list.m_lvExpList.Count);
        Assert.Equal(2, list.m_lvExpList[1].m_lv);
        Assert.Equal(250, list.m_lvExpList[1].m_needExp);
        KKLocalCharacterImproveCond cond = Assert.Single(list.m_improveCondList);
        Assert.Equal(3, cond.m_conditionId);
        // levelNeedExp3 is missing, so the value of levelNeedExp4 moves down to index 2
        Assert.Equal(new[] { 10, 20, 40 }, cond.m_needExpList);
        // Percent columns are kept as given, with 0.5 staying 0.5 and 2 staying 2, not divided by
        // 100.
        Assert.Equal(0.5f, cond.m_hpIncRate);
        Assert.Equal(2f, cond.m_weaknessIncRate);
    }
    #endregion

    #region profile
    /// <summary>
    /// One profile covers most branches: a skill with three effects, two bullets, healing, two
    /// buffs, two sounds and an illustration; a bare second skill; and two emojis. Values are given
    /// as single-quoted attributes.
    /// </summary>
    private const string PROFILE =
        "<character><attrs id='9' name='Sparky' element1='fire' hitRate='0.9' height='1.2'/>" +
        "<skillList><skill id='101' name='Bite' type='3' hitRate='0.8' power='2' attackType='1'>" +
        "<effectInfo path='fx/a' needFlip='2'/><effectInfo path='fx/b' needFlip='1' position='head'><startOffset name='Bob' offset='1,2,3'/></effectInfo>" +
        "<effectInfo path='fx/c' anchorOffset='x'><startOffset name='Ann' offset='1,1,1'/></effectInfo>" +
        "<bullet id='1' buffHitRate='-1'><buff id='7'/><sound id='3'/><sound id='4'/></bullet>" +
        "<bullet id='2' hitEffDelayDestroy='3' colliderSize='2,2,2' buffHitRate='0.4' startOffset='on'><startOffset name='Bob' offset='0,1,0'/></bullet>" +
        "<healing healingHp='50'/><buff id='8' hitRate='0'/><buff id='9' hitRate='0.3'>" +
        "<effectInfo path='start' inBuffType='0'/><effectInfo path='in1' inBuffType='1'/><effectInfo path='in2' inBuffType='1'/><effectInfo path='out' inBuffType='2'/></buff>" +
        "<sound id='1' isPreAction='true'/><sound id='2'/><illustration index='4' bgEffPath='bg'/></skill>" +
        "<skill id='102'/></skillList>" +
        "<emojiList><emoji type='1' eyeUV='0,0' mouthUV='0,1'/><emoji type='2'/></emojiList></character>";

    /// <summary>
    /// Parses PROFILE into a fresh profile on each call, so facts never share parsed objects.
    /// </summary>
    private static KKCharacterProfSkillInfo LoadFirstSkill()
    {
        KKCharacterProfile profile = new KKCharacterProfile();
        CharacterProfileParser.LoadProfileData(profile, PROFILE);
        return profile.m_skillInfoList[0];
    }

    [Fact]
    public void ProfileLoadsAttrsSkillsAndEmojis()
    {
        KKCharacterProfile profile = new KKCharacterProfile();

        CharacterProfileParser.LoadProfileData(profile, PROFILE);

        Assert.Equal(9, profile.m_id);
        Assert.Equal("fire", profile.m_element1);
        Assert.Equal(0.9f, profile.m_hitRate);
        // Height stays as text, unlike the numeric hitRate.
        Assert.Equal("1.2", profile.m_height);
        Assert.Equal(2, profile.m_skillInfoList.Count);
        KKCharacterProfSkillInfo skill = profile.m_skillInfoList[0];
        Assert.Equal("Bite", skill.m_name);
        Assert.Equal(3, skill.m_effectInfoList.Count);
        // Every effect takes the owning skill's id and its type attribute, 3.
        Assert.All(skill.m_effectInfoList, effect => Assert.Equal(101, effect.m_belongSkillId));
        Assert.Equal(3, skill.m_effectInfoList[0].m_skillType);
        Assert.Equal(2, skill.m_bulletList.Count);
        KKCharacterProfBulletInfo bullet = skill.m_bulletList[0];
        Assert.Equal(7, Assert.Single(bullet.m_buffInfoList).m_id);
        // The first bullet lists sounds 3 and 4, and the later one becomes its hit sound.
        Assert.Equal(4, bullet.m_hitSoundInfo.m_id);
        // Bullets take hitRate and power from the skill element, and attackType 1 marks them as
        // melee.
        Assert.Equal(0.8f, bullet.m_hitRate);
        Assert.Equal(2f, bullet.m_skillPower);
        Assert.True(bullet.m_isMeeleeAtk);
        Assert.Equal(50f, skill.m_healing.m_healingHp);
        Assert.Equal(2, skill.m_buffInfoList.Count);
        // Only buff elements directly under the skill count here, ids 8 and 9, since buff 7
        // belongs to the first bullet; each skill buff carries the skill's id.
        Assert.Equal(101, skill.m_buffInfoList[1].m_skillId);
        Assert.Equal(4, skill.m_cskillIllustrationInfo.m_portraitIndex);
        Assert.Equal("bg", skill.m_cskillIllustrationInfo.m_bgEffPath);
        // A skill without an illustration element keeps a null illustration.
        Assert.Null(profile.m_skillInfoList[1].m_cskillIllustrationInfo);
        Assert.Equal(2, profile.emojiList.Count);
        // UV values stay as raw strings.
        Assert.Equal("0,1", profile.emojiList[0].m_mouthUV);
    }

    [Fact]
    public void ProfileWithEmptySkillAndEmojiListsLoadsTheAttrs()
    {
        KKCharacterProfile profile = new KKCharacterProfile();

        // Empty self-closing lists give empty collections while the attrs still load.
        CharacterProfileParser.LoadProfileData(profile, "<character><attrs id='3'/><skillList/><emojiList/></character>");

        Assert.Equal(3, profile.m_id);
        Assert.Empty(profile.m_skillInfoList);
        Assert.Empty(profile.emojiList);
    }

    [Fact]
    public void ProfileDefaultsWhenAttributesAreAbsent()
    {
        KKCharacterProfSkillInfo skill = LoadFirstSkill();

        // A missing hitRate defaults to 1 for a bullet's buff, but an explicit 0 on a skill buff
        // is kept rather than replaced.
        Assert.Equal(1f, skill.m_bulletList[0].m_buffInfoList[0].m_hitRate);
        Assert.Equal(0f, skill.m_buffInfoList[0].m_hitRate);
        Assert.Equal(0.3f, skill.m_buffInfoList[1].m_hitRate);
        // The first bullet omits hitEffDelayDestroy and colliderSize, so it gets 1 and "1,1,1",
        // and its buffHitRate of -1 is also expected as 1; the second bullet keeps its explicit 3,
        // "2,2,2" and 0.4.
        Assert.Equal(1f, skill.m_bulletList[0].m_hitEffDelayDestroy);
        Assert.Equal("1,1,1", skill.m_bulletList[0].m_colliderSize);
        Assert.Equal(1f, skill.m_bulletList[0].m_buffHitRate);
        Assert.Equal(3f, skill.m_bulletList[1].m_hitEffDelayDestroy);
        Assert.Equal("2,2,2", skill.m_bulletList[1].m_colliderSize);
        Assert.Equal(0.4f, skill.m_bulletList[1].m_buffHitRate);
        // Healing without a delay attribute gets 0.5.
        Assert.Equal(0.5f, skill.m_healing.m_delayToDestroy);
    }

    [Fact]
    public void ProfileEffectRules()
    {
        KKCharacterProfSkillInfo skill = LoadFirstSkill();

        // buff effects are sorted by inBuffType
        KKCharacterProfBuffInfo buff = skill.m_buffInfoList[1];
        Assert.Equal("start", buff.m_effectStart.m_path);
        Assert.Equal(new[] { "in1", "in2" }, buff.m_effectInList.ConvertAll(effect => effect.m_path));
        Assert.Equal("out", buff.m_effectOut.m_path);
        // The buff's start effect is expected with skill type 1, not the skill's type 3.
        Assert.Equal(1, buff.m_effectStart.m_skillType);

        // needFlip 2 flips with type 1, other positive values flip with the default type
        Assert.True(skill.m_effectInfoList[0].m_needFlip);
        Assert.Equal(1, skill.m_effectInfoList[0].m_flipType);
        Assert.True(skill.m_effectInfoList[1].m_needFlip);
        Assert.Equal(0, skill.m_effectInfoList[1].m_flipType);
        // The third effect has no needFlip attribute, so it does not flip.
        Assert.False(skill.m_effectInfoList[2].m_needFlip);

        // startOffset children count only when the position attribute is set
        KKCharacterEffectPositionInfo offset = Assert.Single(skill.m_effectInfoList[1].m_positionList);
        Assert.Equal("Bob", offset.m_characterName);
        Assert.Equal(3f, offset.m_position.z);
        // The third effect has anchorOffset but no position, so its Ann offset is ignored. The
        // first bullet has no startOffset attribute. The second bullet's "on" lets its "0,1,0"
        // offset count, which gives y = 1.
        Assert.Empty(skill.m_effectInfoList[2].m_positionList);
        Assert.Empty(skill.m_bulletList[0].m_offsetPosList);
        Assert.Equal(1f, Assert.Single(skill.m_bulletList[1].m_offsetPosList).m_position.y);
    }

    [Fact]
    public void SkillSoundsAreSplitByIsPreAction()
    {
        KKCharacterProfSkillInfo skill = LoadFirstSkill();

        // The sound marked isPreAction='true' becomes the pre-action sound, and the unmarked one
        // the in-action sound.
        Assert.Equal(1, skill.m_preActionSoundInfo.m_id);
        Assert.Equal(2, skill.m_inActionSoundInfo.m_id);
    }
    #endregion

    #region skill
    [Fact]
    public void BuffContextsResolveBuffIdsInSixSlots()
    {
        KKLocalBuffInfo buff11 = new KKLocalBuffInfo { m_id = 11 };
        List<KKLocalBuffContext> contextList = new List<KKLocalBuffContext>();

        // Only buffs 10 and 11 are known, so slot 3's id 99 cannot resolve.
        SkillParser.LoadBuffContextData(contextList, new List<KKLocalBuffInfo> { new KKLocalBuffInfo { m_id = 10 }, buff11 },
            "<r><pmBuffList><buffListId>1</buffListId><buffId_2>11</buffId_2><buffRate_2>0.5</buffRate_2><buffId_3>99</buffId_3></pmBuffList>" +
            "<pmBuffList><buffListId>2</buffListId></pmBuffList></r>");

        Assert.Equal(2, contextList.Count);
        KKLocalBuffContext context = contextList[0];
        Assert.Equal(1, context.m_contextId);
        // Six slots always exist. Slot 1 has no id and stays null. Slot 2 resolves to the buff11
        // object itself with rate 0.5. Slot 3's unknown 99 stays null. A row with only an id still
        // gets six slots.
        Assert.Equal(6, context.m_buffList.Count);
        Assert.Null(context.m_buffList[0].m_info);
        Assert.Same(buff11, context.m_buffList[1].m_info);
        Assert.Equal(0.5f, context.m_buffList[1].m_trigRate);
        Assert.Null(context.m_buffList[2].m_info);
        Assert.Equal(6, contextList[1].m_buffList.Count);
    }

    [Fact]
    public void CombinationSkillsLoadWithTheirCharacters()
    {
        List<KKLocalCombineSkillInfo> list = new List<KKLocalCombineSkillInfo>();

        // oppositeSkill supplies both the entry id and the skill id.
        SkillParser.LoadCombinationSkillData(list, "<r><combineSkillInfo><oppositeSkill>501</oppositeSkill><combineSkillName>Twin</combineSkillName>" +
            "<attributeType_1>1</attributeType_1><attributeType_2>2</attributeType_2><characterId_1>3,,5,</characterId_1><characterId_2>7</characterId_2>" +
            "<basicTriggerRate>0.2</basicTriggerRate><qteDamageIncrease_2>0.5</qteDamageIncrease_2></combineSkillInfo><combineSkillInfo/></r>");

        Assert.Equal(2, list.Count);
        KKLocalCombineSkillInfo skill = list[0];
        Assert.Equal(501, skill.m_id);
        Assert.Equal(501, skill.m_skillId);
        Assert.Equal("Twin", skill.m_name);
        Assert.Equal(0.2f, skill.m_trigRate);
        // "3,,5," splits with its empty parts dropped, which gives 3 and 5. Each first character
        // takes attributeType_1, and the second list takes attributeType_2.
        Assert.Equal(new[] { 3, 5 }, skill.m_firstCharacterInfoList.ConvertAll(c => c.m_id));
        Assert.All(skill.m_firstCharacterInfoList, c => Assert.Equal(1, c.m_attrId));
        Assert.Equal(2, Assert.Single(skill.m_secondCharacterInfoList).m_attrId);
        // There are three QTE damage slots, with slot 2 at index 1; unset slots are 0, and the
        // empty row still gets three.
        Assert.Equal(new[] { 0f, 0.5f, 0f }, skill.m_qteDamageList);
        Assert.Equal(3, list[1].m_qteDamageList.Count);
    }
    #endregion
}
