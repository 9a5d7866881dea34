using System;
using System.ComponentModel;

namespace RenmeFen.ServerInterface.Definitions.NewClient
{
	/// <summary>
	/// MSG_TYPE_* of drawextinfo; Client (20) is the client's own messages and the highest.
	/// </summary>
	public enum MsgTypes
	{
		Book = 1,
		Card = 2,
		Paper = 3,
		Sign = 4,
		Monument = 5,
		Dialog = 6,
		MOTD = 7,
		Admin = 8,
		Shop = 9,
		Command = 10,
		Attribute = 11,
		Skill = 12,
		Apply = 13,
		Attack = 14,
		Communication = 15,
		Spell = 16,
		Item = 17,
		Misc = 18,
		Victim = 19,
		Client = 20,
	}

	public enum MsgSubTypeAdmin
	{
		Rules = 1,
		News = 2,
		Player = 3,
		DM = 4,
		Hiscore = 5,
	}

	public enum MsgSubTypeCommand
	{
		Who = 1,
		Debug = 10,
		Error = 11,
		Success = 12,
	}

	public enum MsgSubTypeCommunication
	{
		Say = 2,
		Me = 3,
		Tell = 4,
		Emote = 5,
		Party = 6,
		Shout = 7,
		Chat = 8,
	}

	/// <summary>
	/// Subtypes of MsgTypes.Client; NoteBook and Statistic (= Skills) are this client's own.
	/// </summary>
	public enum MsgSubTypeClient
	{
		Server = 2,
		Command = 3,
		Notice = 6,
		NoteBook = 10,
		Statistic = 11,
		Skills = 11,
	}

	/// <summary>
	/// NDI_* colours (low nibble of the drawextinfo colour and of magicmap cells).
	/// </summary>
	public enum NewDrawInfo
	{
		Black = 0,
		White = 1,
		Navy = 2,
		Red = 3,
		Orange = 4,
		Blue = 5,
		DarkOrange = 6,
		Green = 7,
		LightGreen = 8,
		Grey = 9,
		Brown = 10,
		Gold = 11,
		Tan = 12,
	}

	/// <summary>
	/// CS_QUERY_* flags of the query command.
	/// </summary>
	[Flags]
	public enum QueryFlags
	{
		ServerSync = 1,
		Once = 2,
		Hidden = 4,
	}

	/// <summary>
	/// SF_* bits of CS_STAT_FLAGS.
	/// </summary>
	[Flags]
	public enum StatFlags
	{
		None = 0,
		[Description("Fire On")]
		FireOn = 0x01,
		[Description("Run On")]
		RunOn = 0x02,
		Blind = 0x04,
		[Description("X-Ray")]
		XRays = 0x08,
		Invisible = 0x10,
	}

	/// <summary>
	/// CF_* bits of CS_STAT_CHARACTER_FLAGS.
	/// </summary>
	[Flags]
	public enum CharacterFlags
	{
		None = 0,
		Hostile = 0x0001,
		[Description("X-Ray")]
		XRay = 0x0002,
		Blind = 0x0004,
		Confused = 0x0008,
		Poisoned = 0x0010,
		Hungry = 0x0020,
		Starving = 0x0040,
		Paralyzed = 0x0080,
		Wizard = 0x0100,
	}

	/// <summary>
	/// F_* item flags of item2/upditem; the low nibble (AppliedMask) holds how the item is applied.
	/// </summary>
	[Flags]
	public enum ItemFlags : uint
	{
		None = 0,
		AppliedMask = 0x000F,
		Unidentified = 0x0010,
		Read = 0x0020,
		Blessed = 0x0100,
		Unpaid = 0x0200,
		Magic = 0x0400,
		Cursed = 0x0800,
		Damned = 0x1000,
		Open = 0x2000,
		NoPick = 0x4000,
		Locked = 0x8000,
	}

	/// <summary>
	/// UPD_* bits of upditem, in the order the values follow.
	/// </summary>
	[Flags]
	public enum UpdateItemTypes : byte
	{
		Location = 0x01,
		Flags = 0x02,
		Weight = 0x04,
		Face = 0x08,
		Name = 0x10,
		Animation = 0x20,
		AnimationSpeed = 0x40,
		NumberOf = 0x80,
	}

	/// <summary>
	/// UPD_SP_* bits of updspell.
	/// </summary>
	[Flags]
	public enum UpdateSpellTypes : byte
	{
		Mana = 0x01,
		Grace = 0x02,
		Damage = 0x04,
	}
}
