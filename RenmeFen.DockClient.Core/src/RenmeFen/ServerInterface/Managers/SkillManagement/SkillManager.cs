using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using System.Collections.Generic;

namespace RenmeFen.ServerInterface.Managers.SkillManagement
{
	/// <summary>
	/// One known skill: its stats id (the key of InfoManager.Skills), level and experience.
	/// </summary>
	public class Skill : DataObject
	{
		private int _SkillID;
		private byte _Level;
		private ulong _Value;
		private ulong _OldValue;

		public int SkillID { get => _SkillID; set => SetProperty(ref _SkillID, value, nameof(SkillID)); }
		public byte Level { get => _Level; set => SetProperty(ref _Level, value, nameof(Level)); }
		/// <summary>Experience in the skill.</summary>
		public ulong Value { get => _Value; set => SetProperty(ref _Value, value, nameof(Value)); }
		/// <summary>Experience before the last update.</summary>
		public ulong OldValue { get => _OldValue; set => SetProperty(ref _OldValue, value, nameof(OldValue)); }
	}

	/// <summary>
	/// Skills arrive as stats entries from CS_STAT_SKILLINFO (140) on; the first one of a skill
	/// adds it, later ones update it.
	/// </summary>
	public class SkillManager : DataListManager<int, Skill, List<Skill>>
	{
		public SkillManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
			: base(Connection, Builder, Handler)
		{
			Handler.Stats += Handler_Stats;
		}

		protected override bool ClearDataOnConnectionDisconnect => true;
		protected override bool ClearDataOnNewPlayer => true;
		public override DataModificationTypes SupportedModificationTypes => base.SupportedModificationTypes |
			DataModificationTypes.Added | DataModificationTypes.Updated;

		private void Handler_Stats(object sender, StatEventArgs e)
		{
			if (e.Stat < CharacterStats.SkillInfo)
				return;

			int id = (int)e.Stat;
			ulong value = (ulong)e.ValueInt64;
			if (GetDataObject(id, out Skill skill, out int index))
			{
				skill.BeginPropertiesChanged();
				skill.OldValue = skill.Value;
				skill.Level = e.SkillLevel;
				skill.Value = value;
				UpdateDataObject(skill, skill.EndPropertiesChanged());
			}
			else
			{
				AddDataObject(id, new Skill() { SkillID = id, Level = e.SkillLevel, Value = value, OldValue = value });
			}
		}
	}
}
