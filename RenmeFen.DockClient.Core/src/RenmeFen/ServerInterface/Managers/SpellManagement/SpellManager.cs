using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using System.Collections.Generic;

namespace RenmeFen.ServerInterface.Managers.SpellManagement
{
	public class Spell : DataObject
	{
		private string _Name = string.Empty;
		private uint _Face;
		private short _Level, _Mana, _Grace, _Damage;

		/// <summary>
		/// Tag is the key and has no change notification. No update changes it.
		/// </summary>
		public uint Tag { get; set; }
		public string Name { get => _Name; set => SetProperty(ref _Name, value, nameof(Name)); }
		public uint Face { get => _Face; set => SetProperty(ref _Face, value, nameof(Face)); }
		public short Level { get => _Level; set => SetProperty(ref _Level, value, nameof(Level)); }
		public short Mana { get => _Mana; set => SetProperty(ref _Mana, value, nameof(Mana)); }
		public short Grace { get => _Grace; set => SetProperty(ref _Grace, value, nameof(Grace)); }
		public short Damage { get => _Damage; set => SetProperty(ref _Damage, value, nameof(Damage)); }
	}

	/// <summary>
	/// The spells the player knows (addspell, updspell, delspell), keyed by spell tag.
	/// </summary>
	public class SpellManager : DataListManager<uint, Spell, List<Spell>>
	{
		public SpellManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
			: base(Connection, Builder, Handler)
		{
			Handler.AddSpell += (s, e) => AddDataObject(e.Tag, new Spell()
			{
				Tag = e.Tag,
				Name = e.Name,
				Face = e.Face,
				Level = e.Level,
				Mana = e.Mana,
				Grace = e.Grace,
				Damage = e.Damage,
			});
			Handler.UpdSpell += Handler_UpdSpell;
			// delspell removes by the same tag that addspell stored under.
			Handler.DelSpell += (s, e) => RemoveDataObject(e.Tag);
		}

		protected override bool ClearDataOnConnectionDisconnect => true;
		protected override bool ClearDataOnNewPlayer => true;
		public override DataModificationTypes SupportedModificationTypes => base.SupportedModificationTypes |
			DataModificationTypes.Added | DataModificationTypes.Updated | DataModificationTypes.Removed;

		private void Handler_UpdSpell(object sender, UpdSpellEventArgs e)
		{
			// An updspell for a tag never added is dropped.
			if (!GetDataObject(e.Tag, out Spell spell, out int index))
				return;

			spell.BeginPropertiesChanged();
			// Only fields whose flag is set are copied. The parser leaves the others at zero, and
			// copying them would wipe the spell's values.
			if ((e.UpdateFlags & UpdateSpellTypes.Mana) != 0)
				spell.Mana = e.Mana;
			if ((e.UpdateFlags & UpdateSpellTypes.Grace) != 0)
				spell.Grace = e.Grace;
			if ((e.UpdateFlags & UpdateSpellTypes.Damage) != 0)
				spell.Damage = e.Damage;
			UpdateDataObject(spell, spell.EndPropertiesChanged());
		}
	}
}
