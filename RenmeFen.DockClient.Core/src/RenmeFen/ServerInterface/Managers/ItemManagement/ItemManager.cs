using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using System.Collections.Generic;
using System.Linq;

namespace RenmeFen.ServerInterface.Managers.ItemManagement
{
	/// <summary>
	/// Keeps the items the server shows: the player's inventory, the ground under the player and
	/// the contents of open containers (item2, upditem, delitem, delinv).
	/// </summary>
	public class ItemManager : DataListManager<uint, Item, List<Item>>
	{
		private uint _PlayerTag;

		public ItemManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
			: base(Connection, Builder, Handler)
		{
			Handler.Player += (s, e) => _PlayerTag = e.tag;
			Handler.Item2 += Handler_Item2;
			Handler.UpdItem += Handler_UpdItem;
			Handler.DelItem += (s, e) => RemoveItem(e.Tag);
			Handler.DelInv += Handler_DelInv;
		}

		protected override bool ClearDataOnConnectionDisconnect => true;
		protected override bool ClearDataOnNewPlayer => true;
		public override DataModificationTypes SupportedModificationTypes => base.SupportedModificationTypes |
			DataModificationTypes.Added | DataModificationTypes.Updated | DataModificationTypes.Removed;

		public bool HasOpenContainer => this.Any(x => x.IsOpen);

		public Item GetItemByTag(uint tag)
		{
			return GetDataObject(tag);
		}

		private void Handler_Item2(object sender, Item2EventArgs e)
		{
			StartMultiCommand();
			foreach (var data in e.Items)
			{
				bool exists = GetDataObject(data.Tag, out Item item, out int index);
				if (exists)
					item.BeginPropertiesChanged();
				else
					item = new Item() { Tag = data.Tag };

				item.LocationTag = data.Location;
				item.Flags = data.Flags;
				item.RawWeight = data.Weight;
				item.Face = data.Face;
				item.Name = data.Name;
				item.NamePlural = data.NamePlural;
				item.NumberOf = data.NumberOf;
				item.ClientType = data.ClientType;
				SetLocation(item);

				if (exists)
					UpdateDataObject(item, item.EndPropertiesChanged());
				else
					AddDataObject(item.Tag, item);
			}
			EndMultiCommand();
		}

		private void Handler_UpdItem(object sender, UpdItemEventArgs e)
		{
			if (!GetDataObject(e.Item.Tag, out Item item, out int index))
				return;

			var f = e.UpdateFlags;
			item.BeginPropertiesChanged();
			if ((f & UpdateItemTypes.Location) != 0)
				item.LocationTag = e.Item.Location;
			if ((f & UpdateItemTypes.Flags) != 0)
				item.Flags = e.Item.Flags;
			if ((f & UpdateItemTypes.Weight) != 0)
				item.RawWeight = e.Item.Weight;
			if ((f & UpdateItemTypes.Face) != 0)
				item.Face = e.Item.Face;
			if ((f & UpdateItemTypes.Name) != 0)
			{
				item.Name = e.Item.Name;
				item.NamePlural = e.Item.NamePlural;
			}
			if ((f & UpdateItemTypes.NumberOf) != 0)
				item.NumberOf = e.Item.NumberOf;
			SetLocation(item);
			UpdateDataObject(item, item.EndPropertiesChanged());
		}

		private void Handler_DelInv(object sender, DelInvEventArgs e)
		{
			StartMultiCommand();
			RemoveContents(e.Tag);
			EndMultiCommand();
		}

		private void RemoveItem(uint tag)
		{
			RemoveContents(tag);
			RemoveDataObject(tag);
		}

		/// <summary>
		/// Removes what the object holds (tag 0: the ground), and what those hold in turn. An open
		/// container on the ground keeps what it holds: the floor sent again lists the container,
		/// not its contents.
		/// </summary>
		private void RemoveContents(uint tag)
		{
			foreach (var item in this.Where(x => x.LocationTag == tag))
				if (tag == 0 && item.IsOpen)
					RemoveDataObject(item.Tag);
				else
					RemoveItem(item.Tag);
		}

		/// <summary>
		/// An item in a container takes the place of the container (carried or on the ground).
		/// </summary>
		private void SetLocation(Item item)
		{
			if (item.LocationTag == 0 || item.LocationTag == _PlayerTag)
			{
				item.Location = item.LocationTag == 0 ? ItemLocations.Ground : ItemLocations.Player;
				item.IsInContainer = false;
				return;
			}
			item.Location = GetItemByTag(item.LocationTag)?.Location ?? ItemLocations.Ground;
			item.IsInContainer = true;
		}
	}
}
