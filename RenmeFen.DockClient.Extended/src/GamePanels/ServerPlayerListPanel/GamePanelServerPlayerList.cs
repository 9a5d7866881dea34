/*
 * A dockable panel that lists the server's players in an owner-drawn list box and keeps it in step
 * with the attached game instance's player manager. Added, Removed and Updated events change or
 * repaint single rows, and new rows are inserted in party-then-name order. Changing the logged-out
 * filter setting rebuilds the whole list in that same order. MultiCommandStart and MultiCommandEnd
 * events bracket batches through the smart updater so the list box can suspend drawing. Each row
 * draws a name line with status tags above an indented action line. A context menu sends tell and
 * follow commands through the user command manager.
 */
using Common.Settings;
using Common.WinForms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel.Composition;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.ServerInterface.Managers;
using RenmeFen.DockClient.Core.Managers.ServerPlayerManagement;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GameSettings;
using RenmeFen.ServerInterface;
using WeifenLuo.WinFormsUI.Docking;
using TheBlackRoom.Core.Extensions;
using TheBlackRoom.Gfx.Extensions;
using TheBlackRoom.WinForms.Extensions;
using RenmeFen.DockClient.Core.Utility.Forms;
using TheBlackRoom.WinForms.Controls;
using Common.WinForms.ActionMenuHelper;
using RenmeFen.DockClient.Core.Utility;

namespace RenmeFen.DockClient.Extended.GamePanels.ServerPlayerListPanel
{
    /// <summary>
    /// Exported under the GamePanelBase contract so a MEF composition container can discover the
    /// panel.
    /// </summary>
    [Export(typeof(GamePanelBase))]
    public class GamePanelServerPlayerList : GamePanel
	{
		#region Variables

		/// <summary>
		/// Attaches a context menu to the list box and passes the row's ServerPlayer to each action
		/// callback registered in SetupActions.
		/// </summary>
		ListBoxActionMenuHelper<ServerPlayer> _listBoxActionHelper;
		SmartControlUpdater<ListBox> _listBoxSmartUpdater;

		/// <summary>
		/// Assigned when a settings manager is added and set to null when it is removed.
		/// IsDataObjectVisible reads it on every data event.
		/// </summary>
		GameSettingsServerPlayerListDisplay gsPlayersDisplay;

		private IContainer components;
		private ImageList ilLarge;
		private ImageList ilSmall;
		private ExtendedListBox lbDataObjects;

		#endregion

		#region Constructor

		public GamePanelServerPlayerList()
		{
			// Must run first, because the lines below use lbDataObjects.
			InitializeComponent();

			// These events deliver the game instance and settings manager later; the handlers then
			// subscribe to their per-instance events.
			this.GameInstanceChanged += GamePanel_GameInstanceChanged;
			this.SettingsManagerChanged += GamePanel_SettingsManagerChanged;

			//	tooltip / status bar hover
			lbDataObjects.MouseWheel += LbDataObjects_MouseWheel;

			//	Context menu over the main window
			this._listBoxActionHelper = new ListBoxActionMenuHelper<ServerPlayer>(this.lbDataObjects);

			//	Smart updater to try improve dock performance
			this._listBoxSmartUpdater = new SmartControlUpdater<ListBox>(
				this.lbDataObjects,
				(c) => { c.UIThread(() => c.BeginUpdate()); },
				(c) => { c.UIThread(() => c.EndUpdate()); },
				(c) => { return !this.IsHidden; }
			);

			// Must come after _listBoxActionHelper is created, because SetupActions adds to it.
			// The smart updater created above calls BeginUpdate and EndUpdate through UIThread and
			// is given !IsHidden as its condition.
			this.SetupActions();
		}

		#endregion

		//	How the window appears in menu's and toolbars
		public override Image ToolMenuImage { get { return Properties.Resources.LookupGroupMembers; } }
		/// <summary>
		/// Shows the toolbar button as an image only, with no text.
		/// </summary>
		public override ToolStripItemDisplayStyle ToolBarDisplayStyle { get { return ToolStripItemDisplayStyle.Image; } }

		#region ISettingsPageCollection
		protected override IEnumerable<SettingsPage> SettingsPages
		{
			get
			{
				// gsPlayersDisplay is null until a settings manager has been added.
				return new SettingsPage[]
				{
					gsPlayersDisplay,
				};
			}
		}
		#endregion

		#region Event Handlers

		//	Generic ContainerForm Events
		private void GamePanel_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
		{
			// Subscribes to an instance when it is attached and unsubscribes when it is detached,
			// so only the current instance drives the list. Other change types are ignored.
			switch (e.Type)
			{
				case ChangeTypes.Adding:
					e.Instance.ServerPlayerManager.DataChanged += ServerPlayerManager_DataChanged;
					break;
				case ChangeTypes.Removing:
					e.Instance.ServerPlayerManager.DataChanged -= ServerPlayerManager_DataChanged;
					break;
			}
		}

		#endregion

		//	Generic ContainerForm Events
		#region Form Events

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);

			//	We might call this before the controls are even initiailized
			if (this.lbDataObjects == null)
				return;

			// Rows are owner-drawn with ellipsis trimming to the row width, so a resize needs a
			// repaint for the trimming to follow the new width.
			this.lbDataObjects.Invalidate();
		}

		#endregion

		#region DataObject Events

		/// <summary>
		/// Index lookups run on the calling thread, while list changes are marshalled through
		/// UIThread. Each change calls NotifyUpdate first.
		/// </summary>
		private void ServerPlayerManager_DataChanged(object sender, DataUpdatedEventArgs<ServerPlayer> e)
		{
			//	Now process actions
			switch (e.Modification)
			{
				case DataModificationTypes.Added:
					{
						// A player hidden by the filter is never inserted, so a later Removed
						// event finds index -1 and does nothing.
						if(!IsDataObjectVisible(e.Data))
							return;

						_listBoxSmartUpdater.NotifyUpdate();
						this.lbDataObjects.UIThread(() => AddDataObject(e.Data));
					}
					break;

				case DataModificationTypes.Removed:
					{
						// The index is looked up before marshalling, and the RemoveAt lambda uses
						// that captured value.
						int removeIndex = GetDataObjectIndex(e.Data);
						if (removeIndex == -1)
							return;

						_listBoxSmartUpdater.NotifyUpdate();
						this.lbDataObjects.UIThread(() => this.lbDataObjects.Items.RemoveAt(removeIndex));
					}
					break;

				case DataModificationTypes.Updated:
					{
						bool itemVisible = IsDataObjectVisible(e.Data);
						int updateIndex = GetDataObjectIndex(e.Data);

						// The row's presence and its visibility disagree. For example, a player
						// logs out while ShowLoggedOutPlayers is false: the row is found but is no
						// longer visible, so it is removed. When the player logs back in, the
						// index is -1 but the player is visible, so the row is added.
						if ((updateIndex != -1) != itemVisible)
						{
							_listBoxSmartUpdater.NotifyUpdate();
							this.lbDataObjects.UIThread(() =>
							{
								if (itemVisible)
									AddDataObject(e.Data);
								else
									this.lbDataObjects.Items.RemoveAt(updateIndex);
							});
						}
						else if (itemVisible)
						{
							_listBoxSmartUpdater.NotifyUpdate();

							// During a batch the repaint is left to the end of the update.
							if (_listBoxSmartUpdater.Updating)
								return;

							// The row keeps its position; the repaint picks up changed tags or
							// action text.
							this.lbDataObjects.Invalidate();
						}
					}
					break;

				// The list is rebuilt from the Added events that follow.
				case DataModificationTypes.Cleared:
					this.lbDataObjects.UIThread(() => this.lbDataObjects.Items.Clear());
					break;

				case DataModificationTypes.MultiCommandStart:
					// Starts a batch, paired with MultiCommandEnd below.
					_listBoxSmartUpdater.BeginUpdate();
					break;

				case DataModificationTypes.MultiCommandEnd:
					_listBoxSmartUpdater.EndUpdate();
					break;
			}
		}

		#endregion

		#region Action Helper Event Handlers

		private void SetupActions()
		{
			// An empty or whitespace reply to the prompt cancels the action. For player "Bob" and
			// message "hi", the command sent is "tell Bob hi".
			this._listBoxActionHelper.AddAction("Tell Player", Properties.Resources.Feedback,
				(player) =>
				{
					// Does nothing when no game instance or command manager is attached.
					if (this.gameInstance?.UserCommandManager == null)
						return;

					string message = FormPromptString.PromptString(this, $"Message to tell {player.PlayerName}", string.Empty);

					if (string.IsNullOrWhiteSpace(message))
						return;

					this.gameInstance.UserCommandManager.SendUserCommand($"tell {player.PlayerName} {message}");
				}, ActionShortcuts.InfoSelected | ActionShortcuts.Modify);

			// Sends "follow <name>" and registers no shortcut.
			this._listBoxActionHelper.AddAction("Follow Party Member", Properties.Resources.Feedback,
				(player) =>
				{
					if (this.gameInstance?.UserCommandManager == null)
						return;

					this.gameInstance.UserCommandManager.SendUserCommand($"follow {player.PlayerName}");
				}, ActionShortcuts.None);
		}

		#endregion

		#region Settings Event Handlers

		private void GamePanel_SettingsManagerChanged(object sender, InstanceChangedEventArgs<SettingsManager> e)
		{
			switch (e.Type)
			{
				case ChangeTypes.Adding:
					// Requests the page under the key "playersdisplay" and listens for its
					// changes.
					this.gsPlayersDisplay = e.Instance.RequestSettingsPage<GameSettingsServerPlayerListDisplay>(@"playersdisplay");
					this.gsPlayersDisplay.SettingChanged += Settings_SettingsChanged;
					break;
				case ChangeTypes.Removing:
					// Unsubscribes before dropping the reference so the old page no longer calls
					// into this panel.
					this.gsPlayersDisplay.SettingChanged -= Settings_SettingsChanged;
					this.gsPlayersDisplay = null;
					break;
			}
		}

		#endregion

		#region Theme Event Handlers

		/// <summary>
		/// Adds the list box to the controls that receive theme colours and fonts.
		/// </summary>
		protected override IEnumerable<Control> ApplyThemeBackgroundColour { get { return base.ApplyThemeBackgroundColour.Concat(this.lbDataObjects); } }
		protected override IEnumerable<Control> ApplyThemeForegroundColour { get { return base.ApplyThemeForegroundColour.Concat(this.lbDataObjects); } }
		protected override IEnumerable<Control> ApplyThemeFont { get { return base.ApplyThemeFont.Concat(this.lbDataObjects); } }

		/// <summary>
		/// The context menu's tool strip is themed along with the panel's own.
		/// </summary>
		protected override IEnumerable<ToolStrip> ApplyThemeToolStrip { get { return base.ApplyThemeToolStrip.Concat(this._listBoxActionHelper.ActionMenu); } }

		protected override void ThemeChanged(GameSettingsThemeWindow theme, SettingChangedEventArgs e)
		{
			base.ThemeChanged(theme, e);
			// DrawItem reads its colours from the theme, so existing rows must be redrawn.
			this.lbDataObjects.Invalidate();
		}

		#endregion

		private void Settings_SettingsChanged(object sender, SettingChangedEventArgs e)
		{
			// Only a change to ShowLoggedOutPlayers triggers a full rebuild; other setting changes
			// are ignored.
			if (sender == gsPlayersDisplay)
			{
				switch (e.SettingName)
				{
					case nameof(GameSettingsServerPlayerListDisplay.ShowLoggedOutPlayers):
						RefreshDataObjects();
						break;
				}
			}
		}

		#region Tooltip Event Handlers

		private void LbDataObjects_MouseWheel(object sender, MouseEventArgs e)
		{
			return;
		}

		#endregion

		/// <summary>
		/// Bails out on index -1 (an empty list) and on items that are not ServerPlayer. It then
		/// paints the themed background and passes the chosen text colour to DrawDataObject.
		/// </summary>
		private void lbDataObjects_DrawItem(object sender, DrawItemEventArgs e)
		{
			//	Find the object we're about to draw
			if (e.Index == -1)
				return;

			if (!(sender is ListBox listBox))
				return;

			if (!(listBox.Items[e.Index] is ServerPlayer listItem))
				return;

			//	Draw item specific background colour
			GameSettingsThemeWindowHelper.DrawThemedBackground(this.gsThemeWindow, listBox, e);

			//	Set colour
			Color textColour = GameSettingsThemeWindowHelper.GetThemedForegroundColour(this.gsThemeWindow, listBox, e);

			//	Draw the item
			DrawDataObject(e, listItem, textColour);
		}

		/// <summary>
		/// The top 60% of the row holds the name line, and the rest, indented 10 pixels, holds
		/// ActionDetails. A player "Ann" in party "Red" who is AFK and a bot shows as "[Red] Ann
		/// &lt;AFK&gt; &lt;BOT&gt;".
		/// </summary>
		private void DrawDataObject(DrawItemEventArgs e, ServerPlayer dataObject, Color foreColour)
		{
			//	Calculate area to draw things
			Rectangle top = e.Bounds.SliceTopPercent(0.6f, out Rectangle bottom);
			bottom.Shrink(left: 10);

			//	Grab string to display
			string topText = dataObject.PlayerName ?? string.Empty;
			string bottomText = dataObject.ActionDetails ?? string.Empty;

			//	Handle text alterations
			if (!string.IsNullOrEmpty(dataObject.PartyName))
				topText = $"[{dataObject.PartyName}] {topText}";

			if (dataObject.AFK)
				topText += " <AFK>";

			if (dataObject.DungeonMaster)
				topText += " <WIZ>";

			if (dataObject.Bot)
				topText += " <BOT>";

			if (dataObject.Hostile)
				topText += $" <Hostile>";

			//	Draw area top
			using (StringFormat format = new StringFormat()
			{
				Alignment = StringAlignment.Near,
				LineAlignment = StringAlignment.Center,
				Trimming = StringTrimming.EllipsisCharacter,
			})
				e.DrawString(topText, top, null, foreColour, format);

			//	Draw area bottom
			if (bottom.Width > 0 && bottom.Height > 0)
			{

				using (StringFormat format = new StringFormat()
				{
					Alignment = StringAlignment.Near,
					LineAlignment = StringAlignment.Center,
					Trimming = StringTrimming.EllipsisCharacter,
				})
					e.DrawString(bottomText, bottom, this.gsThemeWindow.SecondaryFont, this.gsThemeWindow.SecondaryForegroundColour, format);
			}
		}

		#region List Editing

		/// <summary>
		/// A null player is never shown. A player who is not Active is shown only when
		/// ShowLoggedOutPlayers is true.
		/// </summary>
		private bool IsDataObjectVisible(ServerPlayer dataObject)
		{
			if (dataObject == null)
				return false;

			if(!this.gsPlayersDisplay.ShowLoggedOutPlayers && !dataObject.Active)
				return false;

			return true;
		}

		/// <summary>
		/// Find the index of a dataObject
		/// </summary>
		private int GetDataObjectIndex(ServerPlayer dataObject)
		{
			if (dataObject == null)
				return -1;

			// Returns -1 when the player is not in the list.
			return this.lbDataObjects.Items.IndexOf(dataObject);
		}

		/// <summary>
		/// When the list box is not self-sorting, the insert position is the number of rows that
		/// sort before the new player, by party and then by name, using the default string comparer
		/// (null sorts first). For example, with rows ("",Ann), ("Red",Bob), ("Red",Dan) and a new
		/// ("Red",Cat), Ann and Bob count, so Cat goes in at index 2.
		/// </summary>
		private int AddDataObject(ServerPlayer dataObject)
		{
			int index = this.lbDataObjects.Items.Count;
			//	Sort items
			if (!this.lbDataObjects.Sorted)
			{
				Comparer<string> comparer = Comparer<string>.Default;
				// A linear pass over all rows on every insert.
				index = this.lbDataObjects.Items.OfType<ServerPlayer>().Count(x =>
				{
					int partyCompare = comparer.Compare(x.PartyName, dataObject.PartyName);
					return partyCompare < 0 || (partyCompare == 0 && comparer.Compare(x.PlayerName, dataObject.PlayerName) < 0);
				});
			}

			this.lbDataObjects.Items.Insert(index, dataObject);
			return index;
		}

		/// <summary>
		/// Uses the same party-then-name order as AddDataObject, so later incremental inserts land
		/// in the right places.
		/// </summary>
		private void RefreshDataObjects()
		{
			//	Find the objects we want to view (filter + preferred order)
			IEnumerable<ServerPlayer> dataObjects = this.gameInstance.ServerPlayerManager.Where(x => IsDataObjectVisible(x));

			//	Sort if required - Listbox Sorted flag does a later binary lookup, this might be faster for large lists
			if (!this.lbDataObjects.Sorted)
				dataObjects = dataObjects.OrderBy(x => x.PartyName).ThenBy(x => x.PlayerName);

			//	Rewrite the listbox
			this.lbDataObjects.BeginUpdate();
			this.lbDataObjects.Items.Clear();
			this.lbDataObjects.Items.AddRange(dataObjects.ToArray());
			this.lbDataObjects.EndUpdate();
		}

		#endregion

		#region Helper Routines

		//	Called before settings are loaded
		public override void BeforeLoadLayout()
		{
			// Pairs with AfterLoadLayout; painting stays suspended until that call.
			base.BeforeLoadLayout();

			//	Disable drawing on the groups
			this.lbDataObjects.BeginUpdate();
		}

		/// <summary>
		/// Ends the BeginUpdate started in BeforeLoadLayout.
		/// </summary>
		public override void AfterLoadLayout()
		{
			base.AfterLoadLayout();

			//	Enable drawing on the groups
			this.lbDataObjects.EndUpdate();
		}

		#endregion

		#region Component Designer

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// OwnerDrawFixed with ItemHeight 32 sends every row through lbDataObjects_DrawItem at a
		/// fixed height. The panel starts hidden and is hidden rather than destroyed when closed.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.ilLarge = new ImageList(this.components);
			this.ilSmall = new ImageList(this.components);
			this.lbDataObjects = new ExtendedListBox();
			this.gwContent.SuspendLayout();
			this.SuspendLayout();
			//
			// gwContent
			//
			this.gwContent.Controls.Add(this.lbDataObjects);
			this.gwContent.Size = new Size(434, 436);
			//
			// ilLarge
			//
			this.ilLarge.ColorDepth = ColorDepth.Depth8Bit;
			this.ilLarge.ImageSize = new Size(48, 48);
			this.ilLarge.TransparentColor = Color.Transparent;
			//
			// ilSmall
			//
			this.ilSmall.ColorDepth = ColorDepth.Depth8Bit;
			this.ilSmall.ImageSize = new Size(24, 24);
			this.ilSmall.TransparentColor = Color.Transparent;
			//
			// lbDataObjects
			//
			this.lbDataObjects.BorderStyle = BorderStyle.None;
			this.lbDataObjects.Dock = DockStyle.Fill;
			this.lbDataObjects.DrawMode = DrawMode.OwnerDrawFixed;
			this.lbDataObjects.FormattingEnabled = true;
			this.lbDataObjects.ItemHeight = 32;
			this.lbDataObjects.Location = new Point(0, 0);
			this.lbDataObjects.Name = "lbDataObjects";
			this.lbDataObjects.Size = new Size(434, 436);
			this.lbDataObjects.TabIndex = 0;
			this.lbDataObjects.DrawItem += new DrawItemEventHandler(this.lbDataObjects_DrawItem);
			//
			// GamePanelServerPlayerList
			//
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(434, 461);
			this.HideOnClose = true;
			this.InitialState = GamePanelBase.InitialStates.Hidden;
			this.Margin = new Padding(2);
			this.Name = "GamePanelServerPlayerList";
			this.ShowHint = DockState.Float;
			this.Text = "Server Player List";
			this.gwContent.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion
	}

	/// <summary>
	/// Selects ShowLoggedOutPlayers by default in a property grid.
	/// </summary>
	[DefaultProperty("ShowLoggedOutPlayers")]
	public class GameSettingsServerPlayerListDisplay : SettingsPage
	{
		#region SettingsInternal
		public override string SettingsDefaultGroupName { get { return "Server Player List Panel"; } }
		public override string SettingsDefaultDisplayName { get { return "General"; } }
		#endregion

		#region Public Settings - Behaviour

		/// <summary>
		/// These attributes control how the setting is grouped, labelled and described in a
		/// property grid. DefaultValue(true) matches the field's initial value.
		/// </summary>
		[SortedCategory("Behaviour", 1)]
		[DisplayName("Show Logged Out Players")]
		[Description("Show players that have logged out or disconnected on the player list")]
		[DefaultValue(true)]
		public bool ShowLoggedOutPlayers
		{
			get { return this._ShowLoggedOutPlayers; }
			// Writes through UpdateSetting rather than directly; the panel reacts to
			// SettingChanged events named after this property.
			set { base.UpdateSetting(ref this._ShowLoggedOutPlayers, value); }
		}
		private bool _ShowLoggedOutPlayers = true;
		#endregion
	}
}
