using System.ComponentModel;

namespace RenmeFen.ServerInterface.Definitions.NewClient
{
	/// <summary>
	/// CS_STAT_* ids of the stats command (newclient.h); each has a CS_STAT_ and a short name.
	/// Skills are sent as SkillInfo + skill number.
	/// </summary>
	public enum CharacterStats
	{
		/// <summary>
		/// Each pair shares one value and one description. Enum.GetName or ToString may return
		/// either name for that value, but the Description lookup gives the same text for both.
		/// </summary>
		[Description("Health")]
		CS_STAT_HP = 1,
		[Description("Health")]
		Hp = 1,
		[Description("Max Health")]
		CS_STAT_MAXHP = 2,
		[Description("Max Health")]
		MaxHp = 2,
		[Description("Mana")]
		CS_STAT_SP = 3,
		[Description("Mana")]
		Sp = 3,
		[Description("Max Mana")]
		CS_STAT_MAXSP = 4,
		[Description("Max Mana")]
		MaxSp = 4,
		[Description("Strength")]
		CS_STAT_STR = 5,
		[Description("Strength")]
		Str = 5,
		[Description("Intelligence")]
		CS_STAT_INT = 6,
		[Description("Intelligence")]
		Int = 6,
		[Description("Wisdom")]
		CS_STAT_WIS = 7,
		[Description("Wisdom")]
		Wis = 7,
		[Description("Dexterity")]
		CS_STAT_DEX = 8,
		[Description("Dexterity")]
		Dex = 8,
		[Description("Constitution")]
		CS_STAT_CON = 9,
		[Description("Constitution")]
		Con = 9,
		[Description("Charisma")]
		CS_STAT_CHA = 10,
		[Description("Charisma")]
		Cha = 10,
		/// <summary>
		/// Values 11 and 28 both display as Experience, and only 28 has a short name.
		/// </summary>
		[Description("Experience")]
		CS_STAT_EXP = 11,
		[Description("Level")]
		CS_STAT_LEVEL = 12,
		[Description("Level")]
		Level = 12,
		[Description("Weapon Class")]
		CS_STAT_WC = 13,
		[Description("Weapon Class")]
		Wc = 13,
		[Description("Armour Class")]
		CS_STAT_AC = 14,
		[Description("Armour Class")]
		Ac = 14,
		[Description("Damage")]
		CS_STAT_DAMAGE = 15,
		[Description("Damage")]
		Dam = 15,
		[Description("Armour")]
		CS_STAT_ARMOUR = 16,
		[Description("Armour")]
		Armour = 16,
		[Description("Speed")]
		CS_STAT_SPEED = 17,
		[Description("Speed")]
		Speed = 17,
		[Description("Food")]
		CS_STAT_FOOD = 18,
		[Description("Food")]
		Food = 18,
		[Description("Weapon Speed")]
		CS_STAT_WEAP_SP = 19,
		[Description("Weapon Speed")]
		WeapSp = 19,
		[Description("Range")]
		CS_STAT_RANGE = 20,
		[Description("Range")]
		Range = 20,
		[Description("Title")]
		CS_STAT_TITLE = 21,
		[Description("Title")]
		Title = 21,
		[Description("Power")]
		CS_STAT_POW = 22,
		[Description("Power")]
		Pow = 22,
		[Description("Grace")]
		CS_STAT_GRACE = 23,
		[Description("Grace")]
		Grace = 23,
		[Description("Max Grace")]
		CS_STAT_MAXGRACE = 24,
		[Description("Max Grace")]
		MaxGrace = 24,
		/// <summary>
		/// 25 and 55 have only CS_STAT_ names. No member has 27, so that value's ToString gives
		/// "27".
		/// </summary>
		[Description("Flags")]
		CS_STAT_FLAGS = 25,
		[Description("Weight Limit")]
		CS_STAT_WEIGHT_LIM = 26,
		[Description("Weight Limit")]
		WeightLim = 26,
		[Description("Experience")]
		CS_STAT_EXP64 = 28,
		[Description("Experience")]
		Exp64 = 28,
		[Description("Attuned Paths")]
		CS_STAT_SPELL_ATTUNE = 29,
		[Description("Attuned Paths")]
		SpellAttune = 29,
		[Description("Repelled Paths")]
		CS_STAT_SPELL_REPEL = 30,
		[Description("Repelled Paths")]
		SpellRepel = 30,
		[Description("Denied Paths")]
		CS_STAT_SPELL_DENY = 31,
		[Description("Denied Paths")]
		SpellDeny = 31,
		/// <summary>
		/// The race, base and applied values from 32 to 52 have only CS_STAT_ names.
		/// </summary>
		[Description("Maximum Strength")]
		CS_STAT_RACE_STR = 32,
		[Description("Maximum Intelligence")]
		CS_STAT_RACE_INT = 33,
		[Description("Maximum Wisdom")]
		CS_STAT_RACE_WIS = 34,
		[Description("Maximum Dexterity")]
		CS_STAT_RACE_DEX = 35,
		[Description("Maximum Constitution")]
		CS_STAT_RACE_CON = 36,
		[Description("Maximum Charisma")]
		CS_STAT_RACE_CHA = 37,
		[Description("Maximum Power")]
		CS_STAT_RACE_POW = 38,
		[Description("Base Strength")]
		CS_STAT_BASE_STR = 39,
		[Description("Base Intelligence")]
		CS_STAT_BASE_INT = 40,
		[Description("Base Wisdom")]
		CS_STAT_BASE_WIS = 41,
		[Description("Base Dexterity")]
		CS_STAT_BASE_DEX = 42,
		[Description("Base Constitution")]
		CS_STAT_BASE_CON = 43,
		[Description("Base Charisma")]
		CS_STAT_BASE_CHA = 44,
		[Description("Base Power")]
		CS_STAT_BASE_POW = 45,
		[Description("Applied Strength")]
		CS_STAT_APPLIED_STR = 46,
		[Description("Applied Intelligence")]
		CS_STAT_APPLIED_INT = 47,
		[Description("Applied Wisdom")]
		CS_STAT_APPLIED_WIS = 48,
		[Description("Applied Dexterity")]
		CS_STAT_APPLIED_DEX = 49,
		[Description("Applied Constitution")]
		CS_STAT_APPLIED_CON = 50,
		[Description("Applied Charisma")]
		CS_STAT_APPLIED_CHA = 51,
		[Description("Applied Power")]
		CS_STAT_APPLIED_POW = 52,
		[Description("Golem Health")]
		CS_STAT_GOLEM_HP = 53,
		[Description("Golem Max Health")]
		CS_STAT_GOLEM_MAXHP = 54,
		[Description("Character Flags")]
		CS_STAT_CHARFLAGS = 55,
		[Description("God")]
		CS_STAT_GOD = 56,
		[Description("Overload")]
		CS_STAT_OVERLOAD = 57,
		[Description("Item Power")]
		CS_STAT_ITEM_POWER = 58,
		/// <summary>
		/// Values 59 to 98 and 118 to 139 have no member.
		/// </summary>
		[Description("Weapon Improvements")]
		CS_STAT_WEAP_IMP = 99,
		[Description("Resist Physical")]
		CS_STAT_RES_PHYS = 100,
		[Description("Resist Magic")]
		CS_STAT_RES_MAG = 101,
		[Description("Resist Fire")]
		CS_STAT_RES_FIRE = 102,
		[Description("Resist Electricity")]
		CS_STAT_RES_ELEC = 103,
		[Description("Resist Cold")]
		CS_STAT_RES_COLD = 104,
		[Description("Resist Confusion")]
		CS_STAT_RES_CONFUSE = 105,
		[Description("Resist Acid")]
		CS_STAT_RES_ACID = 106,
		[Description("Resist Drain")]
		CS_STAT_RES_DRAIN = 107,
		[Description("Resist Ghosthit")]
		CS_STAT_RES_GHOSTHIT = 108,
		[Description("Resist Poison")]
		CS_STAT_RES_POISON = 109,
		[Description("Resist Slow")]
		CS_STAT_RES_SLOW = 110,
		[Description("Resist Paralyze")]
		CS_STAT_RES_PARA = 111,
		[Description("Resist Turn Undead")]
		CS_STAT_RES_TURN_UNDEAD = 112,
		[Description("Resist Fear")]
		CS_STAT_RES_FEAR = 113,
		[Description("Resist Deplete")]
		CS_STAT_RES_DEPLETE = 114,
		[Description("Resist Death")]
		CS_STAT_RES_DEATH = 115,
		[Description("Resist Holy Word")]
		CS_STAT_RES_HOLYWORD = 116,
		[Description("Resist Blind")]
		CS_STAT_RES_BLIND = 117,
		/// <summary>
		/// ResistStart and ResistEnd repeat 100 and 117, so the resist range is inclusive at both
		/// ends and holds 18 stats. Their descriptions match those members, so a Description lookup
		/// agrees whichever name is returned.
		/// </summary>
		[Description("Resist Physical")]
		ResistStart = 100,
		[Description("Resist Blind")]
		ResistEnd = 117,
		/// <summary>
		/// A skill arrives as 140 plus its number, so skill 5 is 145, which has no member. Test for
		/// values of SkillInfo and up before looking up a name.
		/// </summary>
		[Description("Skill")]
		SkillInfo = 140,
	}
}
