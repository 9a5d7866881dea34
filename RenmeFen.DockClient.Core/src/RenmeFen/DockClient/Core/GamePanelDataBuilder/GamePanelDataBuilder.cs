/*
 * Builds a ToolStrip of type T from a command group found by ID in a store that the subclass
 * supplies, and turns the group's sub-items into tool strip items recursively. Subclasses choose
 * which item control to create for groups, commands and custom entries. The virtual Setup methods
 * fill in text, image, tooltip and tag through SetupToolStripItem. Group and command references
 * are looked up in GameDataLoader.GameData and skipped when not found, while a null created
 * control aborts the whole build. When the Override properties are set they apply to every item of
 * their kind.
 */
using RenmeFen.DockClient.Data;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace RenmeFen.DockClient.Core.GamePanelDataBuilder
{
	/// <summary>
	/// T needs a parameterless constructor because the default CreateControl calls new T().
	/// </summary>
	public abstract class GamePanelDataBuilder<T> where T : ToolStrip, new()
	{
		protected abstract IEnumerable<GameCommandGroupBase> GameDataStore { get; }

		protected abstract ToolStripDropDownItem CreateGroupControl(GameCommandGroup commandGroup, Component parent);

		protected abstract ToolStripItem CreateCommandControl(GameCommand command, Component parent);

		protected abstract ToolStripItem CreateCustomControl(GameCommandCustom commandCustom, Component parent);

		/// <summary>
		/// Returns null for a blank ID, an unknown group, a null control, a failed build or a strip
		/// with no items; otherwise the caller gets the strip.
		/// </summary>
		public T BuildData(string GroupID)
		{
			if (string.IsNullOrWhiteSpace(GroupID))
				return null;

			// A null store makes the null-conditional yield null, so the method returns null
			// instead of throwing.
			var gameCommandGroupBase = GameDataStore?.FirstOrDefault(x => x.ID == GroupID);

			if (gameCommandGroupBase == null)
				return null;

			var ret = CreateControl(gameCommandGroupBase);

			if (ret == null)
				return null;

			// The default name uses typeof(T), not the created instance; for example T = ToolStrip
			// with ID "Main" gives "ToolStripMain".
			if (String.IsNullOrWhiteSpace(ret.Name))
				ret.Name = typeof(T).Name + gameCommandGroupBase.ID;

			if (!BuildDataInternal(gameCommandGroupBase.SubItems, ret, ret.Items))
			{
				ret.Dispose();
				return null;
			}

			// A group whose references all failed to resolve ends up here and is discarded.
			if (ret.Items.Count == 0)
			{
				ret.Dispose();
				return null;
			}

			return ret;
		}

		/// <summary>
		/// A non-null override image replaces the per-item image lookup. A display style of None
		/// (the default, 0) lets SetupToolStripItem pick the style from the text and image.
		/// </summary>
		public Image OverrideGroupImage { get; set; }
		public ToolStripItemDisplayStyle OverrideGroupDisplayStyle { get; set; }
		/// <summary>
		/// Handlers are attached to command items when they are built, so subscribers added after
		/// BuildData do not reach items that already exist.
		/// </summary>
		public event EventHandler CommandClick;

		protected virtual T CreateControl(GameCommandGroupBase gameCommandGroupBase)
		{
			return new T();
		}

		protected virtual ToolStripItem CreateSeperatorControl(GameCommandSeperator seperator, Component parent)
		{
			return new ToolStripSeparator() { Name = "tsSeparator" + seperator.ID };
		}

		/// <summary>
		/// The image is taken from the override first, then from GameResourceLoader by name, then
		/// from embedded resources; if none is found it stays null.
		/// </summary>
		protected virtual bool SetupGroupControl(GameCommandGroup commandGroup, Component parent, ToolStripDropDownItem toolStripDropDownItem)
		{
			var image = OverrideGroupImage;
			var displayStyle = OverrideGroupDisplayStyle;
			if (image == null && !String.IsNullOrWhiteSpace(commandGroup.Image))
			{
				image = GameResourceLoader.GetImage(commandGroup.Image);
				if (image == null)
					image = Core.Properties.Resources.ResourceManager.GetObject(commandGroup.Image) as Bitmap;
			}

			// The margin starts hidden. The group is set up before its children are built, so a
			// child that has an image turns the margin back on in SetupToolStripItem.
			if (toolStripDropDownItem.DropDown is ToolStripDropDownMenu ddm)
				ddm.ShowImageMargin = false;

			SetupToolStripItem(toolStripDropDownItem,
				parent,
				commandGroup.Title,
				commandGroup.ToolTip,
				image,
				commandGroup,
				displayStyle);
			return true;
		}

		public Image OverrideCommandImage { get; set; }
		public ToolStripItemDisplayStyle OverrideCommandDisplayStyle { get; set; }

		protected virtual bool SetupCommandControl(GameCommand command, Component parent, ToolStripItem toolStripItem)
		{
			var image = OverrideCommandImage;
			var displayStyle = OverrideCommandDisplayStyle;
			if (image == null && !String.IsNullOrWhiteSpace(command.Image))
			{
				image = GameResourceLoader.GetImage(command.Image);
				if (image == null)
					image = Core.Properties.Resources.ResourceManager.GetObject(command.Image) as Bitmap;
			}

			SetupToolStripItem(toolStripItem,
				parent,
				command.Title,
				command.ToolTip,
				image,
				command,
				displayStyle);

			// The tooltip set by SetupToolStripItem is replaced here. For example, CommandString
			// "look" with ToolTip "Look around" gives "\"look\" - Look around", and an empty
			// ToolTip gives "\"look\"".
			toolStripItem.AutoToolTip = false;
			if (String.IsNullOrWhiteSpace(command.ToolTip))
				toolStripItem.ToolTipText = String.Format("\"{0}\"", command.CommandString);
			else
				toolStripItem.ToolTipText = String.Format("\"{0}\" - {1}", command.CommandString, command.ToolTip);


			return true;
		}

		public Image OverrideCustomImage { get; set; }
		public ToolStripItemDisplayStyle OverrideCustomDisplayStyle { get; set; }

		/// <summary>
		/// The entry's own Title and ToolTip win over the custom arguments. The image comes from
		/// the override or the loaders, with customImage as the last fallback.
		/// </summary>
		protected virtual bool SetupCustomControl(GameCommandCustom commandCustom, Component parent, ToolStripItem toolStripItem, String customTitle, String customToolTip, Image customImage)
		{
			var image = OverrideCustomImage;
			var displayStyle = OverrideCustomDisplayStyle;
			if (image == null && !String.IsNullOrWhiteSpace(commandCustom.Image))
			{
				image = GameResourceLoader.GetImage(commandCustom.Image);
				if (image == null)
					image = Core.Properties.Resources.ResourceManager.GetObject(commandCustom.Image) as Bitmap;
			}

			// IsNullOrEmpty is used here, so a whitespace-only Title is still used as the title.
			var title = String.IsNullOrEmpty(commandCustom.Title) ? customTitle : commandCustom.Title;
			var toolTip = String.IsNullOrEmpty(commandCustom.ToolTip) ? customToolTip : commandCustom.ToolTip;

			if (image == null)
				image = customImage;

			SetupToolStripItem(toolStripItem,
				parent,
				title,
				toolTip,
				image,
				commandCustom,
				displayStyle);

			return true;
		}
		protected void SetupToolStripItem(ToolStripItem toolStripItem,
			Component parent,
			String text,
			String toolTip,
			Image image,
			Object tag,
			ToolStripItemDisplayStyle displayStyle)
		{
			toolStripItem.AutoToolTip = false;
			toolStripItem.Text = text;
			toolStripItem.Image = image;
			toolStripItem.Tag = tag;
			toolStripItem.ToolTipText = toolTip;
			// For example, text plus an image gives ImageAndText. With neither, the style stays
			// None and the item's existing DisplayStyle is left unchanged.
			if (displayStyle == ToolStripItemDisplayStyle.None)
			{
				if (!String.IsNullOrWhiteSpace(text) && image != null)
					displayStyle = ToolStripItemDisplayStyle.ImageAndText;
				else if (!String.IsNullOrWhiteSpace(text))
					displayStyle = ToolStripItemDisplayStyle.Text;
				else if (image != null)
					displayStyle = ToolStripItemDisplayStyle.Image;
			}

			if (displayStyle != ToolStripItemDisplayStyle.None)
				toolStripItem.DisplayStyle = displayStyle;

			if (image != null)
			{
				// The parent is the owning group item, so one child with an image shows the image
				// margin for the whole drop-down.
				if (parent is ToolStripDropDownItem ddi)
				{
					if (ddi.DropDown is ToolStripDropDownMenu ddm)
						ddm.ShowImageMargin = true;
				}
			}
		}

		/// <summary>
		/// Walks the items in order and recurses into groups. It returns false when a created
		/// control is null; entries of any other type are skipped.
		/// </summary>
		private bool BuildDataInternal(IEnumerable<GameCommandBase> gameCommands, Component itemsOwner, ToolStripItemCollection items)
		{
			foreach (var gameCommand in gameCommands)
			{
				if (gameCommand == null)
					continue;

				if (gameCommand is GameGroupRef || gameCommand is GameCommandGroup)
				{
					var commandGroup = gameCommand as GameCommandGroup;
					if (commandGroup == null)
					{
						var groupref = gameCommand as GameGroupRef;
						if (groupref == null)
							return false;

						// References are looked up in GameDataLoader.GameData.CommandGroups, not
						// in GameDataStore.
						commandGroup = GameDataLoader.GameData.CommandGroups.FirstOrDefault(x => x.ID == groupref.ID);

						if (commandGroup == null)
							continue;
					}

					var groupControl = CreateGroupControl(commandGroup, itemsOwner);
					if (groupControl == null)
						return false;

					if (!SetupGroupControl(commandGroup, itemsOwner, groupControl))
					{
						groupControl.Dispose();
						continue;
					}

					// The group is added before its children are built, and each child receives
					// the group as its parent.
					items.Add(groupControl);

					if (!BuildDataInternal(commandGroup.SubItems, groupControl, groupControl.DropDownItems))
						return false;
				}
				else if (gameCommand is GameCommandRef || gameCommand is GameCommand )
				{
					var command = gameCommand as GameCommand;
					if (command == null)
					{
						var commandref = gameCommand as GameCommandRef;
						if (commandref == null)
							return false;

						command = GameDataLoader.GameData.Commands.FirstOrDefault(x => x.ID == commandref.ID);

						if (command == null)
							continue;
					}

					var commandControl = CreateCommandControl(command, itemsOwner);
					if (commandControl == null)
						return false;

					if (!SetupCommandControl(command, itemsOwner, commandControl))
						commandControl.Dispose();
					else
					{
						if (CommandClick != null)
							commandControl.Click += CommandClick;

						items.Add(commandControl);
					}

				}
				else if (gameCommand is GameCommandCustom commandCustom)
				{
					var itemControl = CreateCustomControl(commandCustom, itemsOwner);
					if (itemControl == null)
						return false;

					// Nulls are passed, so a custom entry uses only its own title, tooltip and
					// image.
					if (!SetupCustomControl(commandCustom, itemsOwner, itemControl, null, null, null))
						itemControl.Dispose();
					else
						items.Add(itemControl);
				}
				else if (gameCommand is GameCommandSeperator seperator)
				{
					// Separators skip the Setup step and are named "tsSeparator" plus their ID.
					var itemControl = CreateSeperatorControl(seperator, itemsOwner);
					if (itemControl == null)
						return false;

					items.Add(itemControl);
				}
			}

			return true;
		}
	}
}
