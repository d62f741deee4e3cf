/*
 * Builds a bank of per-person skills from a comma-separated text asset in Resources and answers
 * unlock, cooldown and lookup queries against it. InitSkillBank fills skillBank and must run
 * before any lookup. Unlock checks compare a person's stats and triggered events with a skill's
 * limits, and the first success is stored in skillUnlockList. DoSkill applies a skill's effects,
 * scaled by the person's level, to QuestionModel or tacticModel. It also stamps the current world
 * time into skillUseRecord, which later cooldown queries measure against.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class EmploySkillManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last component to wake is the one every caller reaches.
    /// </summary>
    public static EmploySkillManager instance;

    /// <summary>
    /// The effect column of the skill file must spell these names exactly, because Enum.Parse in
    /// InitSkillBank is case-sensitive here and throws on an unknown name.
    /// </summary>
    public enum eSkillEffect
    {
        //日程
        Schedule,
        //DAU
        Dau,
        //收入
        Income,
        //评分
        Ranking,
        //bug
        Bug,
        //士气
        Morale,
        //战力
        Capa
    }

    [System.Serializable]
    public struct stSkillEffect
    {
        public eSkillEffect effect;
        public float value;
    }

    [System.Serializable]
    public struct stSkillUse
    {
        public int personIndex;
        public string skillName;
        public float worldWeek;
    }

    public List<stPersonSkill> skillBank = new List<stPersonSkill>();
    public string skillBankPath = "Config/SkillBank";
    /// <summary>
    /// RecordSkillUse updates a matching person index and skill name pair in place instead of
    /// adding, so entries written through it are unique per pair.
    /// </summary>
    public List<stSkillUse> skillUseRecord = new List<stSkillUse>();
    /// <summary>
    /// UnlockSkill appends without a duplicate check; CheckSkillLock only calls it after finding no
    /// matching entry.
    /// </summary>
    public List<stSkillUse> skillUnlockList = new List<stSkillUse>();

    void Awake()
    {
        instance = this;
    }

    public void InitSkillBank()
    {
        bool debug = false;
        if (debug) { Debug.Log("--InitSkillBank  Start----------------------"); }
        // Clearing first keeps a repeated call from doubling the bank.
        if (skillBank.Count > 0)
        {
            skillBank.Clear();
        }
        List<string[]> m_IdList = new List<string[]>();
        TextAsset _textAsset = Resources.Load<TextAsset>(skillBankPath);
        if (!_textAsset)
        {
            Debug.Log("skillBank file open failed");
        }
        // Rows are split on CRLF only, so the asset needs Windows line endings; with bare LF every
        // row would land in one string.
        string[] vLines = _textAsset.text.Split(new string[] { "\r\n" }, System.StringSplitOptions.None);
        for (int i = 0; i < vLines.Length; i++)
        {
            m_IdList.Add(vLines[i].Split(','));
        }

        stPersonSkill m_personSkill;
        // Starts at row 2 to skip two heading rows, and any row whose first cell is not an integer
        // (such as a trailing empty line) is passed over.
        for (int i = 2; i < m_IdList.Count; i++)
        {
            if (int.TryParse(m_IdList[i][0], out m_personSkill.index))
            {
                // Column layout: index, personIndex, title, name, then eleven columns per skill
                // for two skills, 26 in all. Skill one uses columns 4 to 14 and skill two columns
                // 15 to 25, since m_nCol is pre-incremented before every read.
                int m_nCol = 0;
                m_personSkill.personIndex = int.Parse(m_IdList[i][++m_nCol]);
                m_personSkill.title = m_IdList[i][++m_nCol];
                m_personSkill.name = m_IdList[i][++m_nCol];
                m_personSkill.skillList = new List<stSkill>();
                for (int j = 0; j < 2; j++)
                {
                    stSkill m_skill = new stSkill();
                    m_skill.name = m_IdList[i][++m_nCol];
                    m_skill.image = m_IdList[i][++m_nCol];
                    m_skill.summary = m_IdList[i][++m_nCol];
                    // Invariant culture keeps "0.5" parsing the same on devices whose locale uses
                    // a decimal comma.
                    m_skill.limitFavor = float.Parse(m_IdList[i][++m_nCol], CultureInfo.InvariantCulture);
                    m_skill.limitEvent = new List<int>();
                    // Event limits are pipe-separated integers; pieces that do not parse are
                    // dropped, so an empty cell gives an empty list, which CheckSkillLockByLimit
                    // treats as no event requirement.
                    string[] _limitEvents = m_IdList[i][++m_nCol].Split('|');
                    foreach (string _limitE in _limitEvents)
                    {
                        if (int.TryParse(_limitE, out int _index))
                        {
                            m_skill.limitEvent.Add(_index);
                        }
                    }
                    m_skill.limitSummary = m_IdList[i][++m_nCol];
                    m_skill.cdWeek = float.Parse(m_IdList[i][++m_nCol], CultureInfo.InvariantCulture);
                    m_skill.effectList = new List<stSkillEffect>();

                    // Effects read like "Dau/2|Bug/-1", giving two entries. An empty cell splits
                    // into a single empty piece, which the check below skips.
                    string[] _effects = m_IdList[i][++m_nCol].Split('|');
                    foreach (string _effect in _effects)
                    {
                        string[] _effectStr = _effect.Split('/');
                        stSkillEffect m_effect = new stSkillEffect();
                        if (_effectStr[0] != "")
                        {
                            m_effect.effect = (eSkillEffect)System.Enum.Parse(typeof(eSkillEffect), _effectStr[0]);
                            m_effect.value = float.Parse(_effectStr[1], CultureInfo.InvariantCulture);
                            m_skill.effectList.Add(m_effect);
                        }
                    }
                    m_skill.dialogList1 = new List<LRDialogCtrl.stLRDialog>();

                    // Each dialog entry is "speaker/text". Pieces without an integer speaker are
                    // skipped, and text after a second slash is lost because only the second split
                    // part is kept.
                    string[] _dialogList1 = m_IdList[i][++m_nCol].Split('|');
                    foreach (string _dialog in _dialogList1)
                    {
                        string[] _dialogStr = _dialog.Split('/');
                        LRDialogCtrl.stLRDialog m_dialog = new LRDialogCtrl.stLRDialog();
                        if (int.TryParse(_dialogStr[0], out m_dialog.personIndex))
                        {
                            m_dialog.dialog = _dialogStr[1];
                            // Speaker 0 is drawn on the right side; every other speaker is drawn
                            // on the left.
                            if (m_dialog.personIndex == 0)
                            {
                                m_dialog.isRight = true;
                            }
                            else
                            {
                                m_dialog.isRight = false;
                            }
                            m_skill.dialogList1.Add(m_dialog);
                        }
                    }

                    m_skill.dialogList2 = new List<LRDialogCtrl.stLRDialog>();

                    string[] _dialogList2 = m_IdList[i][++m_nCol].Split('|');
                    foreach (string _dialog in _dialogList2)
                    {
                        string[] _dialogStr = _dialog.Split('/');
                        LRDialogCtrl.stLRDialog m_dialog = new LRDialogCtrl.stLRDialog();
                        if (int.TryParse(_dialogStr[0], out m_dialog.personIndex))
                        {
                            m_dialog.dialog = _dialogStr[1];
                            if (m_dialog.personIndex == 0)
                            {
                                m_dialog.isRight = true;
                            }
                            else
                            {
                                m_dialog.isRight = false;
                            }
                            m_skill.dialogList2.Add(m_dialog);
                        }
                    }

                    m_skill.dialogList3 = new List<LRDialogCtrl.stLRDialog>();

                    string[] _dialogList3 = m_IdList[i][++m_nCol].Split('|');
                    foreach (string _dialog in _dialogList3)
                    {
                        string[] _dialogStr = _dialog.Split('/');
                        LRDialogCtrl.stLRDialog m_dialog = new LRDialogCtrl.stLRDialog();
                        if (int.TryParse(_dialogStr[0], out m_dialog.personIndex))
                        {
                            m_dialog.dialog = _dialogStr[1];
                            if (m_dialog.personIndex == 0)
                            {
                                m_dialog.isRight = true;
                            }
                            else
                            {
                                m_dialog.isRight = false;
                            }
                            m_skill.dialogList3.Add(m_dialog);
                        }
                    }

                    m_personSkill.skillList.Add(m_skill);
                }
                // The struct variable is reused across rows, but skillList is reassigned each row,
                // so every bank entry owns its own list.
                skillBank.Add(m_personSkill);
            }
        }

        if (debug) { Debug.Log("skillBank Count = " + skillBank.Count); }
    }

    public stPersonSkill GetPersonSkillByPersonIndex(int m_personIndex)
    {
        // List.Find returns the first match, or a default struct with a null skillList and
        // personIndex 0 when no row matches.
        return skillBank.Find(a => a.personIndex == m_personIndex);
    }

    /// <summary>
    /// Returns true when favor (Data[2]) reaches limitFavor and either no events are listed or any
    /// one of them has triggered in any week (week -1). For example, a limit of 50 with favor 40
    /// gives false before events are checked.
    /// </summary>
    public bool CheckSkillLockByLimit(PersonModel.PersonSt m_person, stSkill m_skill)
    {
        if (m_person.Data[2]<m_skill.limitFavor)
        {
            return false;
        }
        bool isTrigger = false;
        if (m_skill.limitEvent.Count == 0)
        {
            isTrigger = true;
        }
        foreach (int _index in m_skill.limitEvent)
        {
            if (QuestionModel.instance.isTiggerQuestion(new QuestionModel.tiggerType { index = _index, week = -1 }))
            {
                isTrigger = true;
                break;
            }
        }
        return isTrigger;
    }

    public void DoSkill(int m_personIndex,stSkill m_skill)
    {
        PersonModel.PersonSt m_person = PersonModel.instance.GetPersonByIndex(m_personIndex);
        Debug.Log(m_person.name + " 使用技能 "+m_skill.name);
        // Level is the floored first stat, so 3.7 gives level 3.
        DoSkillEffect(m_skill.effectList, Mathf.FloorToInt(m_person.Data[0]));
        RecordSkillUse(m_personIndex, m_skill);
        // The int overload of Random.Range excludes the upper bound, so one of the three dialog
        // lists is picked with equal chance.
        switch (Random.Range(0,3))
        {
            case 0:
                UIManager.instance.ShowLRDialogUI(m_skill.dialogList1);
                break;
            case 1:
                UIManager.instance.ShowLRDialogUI(m_skill.dialogList2);
                break;
            case 2:
                UIManager.instance.ShowLRDialogUI(m_skill.dialogList3);
                break;
        }
    }

    public void DoSkillEffect(List<stSkillEffect> effectList, int m_level)
    {
        foreach (stSkillEffect m_effect in effectList)
        {
            DoOneSkillEffect(m_effect, m_level);
        }
    }

    /// <summary>
    /// Each value is multiplied by the level; for example, value 2 at level 3 passes 6. The numeric
    /// argument chosen for each effect type selects which entry QuestionModel changes.
    /// </summary>
    public void DoOneSkillEffect(stSkillEffect m_effect, int m_level)
    {
        switch (m_effect.effect)
        {
            case eSkillEffect.Schedule:
                QuestionModel.instance.changeOneData("ave", m_effect.value * m_level, 7, false);
                break;

            case eSkillEffect.Dau:
                QuestionModel.instance.changeOneData("ave", m_effect.value * m_level, 0, false);
                break;

            case eSkillEffect.Income:
                QuestionModel.instance.changeOneData("ave", m_effect.value * m_level, 1, false);
                break;

            case eSkillEffect.Ranking:
                QuestionModel.instance.changeOneData("ave", m_effect.value * m_level, 5, false);
                break;

            case eSkillEffect.Bug:
                QuestionModel.instance.changeOneData("ave", m_effect.value * m_level, 2, false);
                break;

            case eSkillEffect.Morale:
                QuestionModel.instance.changeOneData("ave", m_effect.value * m_level, 3, false);
                break;
            case eSkillEffect.Capa:
                // Capability change is floored after scaling, so 0.5 at level 3 gives 1.
                tacticModel.instance.CapaUp(Mathf.FloorToInt(m_effect.value * m_level));
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Refreshes the time on every matching entry, or adds one entry when none matches.
    /// </summary>
    void RecordSkillUse(int m_personIndex, stSkill m_skill)
    {
        bool hasRecord = false;
        for (int i=0;i<skillUseRecord.Count;i++)
        {
            if (skillUseRecord[i].personIndex == m_personIndex && skillUseRecord[i].skillName == m_skill.name)
            {
                hasRecord = true;
                var _skillUse = skillUseRecord[i];
                _skillUse.worldWeek = GameManage.instance.GetWorldTime();
                skillUseRecord[i] = _skillUse;
            }
        }
        if (!hasRecord)
        {
            var _skillUse = new stSkillUse();
            _skillUse.personIndex = m_personIndex;
            _skillUse.skillName = m_skill.name;
            _skillUse.worldWeek = GameManage.instance.GetWorldTime();
            skillUseRecord.Add(_skillUse);
        }
    }

    /// <summary>
    /// Remaining cooldown is cdWeek minus the time since the last use, clamped to 0. A skill with
    /// cdWeek 4 used at time 10 and checked at 12 returns 2. A skill never used returns 0, meaning
    /// ready, and only the first matching record counts.
    /// </summary>
    public float CheckSkillCDWeek(int personIndex,stSkill m_skill)
    {
        float cdWeek = 0;
        bool hasRecord = false;
        foreach (stSkillUse _skillUse in skillUseRecord)
        {
            if (_skillUse.personIndex==personIndex && _skillUse.skillName == m_skill.name)
            {
                hasRecord = true;
                cdWeek = m_skill.cdWeek - (GameManage.instance.GetWorldTime() - _skillUse.worldWeek);
                if (cdWeek<=0)
                {
                    cdWeek = 0;
                }
                return cdWeek;
            }
        }
        if (!hasRecord)
        {
            return 0;
        }
        return cdWeek;
    }

    public void UnlockSkill(int personIndex, stSkill m_skill)
    {
        var _skillUnlock = new stSkillUse();
        _skillUnlock.personIndex = personIndex;
        _skillUnlock.skillName = m_skill.name;
        _skillUnlock.worldWeek = GameManage.instance.GetWorldTime();
        skillUnlockList.Add(_skillUnlock);
    }

    /// <summary>
    /// A stored unlock returns true without rechecking limits, so a later drop in favor does not
    /// relock the skill. Otherwise the limits are evaluated, and a pass is recorded, so this check
    /// has a side effect on skillUnlockList.
    /// </summary>
    public bool CheckSkillLock(PersonModel.PersonSt m_person,stSkill m_skill)
    {
        bool isUnlock = false;
        foreach (stSkillUse _skillUnlock in skillUnlockList)
        { 
             if (_skillUnlock.personIndex == m_person.index && _skillUnlock.skillName == m_skill.name)
             {
                return true;
             }
        }

        if (!isUnlock)
        {
            isUnlock = CheckSkillLockByLimit(m_person, m_skill);
            if (isUnlock)
            {
                UnlockSkill(m_person.index, m_skill);
            }
        }
        return isUnlock;
    }

    /// <summary>
    /// One entry per data row, keyed by personIndex for lookups.
    /// </summary>
    [System.Serializable]
    public struct stPersonSkill
    {
        public int index;
        public int personIndex;
        public string title;
        public string name;
        public List<stSkill> skillList;
    }

    [System.Serializable]
    public struct stSkill
    {
        public string name;
        public string image;
        public string summary;
        //技能解锁条件
        public float limitFavor;//好感度最低值
        public List<int> limitEvent;//必选完成的随机事件
        public string limitSummary;

        /// <summary>
        /// Measured in the same units as GameManage.GetWorldTime, which CheckSkillCDWeek subtracts
        /// from.
        /// </summary>
        public float cdWeek;

        public List<stSkillEffect> effectList;
        public int level;

        public List<LRDialogCtrl.stLRDialog> dialogList1;
        public List<LRDialogCtrl.stLRDialog> dialogList2;
        public List<LRDialogCtrl.stLRDialog> dialogList3;
    }
}
