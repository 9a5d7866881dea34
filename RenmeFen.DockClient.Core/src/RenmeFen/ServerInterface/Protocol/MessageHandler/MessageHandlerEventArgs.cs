using RenmeFen.ServerInterface.Definitions.NewClient;
using System;
using System.Collections.Generic;

namespace RenmeFen.ServerInterface.Protocol.MessageHandler
{
	/// <summary>
	/// player: tag 0 (or a new instance) means no character.
	/// </summary>
	public class PlayerEventArgs : Network.MessageHandler.PlayerEventArgs
	{
	}

	public class FailureEventArgs : EventArgs
	{
		public string ProtocolCommand { get; set; }
		public string FailureString { get; set; }
	}

	public class QueryEventArgs : EventArgs
	{
		public int Flags { get; set; }
		public string QueryText { get; set; }
	}

	/// <summary>
	/// One stats entry. Skills (Stat 140 and up) carry SkillLevel and the 64 bit experience in ValueInt64.
	/// </summary>
	public class StatEventArgs : EventArgs
	{
		public CharacterStats Stat { get; set; }
		public short ValueInt16 { get; set; }
		public int ValueInt32 { get; set; }
		public long ValueInt64 { get; set; }
		/// <summary>Speed/weapon speed/overload divided by FLOAT_MULTI, else the integer value.</summary>
		public float ValueFloat { get; set; }
		public string ValueString { get; set; }
		public byte SkillLevel { get; set; }
		public string ValueAsString { get; set; }
	}

	/// <summary>
	/// One event per character of an accountplayers list; an empty list gives one event with PlayerCount 0.
	/// </summary>
	public class AccountPlayerEventArgs : EventArgs
	{
		public int PlayerNumber { get; set; }
		public int PlayerCount { get; set; }
		public string PlayerName { get; set; } = string.Empty;
		public string PlayerClass { get; set; } = string.Empty;
		public string PlayerRace { get; set; } = string.Empty;
		public int PlayerLevel { get; set; }
	}

	/// <summary>
	/// replyinfo: Data holds the bytes after the info type and its separating space (maybe binary).
	/// </summary>
	public class ReplyInfoEventArgs : EventArgs
	{
		public string InfoType { get; set; }
		public byte[] Data { get; set; }
		public string DataString => System.Text.Encoding.UTF8.GetString(Data);
	}

	public class ComCEventArgs : EventArgs
	{
		public ushort Packet { get; set; }
		public uint Time { get; set; }
	}

	public class PickupEventArgs : EventArgs
	{
		public uint Flags { get; set; }
	}

	/// <summary>
	/// magicmap: MapData has Width*Height bytes, row by row; low nibble colour (NewDrawInfo), 0x40 wall.
	/// </summary>
	public class MagicMapEventArgs : EventArgs
	{
		public int Width { get; set; }
		public int Height { get; set; }
		public int PlayerX { get; set; }
		public int PlayerY { get; set; }
		public byte[] MapData { get; set; }
	}

	public class Image2EventArgs : EventArgs
	{
		public uint ImageFace { get; set; }
		public byte ImageFaceSet { get; set; }
		public byte[] ImageData { get; set; }
	}

	public class Face2EventArgs : EventArgs
	{
		public uint Face { get; set; }
		public byte FaceSet { get; set; }
		public uint Checksum { get; set; }
		public string Name { get; set; }
	}

	public class SoundEventArgs : EventArgs
	{
		public sbyte X { get; set; }
		public sbyte Y { get; set; }
		public byte Direction { get; set; }
		public byte Volume { get; set; }
		public byte SoundType { get; set; }
		public string Action { get; set; }
		public string Name { get; set; }
	}

	public class MusicEventArgs : EventArgs
	{
		public string Song { get; set; }
	}

	/// <summary>
	/// One item of an item2 packet (the fields item2 and upditem share).
	/// </summary>
	public class ItemData
	{
		public uint Location { get; set; }
		public uint Tag { get; set; }
		public ItemFlags Flags { get; set; }
		/// <summary>Grams, for one of the items; -1 = no weight.</summary>
		public int Weight { get; set; }
		public uint Face { get; set; }
		public string Name { get; set; }
		public string NamePlural { get; set; }
		public ushort Animation { get; set; }
		public byte AnimationSpeed { get; set; }
		public uint NumberOf { get; set; }
		public ushort ClientType { get; set; }
	}

	public class Item2EventArgs : EventArgs
	{
		public uint Location { get; set; }
		public List<ItemData> Items { get; } = new List<ItemData>();
	}

	/// <summary>
	/// upditem: only the fields named in UpdateFlags are set in Item (Tag always).
	/// </summary>
	public class UpdItemEventArgs : EventArgs
	{
		public UpdateItemTypes UpdateFlags { get; set; }
		public ItemData Item { get; set; }
	}

	public class DelItemEventArgs : EventArgs
	{
		public uint Tag { get; set; }
	}

	/// <summary>
	/// delinv: the contents of Tag are gone; tag 0 is the ground the player stands on.
	/// </summary>
	public class DelInvEventArgs : EventArgs
	{
		public uint Tag { get; set; }
	}

	public class AddSpellEventArgs : EventArgs
	{
		public uint Tag { get; set; }
		public short Level { get; set; }
		public short CastingTime { get; set; }
		public short Mana { get; set; }
		public short Grace { get; set; }
		public short Damage { get; set; }
		public byte Skill { get; set; }
		public uint Path { get; set; }
		public uint Face { get; set; }
		public string Name { get; set; }
		public string Description { get; set; }
		public byte Usage { get; set; }
		public string Requirements { get; set; } = string.Empty;
	}

	/// <summary>
	/// updspell: only the values named in UpdateFlags are set.
	/// </summary>
	public class UpdSpellEventArgs : EventArgs
	{
		public UpdateSpellTypes UpdateFlags { get; set; }
		public uint Tag { get; set; }
		public short Mana { get; set; }
		public short Grace { get; set; }
		public short Damage { get; set; }
	}

	public class DelSpellEventArgs : EventArgs
	{
		public uint Tag { get; set; }
	}

	public class AddQuestEventArgs : EventArgs
	{
		public uint Code { get; set; }
		public string Title { get; set; }
		public uint Face { get; set; }
		public byte Replay { get; set; }
		public uint Parent { get; set; }
		public byte End { get; set; }
		public string Step { get; set; }
	}

	public class UpdQuestEventArgs : EventArgs
	{
		public uint Code { get; set; }
		public byte End { get; set; }
		public string Step { get; set; }
	}

	public class AddKnowledgeEventArgs : EventArgs
	{
		public uint Code { get; set; }
		public string Type { get; set; }
		public string Title { get; set; }
		public uint Face { get; set; }
	}

	/// <summary>
	/// One map2 layer update (layer 0-9). Face 0 clears the layer.
	/// </summary>
	public class Map2Layer
	{
		public int Layer { get; set; }
		public uint Face { get; set; }
		public bool IsAnimation { get; set; }
		/// <summary>0 normal, 1 randomize, 2 synchronize.</summary>
		public int AnimationType { get; set; }
		public byte AnimationSpeed { get; set; }
		public byte SmoothLevel { get; set; }
	}

	/// <summary>
	/// One map2 coordinate (MAP2_COORD_OFFSET already removed, so 0,0 is the view's top left).
	/// Clear is applied before Darkness and Layers.
	/// </summary>
	public class Map2Cell
	{
		public int X { get; set; }
		public int Y { get; set; }
		public bool Clear { get; set; }
		/// <summary>Light level 0-255, null when not sent.</summary>
		public byte? Darkness { get; set; }
		public List<Map2Layer> Layers { get; } = new List<Map2Layer>();
	}

	/// <summary>
	/// map2: an optional scroll (ScrollX/ScrollY, applied first) and the updated cells in order.
	/// </summary>
	public class Map2EventArgs : EventArgs
	{
		public int ScrollX { get; set; }
		public int ScrollY { get; set; }
		public List<Map2Cell> Cells { get; } = new List<Map2Cell>();
	}
}
