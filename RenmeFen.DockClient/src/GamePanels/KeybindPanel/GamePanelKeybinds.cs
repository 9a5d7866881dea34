/*
 * Lists every binding held by the game instance's keybind manager and lets the user add, edit,
 * delete, send and drop commands onto them. Rows are rebuilt from the binding store on load, on a
 * player clear and when the manager raises KeybindsChanged. Other edits change the store and the
 * affected row directly, then save only the locations involved. Default bindings are never
 * changed: edit, delete and drop look for a Character or Global binding with the same key and
 * modifier, and otherwise offer a new Global override. Three local bind commands, registered per
 * game instance, lead into the same add dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.DragDrop;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.GameSettings;
using RenmeFen.DockClient.Core.Keybinding;
using RenmeFen.DockClient.Core.Managers;
using RenmeFen.DockClient.Properties;

using Common.WinForms;
using Common.WinForms.ListViewDisplayHelper;

using TheBlackRoom.Core.Extensions;
using TheBlackRoom.WinForms.Extensions;

namespace RenmeFen.DockClient.GamePanels.KeybindPanel
{
	[Export(typeof(GamePanelBase))]	//Export as a GamePanelBase
	public partial class GamePanelKeybinds : GamePanelBase
	{
		#region Local Commands

		/// <summary>
		/// Names of the local commands registered with each game instance's user command manager;
		/// LocalCommandHandler switches on these same constants, so renaming one changes the typed
		/// command and keeps the handler in step.
		/// </summary>
		private const string LocalCommand_Bind = "bind";
		private const string LocalCommand_BindGlobal = "bind_global";
		private const string LocalCommand_BindCharacter = "bind_character";

		#endregion

		#region Private members

		/// <summary>
		/// List View display helper/extender
		/// </summary>
		private ListViewDisplayHelper listViewHelper;

		/// <summary>
		/// Game settings theme - List View theme helper
		/// </summary>
		private GameSettingsThemeListViewThemeHelper listViewThemeHelper;

		#endregion

		/// <summary>
		/// The designer controls are built before anything touches lvKeybinds. SetupListViewHelper
		/// must run after listViewHelper is created, because it adds every sorter and grouper to
		/// that helper.
		/// </summary>
		public GamePanelKeybinds() : base()
		{
			InitializeComponent();

			this.GameInstanceChanged += GamePanel_GameInstanceChanged;

			//Set common settings
			this.lvKeybinds.SetDoubleBuffered(true);
			this.lvKeybinds.ShowItemToolTips = false;	//Override Tool Tips setting, set by Layout code

			this.listViewHelper = new ListViewDisplayHelper(this.lvKeybinds);
			this.listViewThemeHelper = new GameSettingsThemeListViewThemeHelper(this.lvKeybinds);

			SetupListViewHelper();
		}

		#region GamePanel overrides/events

		/// <summary>
		/// Icon and display style used for this panel's entry in the tool menu and tool bar.
		/// </summary>
		public override Image ToolMenuImage { get { return Resources.ToggleOfficeKeyboardScheme_16x; } }
		public override ToolStripItemDisplayStyle ToolBarDisplayStyle { get { return ToolStripItemDisplayStyle.ImageAndText; } }

		/// <summary>
		/// Keeps subscriptions in step with the attached game instance. Adding hooks
		/// KeybindsChanged and registers the three bind commands, and Removing undoes the same set.
		/// An instance that is swapped out therefore no longer refreshes this list or routes bind
		/// commands here.
		/// </summary>
		private void GamePanel_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
		{
			switch (e.Type)
			{
				case ChangeTypes.Adding:
					e.Instance.KeybindManager.KeybindsChanged += KeybindManager_KeybindsChanged;

					// All three commands share LocalCommandHandler, which tells them apart by the
					// command name.
					e.Instance.UserCommandManager.RegisterLocalCommand(LocalCommand_Bind,
						LocalCommandHandler,
						"Adds a keybind");
					e.Instance.UserCommandManager.RegisterLocalCommand(LocalCommand_BindGlobal,
						LocalCommandHandler,
						"Adds a global keybind");
					e.Instance.UserCommandManager.RegisterLocalCommand(LocalCommand_BindCharacter,
						LocalCommandHandler,
						"Adds a character keybind");

					break;

				case ChangeTypes.Removing:
					e.Instance.KeybindManager.KeybindsChanged -= KeybindManager_KeybindsChanged;

					e.Instance.UserCommandManager.UnregisterLocalCommand(LocalCommand_Bind);
					e.Instance.UserCommandManager.UnregisterLocalCommand(LocalCommand_BindGlobal);
					e.Instance.UserCommandManager.UnregisterLocalCommand(LocalCommand_BindCharacter);
					break;
			}
		}

		/// <summary>
		/// Only a player clear rebuilds the list; other clear types leave the rows as they are.
		/// </summary>
		protected override void ClearGamePanel(ClearTypeFlags ClearTypes)
		{
			if (ClearTypes.HasFlag(ClearTypeFlags.Player))
			{
				PopulateData();
			}
		}

		/// <summary>
		/// Commands with empty or whitespace parameters are ignored; otherwise the parameters
		/// become the command text of a new binding, and the dialog opens with promptKey set. For
		/// example 'bind_global say hello' opens the dialog with Command 'say hello' and location
		/// Global. Plain 'bind' starts at Default and leaves the choice of location to the dialog.
		/// </summary>
		private void LocalCommandHandler(string Command, string CommandParameters)
		{
			//Allow the user to add keybinds
			switch (Command)
			{
				case LocalCommand_Bind:
					if (!String.IsNullOrWhiteSpace(CommandParameters))
						AddNewKeybind(CommandParameters, true);
					break;

				case LocalCommand_BindGlobal:
					if (!String.IsNullOrWhiteSpace(CommandParameters))
						AddNewKeybind(CommandParameters, KeybindManager.KeybindLocations.Global, true);
					break;

				case LocalCommand_BindCharacter:
					if (!String.IsNullOrWhiteSpace(CommandParameters))
						AddNewKeybind(CommandParameters, KeybindManager.KeybindLocations.Character, true);
					break;
			}
		}

		/// <summary>
		/// Any change reported by the manager triggers a full rebuild, run through the UIThread
		/// extension rather than touching lvKeybinds directly from the event handler.
		/// </summary>
		private void KeybindManager_KeybindsChanged(object sender, KeybindsChangedEventArgs e)
		{
			this.UIThread(delegate
			{
				PopulateData();
			});
		}

		private void GamePanelKeybinds_Load(object sender, EventArgs e)
		{
			PopulateData();
		}

		/// <summary>
		/// The last column is re-fitted through AutoResizeLastColumn on every resize of the panel.
		/// </summary>
		private void GamePanelKeybinds_SizeChanged(object sender, EventArgs e)
		{
			this.lvKeybinds.AutoResizeLastColumn();
		}

		private void lvKeybinds_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			//Edit selected
			EditSelectedKeybind();
		}

		private void btnEdit_Click(object sender, EventArgs e)
		{
			EditSelectedKeybind();
		}

		private void btnDelete_Click(object sender, EventArgs e)
		{
			DeleteSelectedKeybind();
		}

		private void btnAddGlobal_Click(object sender, EventArgs e)
		{
			AddNewKeybind(KeybindManager.KeybindLocations.Global);
		}

		private void btnAddCharacter_Click(object sender, EventArgs e)
		{
			AddNewKeybind(KeybindManager.KeybindLocations.Character);
		}

		/// <summary>
		/// The context menu is suppressed when no row is selected, so its Edit, Delete and Send
		/// items only open with a selection to act on.
		/// </summary>
		private void cmsActions_Opening(object sender, CancelEventArgs e)
		{
			if (lvKeybinds.SelectedItems.Count == 0) e.Cancel = true;
		}

		private void editToolStripMenuItem_Click(object sender, EventArgs e)
		{
			EditSelectedKeybind();
		}

		private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
		{
			DeleteSelectedKeybind();
		}

		private void sendToolStripMenuItem_Click(object sender, EventArgs e)
		{
			SendSelectedKeybind();
		}

		#endregion

		#region ListView methods

		/// <summary>
		/// Clears and refills the list from the binding store. Locations are taken in key order,
		/// and every KeyBind in a location becomes one row tagged with that location, with one
		/// italic font shared by all rows. BeginUpdate and EndUpdate bracket the whole rebuild, so
		/// the list redraws once.
		/// </summary>
		private void PopulateData()
		{
			this.lvKeybinds.BeginUpdate();
			this.lvKeybinds.Items.Clear();

			//Preload font
			var italicFont = new Font(this.lvKeybinds.Font, FontStyle.Italic);

            //Populate ListView with binds
            foreach (var item in gameInstance.KeybindManager.BindingStore.OrderBy(x => x.Key))
            {
				//Add to ListBox first
				foreach (var itemKeybind in item.Value.KeyBindings)
				{
					// Each row is grouped as soon as it is added, so the grouping matches the
					// helper's current grouper.
					var lvi = KeybindListViewTagContent.CreateListViewItem(item.Key, itemKeybind, italicFont);
					this.lvKeybinds.Items.Add(lvi);

					listViewHelper.SetItemGroup(lvi);
				}
			}
			
			//Size columns
			lvKeybinds.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.HeaderSize);
			// The first column is sized to its header and then to its content; the second call
			// sets the final width.
			lvKeybinds.AutoResizeColumn(0, ColumnHeaderAutoResizeStyle.ColumnContent);
			lvKeybinds.AutoResizeLastColumn();
			// Sorting after the fill applies whatever sorter is currently set on the list view.
			this.lvKeybinds.Sort();

			this.lvKeybinds.EndUpdate();
		}

		#region Local/User commands

		/// <summary>
		/// Edits the first selected row. A default binding is not edited in place. If a Character
		/// or Global binding already uses the same key and modifier, the user is told to edit that
		/// one. Otherwise the add dialog opens with the default's values and location Global, so
		/// accepting it creates a new override and leaves the default untouched.
		/// </summary>
		private void EditSelectedKeybind()
		{
			//Handle no selection
			if (lvKeybinds.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, "Please select a binding to edit", Program.Name,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			var lvi = lvKeybinds.SelectedItems[0];
			// Rows whose Tag is not KeybindListViewTagContent are ignored without a message.
			if (!(lvi.Tag is KeybindListViewTagContent content)) return;

			//Default keybinds can't be edited, only overridden
			if (content.Location == KeybindManager.KeybindLocations.Default)
			{
				// Character is checked before Global, so when both override the same key and
				// modifier the message names Character.
				foreach (var bindLocation in new KeybindManager.KeybindLocations[] { KeybindManager.KeybindLocations.Character, KeybindManager.KeybindLocations.Global })
				{
					if (gameInstance.KeybindManager.BindingStore[bindLocation].KeyBindings.Any(x => x.Key == content.Keybind.Key && x.Modifier == content.Keybind.Modifier))
					{
						MessageBox.Show(this, $"The selected default keybind is already overridden by a {bindLocation.GetDescription()} keybind, please select and edit that binding instead", Program.Name,
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
				}

				//Update to a global keybind
				AddNewKeybind(content.Keybind.Key, content.Keybind.Modifier, content.Keybind.EditMode, content.Keybind.Command, KeybindManager.KeybindLocations.Global);
				return;
			}

			//Edit the keybind
			using (var frmEdit = new FormEditKeybinds() {
				Key = content.Keybind.Key,
				Modifier = content.Keybind.Modifier,
				EditMode = content.Keybind.EditMode,
				Command = content.Keybind.Command,
				BindLocation = content.Location,
				ValidPlayer = gameInstance?.ValidPlayer ?? true,
				Font = gsThemeWindow.Font,
				BackColor = gsThemeWindow.BackgroundColour,
				ForeColor = gsThemeWindow.ForegroundColour,
				ButtonColor = gsThemeWindow.ButtonBackgroundColour
			})
			{
				// Cancelling the dialog leaves the binding, the row and the saved files unchanged.
				if (frmEdit.ShowDialog(this) == DialogResult.OK)
				{
					// The old location is captured before content.Location is overwritten, because
					// it is needed both to move the binding and to save the location it left.
					var oldLocation = content.Location;
					var newLocation = frmEdit.BindLocation;

					//Update member values
					content.Location = newLocation;
					content.Keybind.Key = frmEdit.Key;
					content.Keybind.Modifier = frmEdit.Modifier;
					content.Keybind.EditMode = frmEdit.EditMode;
					content.Keybind.Command = frmEdit.Command;

					//Move if needed
					if (oldLocation != newLocation) {
						// The KeyBind object is changed in place, so a move is a Remove from the
						// old location's list and an Add to the new one. For example, changing
						// Character to Global removes it from the Character list, appends it to
						// the Global list, and both locations are saved below.
						gameInstance.KeybindManager.BindingStore[oldLocation].KeyBindings.Remove(content.Keybind);
						gameInstance.KeybindManager.BindingStore[newLocation].KeyBindings.Add(content.Keybind);
					}

					//Update UI
					content.UpdateListViewItem(lvi);
					listViewHelper.SetItemGroup(lvi);
					this.lvKeybinds.Sort();

					lvi.Selected = true;
					lvi.EnsureVisible();

					//Save
					if (!gameInstance.KeybindManager.SaveBindings(newLocation)) MessageBox.Show(this, "Failed to save " + newLocation.ToString() + " bindings", Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
					// The new location is saved first, and the old one only when the binding
					// moved. A failed save is reported, but the in-memory change is kept.
					if (oldLocation != newLocation && !gameInstance.KeybindManager.SaveBindings(oldLocation)) MessageBox.Show(this, "Failed to save " + oldLocation.ToString() + " bindings", Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// These overloads start from the default key and modifier with edit mode off. The
		/// command-only form starts at location Default and the location-only form with an empty
		/// command; the user can change any of these in the dialog.
		/// </summary>
		private void AddNewKeybind(string command, bool promptKey = false) => AddNewKeybind(default(GameKeys), default(GameKeyModifiers), false, command, KeybindManager.KeybindLocations.Default, promptKey);
		private void AddNewKeybind(KeybindManager.KeybindLocations location, bool promptKey = false) => AddNewKeybind(default(GameKeys), default(GameKeyModifiers), false, string.Empty, location, promptKey);
		private void AddNewKeybind(string command, KeybindManager.KeybindLocations location, bool promptKey = false) => AddNewKeybind(default(GameKeys), default(GameKeyModifiers), false, command, location, promptKey);

		/// <summary>
		/// Opens the edit dialog seeded with the given values and, only on OK, builds a new KeyBind
		/// from the dialog's result. It is added to the store list for the location the dialog
		/// returns, then its row is inserted and selected, and that location is saved. ValidPlayer
		/// falls back to true when there is no game instance.
		/// </summary>
		private void AddNewKeybind(GameKeys key, GameKeyModifiers modifier, bool editMode, string command, KeybindManager.KeybindLocations location, bool promptKey = false)
		{
			//Edit the keybind
			using (var frmEdit = new FormEditKeybinds() {
				Key = key,
				Modifier = modifier,
				EditMode = editMode,
				Command = command,
				BindLocation = location,
				ValidPlayer = gameInstance?.ValidPlayer ?? true,
				Font = gsThemeWindow.Font,
				BackColor = gsThemeWindow.BackgroundColour,
				ForeColor = gsThemeWindow.ForegroundColour,
				ButtonColor = gsThemeWindow.ButtonBackgroundColour,
				PromptKeyOnShow = promptKey
			})
			{
				if (frmEdit.ShowDialog(this) == DialogResult.OK)
				{
					//Setup new Keybind
					var newCmdBind = new KeyBind() {
						Key = frmEdit.Key,
						Modifier = frmEdit.Modifier,
						EditMode = frmEdit.EditMode,
						Command = frmEdit.Command
					};
					// The location comes from the dialog, not from the location argument, so the
					// binding is stored wherever the user left it.
					var newLocation = frmEdit.BindLocation;

					//Add to client
					gameInstance.KeybindManager.BindingStore[newLocation].KeyBindings.Add(newCmdBind);

					//Add to ListBox
					var italicFont = new Font(this.lvKeybinds.Font, FontStyle.Italic);
					var lvi = KeybindListViewTagContent.CreateListViewItem(newLocation, newCmdBind, italicFont);
					// The row is added, grouped and sorted the same way PopulateData does for each
					// binding, so it lands where a full rebuild would put it.
					this.lvKeybinds.Items.Add(lvi);
					listViewHelper.SetItemGroup(lvi);

					this.lvKeybinds.Sort();

					//Highlight new keybind
					lvi.Selected = true;
					lvi.EnsureVisible();

					//Save Keybinds
					if (!gameInstance.KeybindManager.SaveBindings(newLocation))
						MessageBox.Show(this, $"Failed to save {newLocation.ToString()} bindings", Program.Name,
							MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Deletes the first selected row after confirmation. Default bindings are never removed.
		/// Instead the method reports an existing Character or Global override, or it offers to add
		/// a Global binding with the same key and modifier and an empty command.
		/// </summary>
		private void DeleteSelectedKeybind()
		{
			//Handle no selection
			if (lvKeybinds.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, "Please select a binding to delete", Program.Name,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			var content = lvKeybinds.SelectedItems[0].Tag as KeybindListViewTagContent;
			if (content == null) return;

			//Default keybinds can't be deleted, only overridden
			if (content.Location == KeybindManager.KeybindLocations.Default)
			{
				foreach (var bindLocation in new KeybindManager.KeybindLocations[] { KeybindManager.KeybindLocations.Character, KeybindManager.KeybindLocations.Global })
				{
					var checkKeybind = gameInstance.KeybindManager.BindingStore[bindLocation].KeyBindings
						.FirstOrDefault(x => x.Key == content.Keybind.Key && x.Modifier == content.Keybind.Modifier);
					if (checkKeybind != null)
					{
						// An override with an empty command counts as already disabling the
						// default. One that has a command is reported as overriding it, and the
						// user is told to clear that command instead.
						if (string.IsNullOrEmpty(checkKeybind.Command))
							MessageBox.Show(this, $"The selected default keybind is already disabled by a {bindLocation.GetDescription()} keybind", Program.Name,
								MessageBoxButtons.OK, MessageBoxIcon.Information);
						else
							MessageBox.Show(this, $"The selected default keybind is overridden by a {bindLocation.GetDescription()} keybind. Removing the command from that binding will disable the default keybind", Program.Name,
								MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
				}

				var newLocation = KeybindManager.KeybindLocations.Global;

				// The prompt defaults to No, so pressing Enter adds nothing.
				var msgResult = MessageBox.Show(this, "Default keybinds cannot be edited or deleted, but they can be overridden by a global (or character) keybind with the same key and modifier combination.\n\nWhen the command of the new keybind is left blank, it disablesthe default keybind since it runs with a higher priority.\n\nWould you like to add a " + newLocation.GetDescription() + " keybind to disable the default keybind?", Program.Name,
					MessageBoxButtons.YesNo, MessageBoxIcon.Information, MessageBoxDefaultButton.Button2);
				// For example, a default binding on F1 with no override gets a Global F1 binding
				// with an empty command. It is added, shown, selected and saved like any other new
				// binding.
				if (msgResult == DialogResult.Yes)
				{
					//Setup new Keybind
					var newCmdBind = new KeyBind()
					{
						Key = content.Keybind.Key,
						Modifier = content.Keybind.Modifier,
						EditMode = content.Keybind.EditMode,
						Command = string.Empty	//Disable the command
					};

					//Add to client
					gameInstance.KeybindManager.BindingStore[newLocation].KeyBindings.Add(newCmdBind);

					//Add to ListBox
					var italicFont = new Font(this.lvKeybinds.Font, FontStyle.Italic);
					var lvi = KeybindListViewTagContent.CreateListViewItem(newLocation, newCmdBind, italicFont);
					this.lvKeybinds.Items.Add(lvi);
					listViewHelper.SetItemGroup(lvi);

					this.lvKeybinds.Sort();

					//Highlight new keybind
					lvi.Selected = true;
					lvi.EnsureVisible();

					//Save Keybinds
					if (!gameInstance.KeybindManager.SaveBindings(newLocation))
						MessageBox.Show(this, $"Failed to save {newLocation.ToString()} bindings", Program.Name,
							MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
				// Every default case stops here, so the confirmation and removal below only ever
				// apply to non-default bindings.
				return;
			}

			//Confirm deletion
			if (MessageBox.Show(this, $"Are you sure you wish to delete {content.Location} binding?" + Environment.NewLine + Environment.NewLine + content.Keybind.Command,
				Program.Name, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.Cancel) return;

			//Remove keybind from core
			gameInstance.KeybindManager.BindingStore[content.Location].KeyBindings.Remove(content.Keybind);
			// The row is removed by its selected index after the binding has left the store. Both
			// are gone even if the save that follows fails.
			this.lvKeybinds.Items.RemoveAt(lvKeybinds.SelectedIndices[0]);

			//Save Keybinds
			if (!gameInstance.KeybindManager.SaveBindings(content.Location))
				MessageBox.Show(this, $"Failed to save {content.Location.ToString()} bindings", Program.Name,
					MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		/// <summary>
		/// Passes the selected binding's command text to SendUserCommand; the binding itself is not
		/// changed.
		/// </summary>
		private void SendSelectedKeybind()
		{
			//Handle no selection
			if (lvKeybinds.SelectedItems.Count == 0)
			{
				MessageBox.Show(this, "Please select a binding to send", Program.Name,
					MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			var content = lvKeybinds.SelectedItems[0].Tag as KeybindListViewTagContent;
			if (content == null) return;

			gameInstance.UserCommandManager.SendUserCommand(content.Keybind.Command);
		}

		#endregion

		/// <summary>
		/// Adds sort and group entries to listViewHelper for each column of lvKeybinds. Key and
		/// Modifier also get a Code sorter and grouper based on the game key types, on top of the
		/// text sorters. Location gets a location grouper, and any other column, here Category and
		/// Command, gets text sorters and a text grouper.
		/// </summary>
		private void SetupListViewHelper()
		{
			//Item Sorting
			for (int i = 0; i < this.lvKeybinds.Columns.Count; i++)
			{
				// Entry labels are built from the column header text, for example 'Key (Code)',
				// 'Key (Asc)' and 'Key (Desc)'.
				var colText = this.lvKeybinds.Columns[i].Text;

				//Sorting - Column specific
				switch (i)
				{
					case 0:	//Key Code
						listViewHelper.AddListViewItemSorter(colText + " (Code)", Resources.SortAscending_16x, new KeybindGameKeySorter(this.lvKeybinds, SortOrder.Ascending), i, true);
						listViewHelper.AddListViewItemSorter(colText + " (Asc)", Resources.SortAscending_16x, new ListViewItemColumnSorter(this.lvKeybinds, SortOrder.Ascending, i), i);
						listViewHelper.AddListViewItemSorter(colText + " (Desc)", Resources.SortDescending_16x, new ListViewItemColumnSorter(this.lvKeybinds, SortOrder.Descending, i), i);

						listViewHelper.AddListViewItemGrouper(colText, Resources.GroupSortAscending_16x, new KeybindGameKeyGrouper(this.lvKeybinds, SortOrder.Ascending, i), i);
						break;

					case 1:	//Key Modifier
						listViewHelper.AddListViewItemSorter(colText + " (Code)", Resources.SortAscending_16x, new KeybindGameKeyModifierSorter(this.lvKeybinds, SortOrder.Ascending), i, true);
						listViewHelper.AddListViewItemSorter(colText + " (Asc)", Resources.SortAscending_16x, new ListViewItemColumnSorter(this.lvKeybinds, SortOrder.Ascending, i), i);
						listViewHelper.AddListViewItemSorter(colText + " (Desc)", Resources.SortDescending_16x, new ListViewItemColumnSorter(this.lvKeybinds, SortOrder.Descending, i), i);

						listViewHelper.AddListViewItemGrouper(colText, Resources.GroupSortAscending_16x, new KeybindGameKeyModifierGrouper(this.lvKeybinds, SortOrder.Ascending, i), i);
						break;

					case 2:	//Locations
						listViewHelper.AddListViewItemSorter(colText + " (Asc)", Resources.SortAscending_16x, new ListViewItemColumnSorter(this.lvKeybinds, SortOrder.Ascending, i), i);
						listViewHelper.AddListViewItemSorter(colText + " (Desc)", Resources.SortDescending_16x, new ListViewItemColumnSorter(this.lvKeybinds, SortOrder.Descending, i), i);

						listViewHelper.AddListViewItemGrouper(colText, Resources.GroupSortAscending_16x, new KeybindLocationGrouper(this.lvKeybinds, SortOrder.Ascending, i), i, true);
						break;

					default: //default - Ascending/Descending
						listViewHelper.AddListViewItemSorter(colText + " (Asc)", Resources.SortAscending_16x, new ListViewItemColumnSorter(this.lvKeybinds, SortOrder.Ascending, i), i);
						listViewHelper.AddListViewItemSorter(colText + " (Desc)", Resources.SortDescending_16x, new ListViewItemColumnSorter(this.lvKeybinds, SortOrder.Descending, i), i);

						listViewHelper.AddListViewItemGrouper(colText, Resources.GroupSortAscending_16x, new ListViewItemColumnGrouper(this.lvKeybinds, SortOrder.Ascending, i), i);
						break;
				}				
			}

			// Separators, Ungroup and Auto-size Columns are added after all the column entries.
			listViewHelper.AddListViewItemSeparators();

			//Grouping
			listViewHelper.AddListViewItemClearGroups("Ungroup", Resources.GroupSortClear_16x);

			//Resize columns
			listViewHelper.AddListViewAutoResizeColumns("Auto-size Columns", Resources.AutoSizeStretch);
		}

		#endregion

		#region Theme methods

		/// <summary>
		/// The list view and the context menu are added to the controls and strips the base class
		/// themes, so theme colours and fonts reach them as well.
		/// </summary>
		protected override IEnumerable<Control> ApplyThemeBackgroundColour { get { return base.ApplyThemeBackgroundColour.Concat(lvKeybinds); } }
		protected override IEnumerable<Control> ApplyThemeForegroundColour { get { return base.ApplyThemeForegroundColour.Concat(lvKeybinds); } }
		protected override IEnumerable<Control> ApplyThemeFont { get { return base.ApplyThemeFont.Concat(lvKeybinds); } }
		protected override IEnumerable<ToolStrip> ApplyThemeToolStrip { get { return base.ApplyThemeToolStrip.Concat(cmsActions); } }

		/// <summary>
		/// The list view theme helper receives the theme on every setting change. The four buttons
		/// are recoloured only when the changed setting is ButtonBackgroundColour.
		/// </summary>
		protected override void ThemeChanged(GameSettingsThemeWindow theme, Common.Settings.SettingChangedEventArgs e)
		{
			base.ThemeChanged(theme, e);

			//Update keybind theme helper
			this.listViewThemeHelper.Theme = theme;

			switch (e.SettingName)
			{
				case "ButtonBackgroundColour":
					this.btnAddGlobal.BackColor = theme.ButtonBackgroundColour;
					this.btnAddCharacter.BackColor = theme.ButtonBackgroundColour;
					this.btnEdit.BackColor = theme.ButtonBackgroundColour;
					this.btnDelete.BackColor = theme.ButtonBackgroundColour;
					break;
			}
		}

		#endregion

		#region Layout handling

		/// <summary>
		/// The helper's state is stored under the key 'lv' after the base layout data.
		/// LoadCustomLayout reads the same key and leaves the helper as it is when that key is
		/// absent.
		/// </summary>
		protected override void SaveCustomLayout(CustomLayoutData layoutData)
		{
			base.SaveCustomLayout(layoutData);

			layoutData.Save("lv", this.listViewHelper.SaveState());
		}

		protected override void LoadCustomLayout(CustomLayoutData layoutData)
		{
			base.LoadCustomLayout(layoutData);

			if (layoutData.Load("lv", out string lvState))
			{
				listViewHelper.LoadState(lvState);
			}
		}

		protected override void ResetCustomLayout()
		{
			base.ResetCustomLayout();

			this.listViewHelper.ResetState();
		}

		/// <summary>
		/// BeginUpdate here and EndUpdate in AfterLoadLayout must run as a pair, keeping the list
		/// from redrawing while a layout is applied.
		/// </summary>
		public override void BeforeLoadLayout()
		{
			base.BeforeLoadLayout();

			this.lvKeybinds.BeginUpdate();
		}

		public override void AfterLoadLayout()
		{
			base.AfterLoadLayout();

			this.lvKeybinds.EndUpdate();
		}

		#endregion

		#region Drag/Drop handling

		private void btnAdd_DragOver(object sender, DragEventArgs e)
		{
			DragDropHelper.CheckDragOverCommand(e);
		}

		/// <summary>
		/// Turns a drop on either add button into new bindings, with the button deciding the
		/// location: Global, Character, or Default for any other sender. One command opens the add
		/// dialog directly with the key prompt. Several commands show a themed menu at the cursor,
		/// whose items each open the dialog for that command, and no commands do nothing.
		/// </summary>
		private void btnAdd_DragDrop(object sender, DragEventArgs e)
		{
			//Convert dragged data to (multiple) commands
			var ddCommands = DragDropHelper.ConvertDragDropToCommands(gameInstance, e);

			//Determine where to add to, based on where the item was dropped			
			var location = KeybindManager.KeybindLocations.Default;
			if (sender == this.btnAddGlobal) location = KeybindManager.KeybindLocations.Global;
			else if (sender == this.btnAddCharacter) location = KeybindManager.KeybindLocations.Character;

			if (ddCommands.Count == 1)
			{
				//Single command
				AddNewKeybind(ddCommands[0].Command, location, true);
			}
			else if (ddCommands.Count > 1)
			{
				//Multiple commands
				//	Build a drop down menu for selecting what command to edit
				var ctxStrip = DragDropHelper.BuildDragDropCommandMenu(ddCommands, false, (ddCommand, flags) =>
				{
					AddNewKeybind(ddCommand.Command, location, true);
				});

				//Theme menu
				base.ApplyThemeTo(ctxStrip);

				//Popup on cursor position
				ctxStrip.Show(System.Windows.Forms.Cursor.Position);
			}
		}

		/// <summary>
		/// Drops onto the list are only checked over a row that holds binding content; elsewhere
		/// the handler returns without calling CheckDragOverCommand.
		/// </summary>
		private void lvKeybinds_DragOver(object sender, DragEventArgs e)
		{
			var hti = this.lvKeybinds.HitTest(this.lvKeybinds.PointToClient(new Point(e.X, e.Y)));
            if (!(hti?.Item?.Tag is KeybindListViewTagContent)) return;

			DragDropHelper.CheckDragOverCommand(e);
		}

		/// <summary>
		/// Selects the row under the drop point and shows a menu of the dropped commands. The
		/// chosen item's flags are checked for Append, which decides whether UpdateKeybindCommand
		/// adds to the row's command or replaces it.
		/// </summary>
		private void lvKeybinds_DragDrop(object sender, DragEventArgs e)
		{
			var hti = this.lvKeybinds.HitTest(this.lvKeybinds.PointToClient(new Point(e.X, e.Y)));
            if (!(hti?.Item?.Tag is KeybindListViewTagContent)) return;

			hti.Item.Selected = true;

			//Convert dragged data to (multiple) commands
			var ddCommands = DragDropHelper.ConvertDragDropToCommands(gameInstance, e);
			if (ddCommands.Count == 0) return;
			
			//Build a drop down menu for selecting what command to edit
			var ctxStrip = DragDropHelper.BuildDragDropCommandMenu(ddCommands, true, (ddCommand, flags) =>
			{
				// The callback uses the row captured at drop time, not whatever is selected when
				// the menu item is clicked.
				UpdateKeybindCommand(hti.Item, ddCommand.Command, flags.HasFlag(DragDropHelper.DragDropCommandFlags.Append));
			});

			//Theme menu
			base.ApplyThemeTo(ctxStrip);

			//Popup on cursor position
			ctxStrip.Show(System.Windows.Forms.Cursor.Position);
		}

		/// <summary>
		/// Sets or extends the command of the binding on a row, and ignores empty commands. A
		/// default row goes through the same override check as editing. If no override exists, it
		/// opens the add dialog for a Global binding with the default's key and modifier and the
		/// dropped command.
		/// </summary>
		private void UpdateKeybindCommand(ListViewItem lvi, string command, bool append)
		{
			if (!(lvi?.Tag is KeybindListViewTagContent content)) return;
			if (String.IsNullOrEmpty(command)) return;

			//Default keybinds can't be edited, only overridden
			if (content.Location == KeybindManager.KeybindLocations.Default)
			{
				foreach (var bindLocation in new KeybindManager.KeybindLocations[] { KeybindManager.KeybindLocations.Character, KeybindManager.KeybindLocations.Global })
				{
					if (gameInstance.KeybindManager.BindingStore[bindLocation].KeyBindings.Any(x => x.Key == content.Keybind.Key && x.Modifier == content.Keybind.Modifier))
					{
						MessageBox.Show(this, $"This default keybind is already overridden by a {bindLocation.GetDescription()} keybind, please update that binding instead", Program.Name,
							MessageBoxButtons.OK, MessageBoxIcon.Information);
						return;
					}
				}

				//Update to a global keybind
				AddNewKeybind(content.Keybind.Key, content.Keybind.Modifier, content.Keybind.EditMode, command, KeybindManager.KeybindLocations.Global);
				return;
			}

			//Update member values
			if (append && !String.IsNullOrEmpty(content.Keybind.Command))
			{
				// Appending joins with a semicolon, for example 'say hi' plus 'wave' gives 'say
				// hi;wave'. When the existing command is empty, the dropped command simply
				// replaces it.
				content.Keybind.Command = content.Keybind.Command + ";" + command;
			}
			else
			{
				content.Keybind.Command = command;
			}

			//Update UI
			content.UpdateListViewItem(lvi);
			listViewHelper.SetItemGroup(lvi);
			this.lvKeybinds.Sort();

			// The row is only scrolled into view here; the drop handler already selected it.
			lvi.EnsureVisible();

			//Save
			if (!gameInstance.KeybindManager.SaveBindings(content.Location)) MessageBox.Show(this, "Failed to save " + content.Location.ToString() + " bindings", Program.Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
		}

		#endregion
	}
}
