/*
 * Carries general client preferences as bool properties: one for echoing toolbar and menu commands
 * as client messages, and several gameplay tweaks. Going by their descriptions, each tweak chooses
 * between the crossfire default behaviour and a reminder message when applying, dropping or
 * picking up items around containers. Every property follows one pattern: a private field with an
 * initializer, attributes for the property grid, and a setter that hands the field by ref to the
 * base page's UpdateSetting.
 */
using RenmeFen.DockClient.Core;
using System.ComponentModel;

namespace RenmeFen.DockClient.GameSettings
{
	[DefaultProperty(nameof(EchoToolbarCommands))]
	public class GameSettingsGeneral : Common.Settings.SettingsPage
	{
		public const string ID = "general";

		public override string SettingsDefaultGroupName => "Client Setup";

		public override string SettingsDefaultDisplayName => "General";

		/// <summary>
		/// Each initializer in this class equals its DefaultValue, so a new page reports every
		/// option at its default; change both together.
		/// </summary>
		private bool _EchoToolbarCommands = true;
		[DefaultValue(true),
			SortedCategoryAttribute("Game Panels", 1),
			DisplayName("Echo Toolbar Commands"),
			Description("Echo command messages from toolbar buttons and menus as a client message")]
		public bool EchoToolbarCommands
		{
			get => _EchoToolbarCommands;
			set => UpdateSetting(ref _EchoToolbarCommands, value);
		}

		private bool _ApplyItemsInOpenContainer = true;
		/// <summary>
		/// The four container tweaks and ClearRepeatAfterUserCommand share the "Gameplay Tweaks"
		/// category with sort number 2, while EchoToolbarCommands sits alone under "Game Panels"
		/// with 1.
		/// </summary>
		[DefaultValue(true),
			SortedCategoryAttribute("Gameplay Tweaks", 2),
			DisplayName("Apply Items In Open Container"),
			Description("Allows player to apply items directly from an open container (crossfire default). If disabled, a message will appear to remind the player to close the open container before applying.")]
		public bool ApplyItemsInOpenContainer
		{
			get => _ApplyItemsInOpenContainer;
			set => UpdateSetting(ref _ApplyItemsInOpenContainer, value);
		}

		private bool _EmptyContainersOnDrop = true;
		[DefaultValue(true),
			SortedCategoryAttribute("Gameplay Tweaks", 2),
			DisplayName("Empty Containers on Drop"),
			Description("Allows player to empty an readied or open container by dropping it (crossfire default). If disabled, a message will appear to remind the player to unapply the container before dropping.")]
		public bool EmptyContainersOnDrop
		{
			get => _EmptyContainersOnDrop;
			set => UpdateSetting(ref _EmptyContainersOnDrop, value);
		}

		private bool _PickupItemsIntoContainer = true;
		[DefaultValue(true),
			SortedCategoryAttribute("Gameplay Tweaks", 2),
			DisplayName("Pickup Items Into Container"),
			Description("Allows player to pick up an item from the ground with an open ground container, which unexpectedly puts the item into the open container instead of picking it p (crossfire default). If disabled, a message will appear to remind the player to close the container before picking up the item.")]
		public bool PickupItemsIntoContainer
		{
			get => _PickupItemsIntoContainer;
			set => UpdateSetting(ref _PickupItemsIntoContainer, value);
		}

		/// <summary>
		/// This is the only option on this page that starts false; the explicit false initializer
		/// equals the bool default and stays aligned with DefaultValue(false).
		/// </summary>
		private bool _DropItemsBesideOpenContainer = false;
		[DefaultValue(false),
			SortedCategoryAttribute("Gameplay Tweaks", 2),
			DisplayName("Drop Items Beside Container"),
			Description("Allows player to drop items beside an open container, which triggers a display bug for the open container. If disabled, a message will appear to remind the player to refresh the container contents.")]
		public bool DropItemsBesideOpenContainer
		{
			get => _DropItemsBesideOpenContainer;
			set => UpdateSetting(ref _DropItemsBesideOpenContainer, value);
		}

		private bool _ClearRepeatAfterUserCommand = true;
		/// <summary>
		/// The description ties this flag to a repeat value used for dimension door and
		/// pickup/drop; this class only stores the choice.
		/// </summary>
		[DefaultValue(true),
			SortedCategoryAttribute("Gameplay Tweaks", 2),
			DisplayName("Clear Repeat After User Command"),
			Description("Clears the repeat value after sending a user command. The repeat value is used for dimension door and pickup/drop.")]
		public bool ClearRepeatAfterUserCommand
		{
			get => _ClearRepeatAfterUserCommand;
			set => UpdateSetting(ref _ClearRepeatAfterUserCommand, value);
		}
	}
}
