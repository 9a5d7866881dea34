using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using System;

namespace RenmeFen.ServerInterface.Managers.PlayerManagement
{
	/// <summary>
	/// Keeps the Player from the player and stats commands. The stats of one packet give one
	/// Updated event naming the changed properties.
	/// </summary>
	public class PlayerManager : DataObjectManager<Player>
	{
		/// <summary>
		/// True between BeginStats and EndStats, so all stats of one packet share one batch instead
		/// of giving one update each.
		/// </summary>
		private bool _InStats;

		public PlayerManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
			: base(Connection, Builder, Handler)
		{
			Handler.Player += Handler_Player;
			Handler.BeginStats += Handler_BeginStats;
			Handler.Stats += Handler_Stats;
			Handler.EndStats += Handler_EndStats;
		}

		public Player Player => DataObject;

		protected override bool ClearDataOnConnectionDisconnect => true;
		protected override bool ClearDataOnNewPlayer => true;

		private void Handler_Player(object sender, PlayerEventArgs e)
		{
			// The player command opens and closes its own batch, so tag, name and face give one
			// update.
			Player.BeginPropertiesChanged();
			Player.Tag = e.tag;
			// A missing name is stored as empty, so Name is never null.
			Player.Name = e.PlayerName ?? string.Empty;
			Player.Face = e.Face;
			EndUpdate();
		}

		private void Handler_BeginStats(object sender, EventArgs e)
		{
			_InStats = true;
			Player.BeginPropertiesChanged();
		}

		private void Handler_EndStats(object sender, EventArgs e)
		{
			_InStats = false;
			EndUpdate();
		}

		private void Handler_Stats(object sender, StatEventArgs e)
		{
			// A stat raised outside a stats packet opens and closes a batch of its own.
			if (!_InStats)
				Player.BeginPropertiesChanged();

			var p = Player;
			short v = e.ValueInt16;
			// Stat ids not listed here change nothing, but they still pass through the batch.
			switch (e.Stat)
			{
			case CharacterStats.CS_STAT_HP: p.Health = v; break;
			case CharacterStats.CS_STAT_MAXHP: p.MaxHealth = v; break;
			case CharacterStats.CS_STAT_SP: p.Mana = v; break;
			case CharacterStats.CS_STAT_MAXSP: p.MaxMana = v; break;
			case CharacterStats.CS_STAT_GRACE: p.Grace = v; break;
			case CharacterStats.CS_STAT_MAXGRACE: p.MaxGrace = v; break;
			case CharacterStats.CS_STAT_FOOD: p.Food = v; break;
			case CharacterStats.CS_STAT_STR: p.Strength = v; break;
			case CharacterStats.CS_STAT_DEX: p.Dexterity = v; break;
			case CharacterStats.CS_STAT_INT: p.Intellegence = v; break;
			case CharacterStats.CS_STAT_WIS: p.Wisdom = v; break;
			case CharacterStats.CS_STAT_CON: p.Constitution = v; break;
			case CharacterStats.CS_STAT_CHA: p.Charisma = v; break;
			case CharacterStats.CS_STAT_POW: p.Power = v; break;
			case CharacterStats.CS_STAT_BASE_STR: p.BaseStrength = v; break;
			case CharacterStats.CS_STAT_BASE_DEX: p.BaseDexterity = v; break;
			case CharacterStats.CS_STAT_BASE_INT: p.BaseIntellegence = v; break;
			case CharacterStats.CS_STAT_BASE_WIS: p.BaseWisdom = v; break;
			case CharacterStats.CS_STAT_BASE_CON: p.BaseConstitution = v; break;
			case CharacterStats.CS_STAT_BASE_CHA: p.BaseCharisma = v; break;
			case CharacterStats.CS_STAT_BASE_POW: p.BasePower = v; break;
			case CharacterStats.CS_STAT_RACE_STR: p.RaceStrength = v; break;
			case CharacterStats.CS_STAT_RACE_DEX: p.RaceDexterity = v; break;
			case CharacterStats.CS_STAT_RACE_INT: p.RaceIntellegence = v; break;
			case CharacterStats.CS_STAT_RACE_WIS: p.RaceWisdom = v; break;
			case CharacterStats.CS_STAT_RACE_CON: p.RaceConstitution = v; break;
			case CharacterStats.CS_STAT_RACE_CHA: p.RaceCharisma = v; break;
			case CharacterStats.CS_STAT_RACE_POW: p.RacePower = v; break;
			case CharacterStats.CS_STAT_APPLIED_STR: p.AppliedStrength = v; break;
			case CharacterStats.CS_STAT_APPLIED_DEX: p.AppliedDexterity = v; break;
			case CharacterStats.CS_STAT_APPLIED_INT: p.AppliedIntellegence = v; break;
			case CharacterStats.CS_STAT_APPLIED_WIS: p.AppliedWisdom = v; break;
			case CharacterStats.CS_STAT_APPLIED_CON: p.AppliedConstitution = v; break;
			case CharacterStats.CS_STAT_APPLIED_CHA: p.AppliedCharisma = v; break;
			case CharacterStats.CS_STAT_APPLIED_POW: p.AppliedPower = v; break;
			case CharacterStats.CS_STAT_LEVEL: p.Level = v; break;
			// The signed 64-bit value is reinterpreted as unsigned, so a set top bit gives a large
			// value rather than a negative one.
			case CharacterStats.CS_STAT_EXP64: p.Experience = (ulong)e.ValueInt64; break;
			case CharacterStats.CS_STAT_WC: p.WeaponClass = v; break;
			case CharacterStats.CS_STAT_AC: p.ArmourClass = v; break;
			case CharacterStats.CS_STAT_DAMAGE: p.Damage = v; break;
			// ValueFloat is the raw value divided by 100000, so raw 125000 gives 1.25 and Speed
			// 125.
			case CharacterStats.CS_STAT_SPEED: p.Speed = (int)Math.Round(e.ValueFloat * 100); break;
			case CharacterStats.CS_STAT_WEAP_SP: p.WeaponSpeed = (int)Math.Round(e.ValueFloat * 100); break;
			case CharacterStats.CS_STAT_ITEM_POWER: p.ItemPower = v; break;
			case CharacterStats.CS_STAT_GOLEM_HP: p.GolemHealth = v; break;
			case CharacterStats.CS_STAT_GOLEM_MAXHP: p.GolemMaxHealth = v; break;
			case CharacterStats.CS_STAT_FLAGS: p.StatFlags = (StatFlags)(ushort)v; break;
			case CharacterStats.CS_STAT_CHARFLAGS: p.CharacterFlags = (CharacterFlags)e.ValueInt32; break;
			case CharacterStats.CS_STAT_TITLE: p.Title = e.ValueString; break;
			case CharacterStats.CS_STAT_GOD: p.GodName = e.ValueString; break;
			case CharacterStats.CS_STAT_RANGE:
				// "Skill: lockpicking" gives RangeType "Skill" and Range "lockpicking".
				int colon = e.ValueString.IndexOf(':');
				// With no colon, RangeType is empty and colon + 1 is 0, so the whole trimmed text
				// goes to Range: "nothing" gives Range "nothing".
				p.RangeType = colon < 0 ? string.Empty : e.ValueString.Substring(0, colon);
				p.Range = e.ValueString.Substring(colon + 1).Trim();
				break;
			}

			if (!_InStats)
				EndUpdate();
		}
	}
}
