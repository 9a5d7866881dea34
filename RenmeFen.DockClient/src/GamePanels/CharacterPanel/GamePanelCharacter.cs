/*
 * Shows the player's character sheet in a dockable panel, fed by three sources. A fixed grid of
 * bars and labels follows PlayerManager changes. Three stat lists follow server stat messages, and
 * an owner-drawn list of equipped items follows ItemManager changes. The constructor wires the
 * collapsible info rows, the batching updaters and the list theme helpers.
 * GamePanel_GameInstanceChanged then attaches the data handlers, and GamePanel_ThemeManagerChanged
 * supplies the stat colour page that UpdateStatDisplay reads. Control changes are marshalled with
 * UIThread, and the four info sections' heights and visibility round-trip through the custom
 * layout methods as one eight-int record.
 */
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.DragDrop;
using RenmeFen.DockClient.Core.GameSettings;
using RenmeFen.DockClient.Core.Utility;
using RenmeFen.DockClient.Core.Utility.Controls;
using RenmeFen.DockClient.Properties;
using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using RenmeFen.ServerInterface.Managers;
using RenmeFen.ServerInterface.Managers.ItemManagement;
using RenmeFen.ServerInterface.Managers.PlayerManagement;
using RenmeFen.ServerInterface.Managers.FaceManagement;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using Common.WinForms;
using TheBlackRoom.Core.Extensions;
using TheBlackRoom.Gfx.Extensions;
using TheBlackRoom.WinForms.Controls;
using TheBlackRoom.WinForms.Extensions;
using TheBlackRoom.WinForms.Helpers.TableLayoutPanelHelpers;
using Common.WinForms.ActionMenuHelper;

namespace RenmeFen.DockClient.GamePanels.CharacterPanel
{
	/// <summary>
	/// The MEF Export attribute publishes this panel under the GamePanelBase contract, so a
	/// composition container importing that type can create it.
	/// </summary>
	[Export(typeof(Core.GamePanels.GamePanelBase))]
	public class GamePanelCharacter : Core.GamePanels.GamePanel
	{
		/// <summary>
		/// The steps run in a fixed order: controls first, then row registration, then actions,
		/// then updaters and helpers that wrap the already created controls.
		/// </summary>
		public GamePanelCharacter() : base()
		{
			// Every statement below uses controls created here, so this call must stay first.
			InitializeComponent();

			// Double buffering cuts flicker on the grid and lists, which are redrawn often as stat
			// and item messages arrive.
			tlpStats.SetDoubleBuffered(true);
			tlpInfo.SetDoubleBuffered(true);
			lbEquipment.SetDoubleBuffered(true);
			lvResistances.SetDoubleBuffered(true);
			lvSpellStats.SetDoubleBuffered(true);
			lvOtherStats.SetDoubleBuffered(true);

			// GameInstanceChanged attaches or detaches the data handlers. ThemeManagerChanged
			// fetches the stat colour page that UpdateStatDisplay needs.
			GameInstanceChanged += GamePanel_GameInstanceChanged;
			ThemeManagerChanged += GamePanel_ThemeManagerChanged;

			RegisterToolbar(tsPanels, true, "PanelToolbar");

			// The helper must exist before SetupActions, which adds actions to it.
			_listBoxActionHelper = new ListBoxActionMenuHelper(lbEquipment);

			// The collapser owns visibility and height of tlpInfo rows. RowsChanged keeps the four
			// header arrow images in step with it.
			tlpRowCollapser = new TableLayoutPanelRowCollapser(tlpInfo);
			tlpRowCollapser.RowsChanged += TlpRowCollapser_RowsChanged;

			// The returned row indexes are used by the toolbar, the header images and the saved
			// layout.
			rowResistances = tlpRowCollapser.AddCollapsibleRow(lvResistances);
			// lblHeaderToggle_Click and lblHeaderExpand_Click reach these same rows by adding one
			// to the header panel's row, so each list must stay directly below its header in
			// tlpInfo.
			rowSpellStats = tlpRowCollapser.AddCollapsibleRow(lvSpellStats);
			rowOtherStats = tlpRowCollapser.AddCollapsibleRow(lvOtherStats);
			rowEquipment = tlpRowCollapser.AddCollapsibleRow(lbEquipment);

			// This is the initial state only. LoadCustomLayout or ResetCustomLayout later sets the
			// real visibility.
			tlpRowCollapser.HideRow(rowSpellStats);
			tlpRowCollapser.HideRow(rowOtherStats);
			tlpRowCollapser.HideRow(rowEquipment);

			SetupActions();

			// BeginUpdate and EndUpdate are marshalled with UIThread so the updater can be driven
			// from the stats and item handlers.
			lvResistancesUpdater = new SmartControlUpdater<ListView>(lvResistances,
				c => c.UIThread(new MethodInvoker(() =>
				{
					// BeginUpdate and EndUpdate on the list are the callbacks the updater runs
					// when a batch starts and ends.
					c.BeginUpdate();
				})),
				c => c.UIThread(new MethodInvoker(() =>
				{
					c.EndUpdate();
				})),
				c => !IsHidden);

			// Same pattern as the resistances updater. The last lambda hands the updater the
			// panel's current visibility as !IsHidden.
			lvSpellStatsUpdater = new SmartControlUpdater<ListView>(lvSpellStats,
				c => c.UIThread(new MethodInvoker(() =>
				{
					c.BeginUpdate();
				})),
				c => c.UIThread(new MethodInvoker(() =>
				{
					c.EndUpdate();
				})),
				c => !IsHidden);

			lvOtherStatsUpdater = new SmartControlUpdater<ListView>(lvOtherStats,
				c => c.UIThread(new MethodInvoker(() =>
				{
					c.BeginUpdate();
				})),
				c => c.UIThread(new MethodInvoker(() =>
				{
					c.EndUpdate();
				})),
				c => !IsHidden);

			// The equipment updater wraps a ListBox instead of a ListView, and is driven by
			// ItemManager batches rather than stat bursts.
			lbEquipmentUpdater = new SmartControlUpdater<ListBox>(lbEquipment,
				c => c.UIThread(new MethodInvoker(() =>
				{
					c.BeginUpdate();
				})),
				c => c.UIThread(new MethodInvoker(() =>
				{
					c.EndUpdate();
				})),
				c => !IsHidden);

			// ThemeChanged assigns each new theme to these three helpers. lbEquipment has none
			// because it is owner-drawn and is repainted instead.
			lvResistancesThemeHelper = new GameSettingsThemeListViewThemeHelper(lvResistances);
			lvSpellStatsThemeHelper = new GameSettingsThemeListViewThemeHelper(lvSpellStats);
			lvOtherStatsThemeHelper = new GameSettingsThemeListViewThemeHelper(lvOtherStats);

			// A full repaint on resize keeps fitted columns and the right-hand weight column of
			// the owner-drawn list from being left stale.
			lvResistances.SizeChanged += (s, e) => lvResistances.Invalidate();
			lvSpellStats.SizeChanged += (s, e) => lvSpellStats.Invalidate();
			lvOtherStats.SizeChanged += (s, e) => lvOtherStats.Invalidate();
			lbEquipment.SizeChanged += (s, e) => lbEquipment.Invalidate();

			// These labels are blanked on disconnect in ClearGamePanel.
			CharacterLabels = new Label[]
			{
				lblLevel,lblStr,lblDex,lblInt,lblWis,lblCon,lblCha,lblPow,lblSpeed,lblGod,
				lblWeapClass,lblWeapSpeed,lblArmourClass,lblDamage,lblRangeType,lblCharFlags,
				lblPlayerTitle,
			};

			// The designer text is kept so the item power suffix is rebuilt from it instead of
			// being appended again on every update.
			lblHeaderEquipmentText = lblHeaderEquipment.Text;
		}

		#region GamePanel Implementation
		/// <summary>
		/// Adding attaches five handlers to the new instance and Removing detaches the same five.
		/// Any other change type is ignored.
		/// </summary>
		void GamePanel_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
		{
			switch (e.Type)
			{
				case Core.ChangeTypes.Adding:
					// Handlers attached here must be detached in the Destroyed case, mirroring
					// this list, or events from a destroyed instance keep reaching this panel.
					e.Instance.ServerToClient.Stats += ServerToClient_Stats;
					e.Instance.ServerToClient.BeginStats += ServerToClient_BeginStats;
					e.Instance.ServerToClient.EndStats += ServerToClient_EndStats;

					e.Instance.PlayerManager.DataChanged += PlayerManager_DataChanged;
					e.Instance.ItemManager.DataChanged += ItemManager_DataChanged;
					break;
				// Detaching uses the same method groups as attaching, so each -= removes exactly
				// the delegate added above.
				case Core.ChangeTypes.Removing:
					e.Instance.ServerToClient.Stats -= ServerToClient_Stats;
					e.Instance.ServerToClient.BeginStats -= ServerToClient_BeginStats;
					e.Instance.ServerToClient.EndStats -= ServerToClient_EndStats;

					e.Instance.PlayerManager.DataChanged -= PlayerManager_DataChanged;
					e.Instance.ItemManager.DataChanged -= ItemManager_DataChanged;
					break;
			}
		}

		/// <summary>
		/// Keeps gsCharacterPanelTheme in step with the current settings manager and listens for
		/// its colour changes.
		/// </summary>
		void GamePanel_ThemeManagerChanged(object sender, InstanceChangedEventArgs<Common.Settings.SettingsManager> e)
		{
			switch (e.Type)
			{
				case Core.ChangeTypes.Adding:
					// UpdateStatDisplay reads the stat colours from this page. It is null once the
					// settings manager is destroyed.
					gsCharacterPanelTheme = e.Instance.RequestSettingsPage<GameSettingsCharacterPanelTheme>(GameSettingsCharacterPanelTheme.ID, null, null);
					gsCharacterPanelTheme.SettingChanged += Settings_SettingsChanged;
					break;
				case Core.ChangeTypes.Removing:
					// Removing unsubscribes from the page saved by Adding, so it expects an Adding
					// to have run first.
					gsCharacterPanelTheme.SettingChanged -= Settings_SettingsChanged;
					gsCharacterPanelTheme = null;
					break;
			}
		}

		#region Abstract Implementations
		/// <summary>
		/// Icon for this panel's entry in the tool menu.
		/// </summary>
		public override System.Drawing.Image ToolMenuImage => Properties.Resources.UseCaseDiagram_16x;
		public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.ImageAndText;

		/// <summary>
		/// The array is rebuilt on every read, so it holds whatever page gsCharacterPanelTheme
		/// refers to at that moment.
		/// </summary>
		protected override IEnumerable<Common.Settings.SettingsPage> ThemePages => new Common.Settings.SettingsPage[]
		{
			gsCharacterPanelTheme,
		};

		/// <summary>
		/// A new settings page object is created on every read.
		/// </summary>
		protected override Core.GamePanels.ToolbarSettingsPage CustomToolbarSettingsPage => new CharacterToolbarSettingsPage();

		protected override void ClearGamePanel(Core.GamePanels.GamePanelBase.ClearTypeFlags ClearTypes)
		{
			// A full reset happens only on disconnect. Other clear reasons just hide the golem
			// row.
			if (ClearTypes.HasFlag(Core.GamePanels.GamePanelBase.ClearTypeFlags.Server))
			{
				this.UIThread(new MethodInvoker(() =>
				{
					// In the chained assignment MaxValue is set to 0 first and that result is then
					// assigned to Value, so both end at 0.
					llHealth.Value = llHealth.MaxValue = 0.0F;
					llMana.Value = llMana.MaxValue = 0.0F;
					llGrace.Value = llGrace.MaxValue = 0.0F;
					// Food keeps its designer maximum of 999, so only the value is cleared.
					llFood.Value = 0.0F;
					llExp.Value = llExp.MaxValue = 0.0F;
					llGolem.Value = llGolem.MaxValue = 0.0F;
					llGolem.Visible = false;
					lblDescGolem.Visible = false;

					// The lists are cleared directly, not through the updaters, because this runs
					// outside any Begin/End batch.
					lvResistances.Items.Clear();
					lvSpellStats.Items.Clear();
					lvOtherStats.Items.Clear();
					lbEquipment.Items.Clear();

					pbPlayer.Image = null;
					// Every label in CharacterLabels gets empty text, including lblPlayerTitle.
					foreach (Label lbl in CharacterLabels) lbl.Text = string.Empty;
					// Only runtime tooltips are removed. The fixed descriptions live in
					// toolTipStatic and stay.
					toolTipStats.RemoveAll();
				}));
			}
			else
			{
				this.UIThread(new MethodInvoker(() =>
				{
					llGolem.Visible = false;
					lblDescGolem.Visible = false;
				}));
			}
		}
		#endregion

		/// <summary>
		/// Only Updated changes are handled. Each block checks one or more property names with
		/// WasUpdated and queues its own UIThread call for the controls it touches.
		/// </summary>
		private void PlayerManager_DataChanged(object sender, DataUpdatedEventArgs<Player> e)
		{
			if (e.Modification == DataModificationTypes.Updated)
			{
				var p = e.Data;

				// Name and Title both write lblPlayerTitle. When both change in one update, the
				// title, queued second, is what stays.
				if (e.WasUpdated(nameof(Player.Name)))
				{
					lblPlayerTitle.UIThread(new MethodInvoker(() =>
					{
						lblPlayerTitle.Text = p.Name;
						toolTipStats.SetToolTip(lblPlayerTitle, p.Name);
					}));
				}
				if (e.WasUpdated(nameof(Player.Title)))
				{
					lblPlayerTitle.UIThread(new MethodInvoker(() =>
					{
						lblPlayerTitle.Text = p.Title;
						toolTipStats.SetToolTip(lblPlayerTitle, p.Title);
					}));
				}
				if (e.WasUpdated(nameof(Player.Face)))
				{
					// FaceManager resolves the face and passes the image to the callback, which
					// puts it in pbPlayer through UpdatePictureBoxImage.
					gameInstance.FaceManager.SetFace(p.Face, face => UpdatePictureBoxImage(pbPlayer, face));
				}

				if (e.WasUpdated(nameof(Player.CharacterFlags)))
				{
					lblCharFlags.UIThread(new MethodInvoker(() =>
					{
						// Flag descriptions are joined with ", ", and the same text goes to the
						// label and its tooltip.
						lblCharFlags.Text = p.CharacterFlags.GetDescriptions(", ");
						toolTipStats.SetToolTip(lblCharFlags, p.CharacterFlags.GetDescriptions(", "));
					}));
				}

				if (e.WasUpdated(nameof(Player.Level)))
				{
					lblLevel.UIThread(new MethodInvoker(() =>
					{
						// The level label has no tooltip; the level also feeds the XP maximum and
						// the equipment header below.
						lblLevel.Text = p.Level.ToString();
					}));

					// nextExp is read on the calling thread and only its value is captured by the
					// UI call below.
					ulong nextExp = 0;
					// Without an experience table, the maximum stays 0.
					if (gameInstance.InfoManager?.ExperienceTable != null)
					{
						// The entry for Level + 1 is used as the bar maximum, so the tooltip gap
						// is the XP still needed.
						nextExp = gameInstance.InfoManager.ExperienceTable[p.Level + 1];
					}
					// Example: with MaxValue 2000 and Value 1500 the tooltip reads "XP to next
					// Level: 500".
					llExp.UIThread(new MethodInvoker(() =>
					{
						llExp.MaxValue = nextExp;
						toolTipStats.SetToolTip(llExp, $"XP to next Level: {llExp.MaxValue - llExp.Value:n0}");
					}));

					// The header shows item power over level. Both this branch and the ItemPower
					// branch rebuild it from the saved header text.
					lblHeaderEquipment.UIThread(new MethodInvoker(() =>
					{
						lblHeaderEquipment.Text = $"{lblHeaderEquipmentText} ({p.ItemPower}/{p.Level})";
					}));
				}

				if (e.WasUpdated(nameof(Player.ItemPower)))
				{
					lblHeaderEquipment.UIThread(new MethodInvoker(() =>
					{
						lblHeaderEquipment.Text = $"{lblHeaderEquipmentText} ({p.ItemPower}/{p.Level})";
					}));
				}

				if (e.WasUpdated(nameof(Player.Experience)))
				{
					// UpdateBarLabelBaseValue comes from the base panel and sets the bar's value.
					// The maximum is set separately.
					UpdateBarLabelBaseValue(llExp, p.Experience);
					// The tooltip is refreshed after the value so the remaining XP is current.
					llExp.UIThread(new MethodInvoker(() =>
					{
						toolTipStats.SetToolTip(llExp, $"XP to next Level: {llExp.MaxValue - llExp.Value:n0}");
					}));
				}

				if (e.WasUpdated(nameof(Player.Health)))
				{
					// Value and maximum are applied by separate blocks, and the tooltip block
					// after both reads the bar's final text.
					UpdateBarLabelBaseValue(llHealth, p.Health);
				}

				if (e.WasUpdated(nameof(Player.MaxHealth)))
				{
					llHealth.UIThread(new MethodInvoker(() =>
					{
						// The maximum is set on the UI thread, queued after the value update
						// above.
						llHealth.MaxValue = p.MaxHealth;
					}));
				}

				// The tooltip copies the bar's own text, so it is set after both value and maximum
				// are applied.
				if (e.WasUpdated(nameof(Player.Health)) || e.WasUpdated(nameof(Player.MaxHealth)))
				{
					llHealth.UIThread(new MethodInvoker(() =>
					{
						// DisplayText is whatever the bar shows for its current value and maximum.
						toolTipStats.SetToolTip(llHealth, llHealth.DisplayText);
					}));
				}

				// Mana follows the same value, maximum and tooltip steps as health.
				if (e.WasUpdated(nameof(Player.Mana)))
				{
					UpdateBarLabelBaseValue(llMana, p.Mana);
				}

				if (e.WasUpdated(nameof(Player.MaxMana)))
				{
					llMana.UIThread(new MethodInvoker(() =>
					{
						llMana.MaxValue = p.MaxMana;
					}));
				}

				if (e.WasUpdated(nameof(Player.Mana)) || e.WasUpdated(nameof(Player.MaxMana)))
				{
					llMana.UIThread(new MethodInvoker(() =>
					{
						toolTipStats.SetToolTip(llMana, llMana.DisplayText);
					}));
				}

				// Grace follows the same value, maximum and tooltip steps as health.
				if (e.WasUpdated(nameof(Player.Grace)))
				{
					UpdateBarLabelBaseValue(llGrace, p.Grace);
				}

				if (e.WasUpdated(nameof(Player.MaxGrace)))
				{
					llGrace.UIThread(new MethodInvoker(() =>
					{
						llGrace.MaxValue = p.MaxGrace;
					}));
				}

				if (e.WasUpdated(nameof(Player.Grace)) || e.WasUpdated(nameof(Player.MaxGrace)))
				{
					llGrace.UIThread(new MethodInvoker(() =>
					{
						toolTipStats.SetToolTip(llGrace, llGrace.DisplayText);
					}));
				}

				if (e.WasUpdated(nameof(Player.Food)))
				{
					// Food only updates the value, since its maximum of 999 is fixed.
					UpdateBarLabelBaseValue(llFood, p.Food);
					llFood.UIThread(new MethodInvoker(() =>
					{
						toolTipStats.SetToolTip(llFood, llFood.DisplayText);
					}));
				}

				// The label has no tooltip; the raw value is only scaled for display.
				if (e.WasUpdated(nameof(Player.Speed)))
				{
					lblSpeed.UIThread(new MethodInvoker(() =>
					{
						// Speed is shown divided by 100 with two decimals, so 125 shows as 1.25.
						lblSpeed.Text = (p.Speed / 100.0F).ToString("n2");
					}));
				}

				// The god name is shown both as label text and as its tooltip, so a long name that
				// is cut off stays readable.
				if (e.WasUpdated(nameof(Player.GodName)))
				{
					lblGod.UIThread(new MethodInvoker(() =>
					{
						lblGod.Text = p.GodName;
						toolTipStats.SetToolTip(lblGod, p.GodName);
					}));
				}

				// The marshalling target falls back to the panel itself when llGolem has no handle
				// yet; llGolem starts with Visible false.
				if (e.WasUpdated(nameof(Player.GolemHealth)) || e.WasUpdated(nameof(Player.GolemMaxHealth)))
				{
					(llGolem.IsHandleCreated ? llGolem : (Control)this).UIThread(new MethodInvoker(() =>
					{
						// Both golem values are set inside one UI call, so the visibility test
						// below sees the new maximum.
						llGolem.Value = p.GolemHealth;
						llGolem.MaxValue = p.GolemMaxHealth;

						// The golem row is shown only while the golem has a positive maximum.
						bool v = (p.GolemMaxHealth > 0);
						llGolem.Visible = v;
						lblDescGolem.Visible = v;
					}));
				}

				// These blocks only set the plain number. Tooltip and colour for the same stat are
				// set by the UpdateStatDisplay calls further down.
				if (e.WasUpdated(nameof(Player.Strength)))
				{
					lblStr.UIThread(new MethodInvoker(() =>
					{
						lblStr.Text = p.Strength.ToString();
					}));
				}
				if (e.WasUpdated(nameof(Player.Dexterity)))
				{
					lblDex.UIThread(new MethodInvoker(() =>
					{
						lblDex.Text = p.Dexterity.ToString();
					}));
				}
				// The property name is used exactly as the Player type spells it.
				if (e.WasUpdated(nameof(Player.Intellegence)))
				{
					lblInt.UIThread(new MethodInvoker(() =>
					{
						lblInt.Text = p.Intellegence.ToString();
					}));
				}
				if (e.WasUpdated(nameof(Player.Wisdom)))
				{
					lblWis.UIThread(new MethodInvoker(() =>
					{
						lblWis.Text = p.Wisdom.ToString();
					}));
				}
				if (e.WasUpdated(nameof(Player.Constitution)))
				{
					lblCon.UIThread(new MethodInvoker(() =>
					{
						lblCon.Text = p.Constitution.ToString();
					}));
				}
				if (e.WasUpdated(nameof(Player.Charisma)))
				{
					lblCha.UIThread(new MethodInvoker(() =>
					{
						lblCha.Text = p.Charisma.ToString();
					}));
				}
				if (e.WasUpdated(nameof(Player.Power)))
				{
					lblPow.UIThread(new MethodInvoker(() =>
					{
						lblPow.Text = p.Power.ToString();
					}));
				}

				// Weapon class is shown as the raw number, without scaling.
				if (e.WasUpdated(nameof(Player.WeaponClass)))
				{
					lblWeapClass.UIThread(new MethodInvoker(() =>
					{
						lblWeapClass.Text = p.WeaponClass.ToString();
					}));
				}

				// WeaponSpeed is also an input of the damage-per-second block below.
				if (e.WasUpdated(nameof(Player.WeaponSpeed)))
				{
					lblWeapSpeed.UIThread(new MethodInvoker(() =>
					{
						// Same scaling as speed: 85 shows as 0.85.
						lblWeapSpeed.Text = (p.WeaponSpeed / 100.0F).ToString("n2");
					}));
				}

				if (e.WasUpdated(nameof(Player.ArmourClass)))
				{
					lblArmourClass.UIThread(new MethodInvoker(() =>
					{
						lblArmourClass.Text = p.ArmourClass.ToString();
					}));
				}

				// Damage is shown raw here and is also an input of the damage-per-second block
				// below.
				if (e.WasUpdated(nameof(Player.Damage)))
				{
					lblDamage.UIThread(new MethodInvoker(() =>
					{
						lblDamage.Text = p.Damage.ToString();
					}));
				}

				// Either input changing recomputes the figure from both current values. Example:
				// Damage 10 and WeaponSpeed 100 give f = 1.0 and about 83.3, shown as 83.
				if (e.WasUpdated(nameof(Player.Damage)) || e.WasUpdated(nameof(Player.WeaponSpeed)))
				{
					uint usecs_per_tick = 120000;
					// The factor is WeaponSpeed / 100 clamped to 0..1, so a WeaponSpeed of 150
					// counts as 1.0 and a negative one as 0.
					float f = Math.Min(Math.Max(0.0F, p.WeaponSpeed / 100.0F), 1.0F);
					// Damage is scaled by 1000000 / 120000, about 8.33. Example: WeaponSpeed 50
					// and Damage 12 give 8.33 × 0.5 × 12 = 50 per second.
					float dmg_per_sec = 1000000.0F / usecs_per_tick * f * p.Damage;
					// The figure is computed on the calling thread and only the text is set on the
					// UI thread.
					lblDPS.UIThread(new MethodInvoker(() =>
					{
						// Adding 0.5 before the int cast rounds halves up for non-negative
						// results, so 49.6 shows as 50.
						lblDPS.Text = $"{(int)(dmg_per_sec + 0.5F):n0}";
					}));

				}

				// Range is title-cased for both label and tooltip.
				if (e.WasUpdated(nameof(Player.Range)))
				{
					lblRange.UIThread(new MethodInvoker(() =>
					{
						lblRange.Text = p.Range.ToTitleCase();
						toolTipStats.SetToolTip(lblRange, p.Range.ToTitleCase());
					}));
				}

				// RangeType is shown as sent, without title case or tooltip.
				if (e.WasUpdated(nameof(Player.RangeType)))
				{
					lblRangeType.UIThread(new MethodInvoker(() =>
					{
						lblRangeType.Text = p.RangeType;
					}));
				}


				// The tooltip and colour depend on all four values, so a change to any one redraws
				// them.
				if (e.WasUpdated(nameof(Player.Strength)) || e.WasUpdated(nameof(Player.BaseStrength)) ||
					e.WasUpdated(nameof(Player.RaceStrength)) || e.WasUpdated(nameof(Player.AppliedStrength)))
				{
					// The display name passed here becomes the first tooltip line, as in
					// "Strength: 18".
					UpdateStatDisplay(p.Strength, p.BaseStrength, p.RaceStrength, p.AppliedStrength, "Strength", lblStr);
				}
				if (e.WasUpdated(nameof(Player.Dexterity)) || e.WasUpdated(nameof(Player.BaseDexterity)) ||
					e.WasUpdated(nameof(Player.RaceDexterity)) || e.WasUpdated(nameof(Player.AppliedDexterity)))
				{
					UpdateStatDisplay(p.Dexterity, p.BaseDexterity, p.RaceDexterity, p.AppliedDexterity, "Dexterity", lblDex);
				}
				if (e.WasUpdated(nameof(Player.Intellegence)) || e.WasUpdated(nameof(Player.BaseIntellegence)) ||
					e.WasUpdated(nameof(Player.RaceIntellegence)) || e.WasUpdated(nameof(Player.AppliedIntellegence)))
				{
					UpdateStatDisplay(p.Intellegence, p.BaseIntellegence, p.RaceIntellegence, p.AppliedIntellegence, "Intellegence", lblInt);
				}
				if (e.WasUpdated(nameof(Player.Wisdom)) || e.WasUpdated(nameof(Player.BaseWisdom)) ||
					e.WasUpdated(nameof(Player.RaceWisdom)) || e.WasUpdated(nameof(Player.AppliedWisdom)))
				{
					UpdateStatDisplay(p.Wisdom, p.BaseWisdom, p.RaceWisdom, p.AppliedWisdom, "Wisdom", lblWis);
				}
				if (e.WasUpdated(nameof(Player.Constitution)) || e.WasUpdated(nameof(Player.BaseConstitution)) ||
					e.WasUpdated(nameof(Player.RaceConstitution)) || e.WasUpdated(nameof(Player.AppliedConstitution)))
				{
					UpdateStatDisplay(p.Constitution, p.BaseConstitution, p.RaceConstitution, p.AppliedConstitution, "Constitution", lblCon);
				}
				if (e.WasUpdated(nameof(Player.Charisma)) || e.WasUpdated(nameof(Player.BaseCharisma)) ||
					e.WasUpdated(nameof(Player.RaceCharisma)) || e.WasUpdated(nameof(Player.AppliedCharisma)))
				{
					UpdateStatDisplay(p.Charisma, p.BaseCharisma, p.RaceCharisma, p.AppliedCharisma, "Charisma", lblCha);
				}
				if (e.WasUpdated(nameof(Player.Power)) || e.WasUpdated(nameof(Player.BasePower)) ||
					e.WasUpdated(nameof(Player.RacePower)) || e.WasUpdated(nameof(Player.AppliedPower)))
				{
					UpdateStatDisplay(p.Power, p.BasePower, p.RacePower, p.AppliedPower, "Power", lblPow);
				}
			}
		}

		/// <summary>
		/// Builds a stat's tooltip and picks its colour from the current, base, maximum and applied
		/// values, then applies both on the UI thread. It reads gsThemeWindow and
		/// gsCharacterPanelTheme, so both must be set. Example: stat 14, base 16, applied 0 gives
		/// depleted -2 and remainder -2, so the tooltip lists Base 16 and Depleted -2 and the label
		/// takes the penalty colour.
		/// </summary>
		private void UpdateStatDisplay(short stat, short baseStat, short raceStat, short appliedStat, string statName, Label statLabel)
		{
			// depleted is the net gap between the current and base value. remainder is the part of
			// that gap not covered by applied items, skills or effects. Example: stat 18, base 16,
			// applied +3 gives depleted 2 and remainder -1.
			int depleted = stat - baseStat;
			// int arithmetic on short inputs, so the differences cannot overflow a short.
			int remainder = (depleted - appliedStat);

			// Lines are joined with \n, so the tooltip shows one line per part.
			string tt = $"{statName}: {stat}";

			// The Base line appears only when something modifies the stat.
			if ((baseStat != stat) || (remainder != 0) || (appliedStat != 0))
				tt += $"\nBase: {baseStat}";

			// This is the default colour. A theme colour left as Transparent keeps this foreground
			// instead of overriding it.
			Color colour = gsThemeWindow.ForegroundColour;

			// The +#;-#;0 format prints an explicit sign, so 3 shows as +3, -1 as -1 and zero as
			// 0.
			if (remainder != 0)
				tt += $"\nDepleted: {remainder:+#;-#;0}";

			// A stat with only an applied bonus shows Base and this line, but no Depleted line
			// when remainder is zero.
			if (appliedStat != 0)
				tt += $"\nItems/Skills/Ailments/Status Effects: {appliedStat:+#;-#;0}";

			// Colour follows the net change only. A positive net picks the bonus colour even when
			// the remainder is non-zero.
			if (depleted > 0) // Bonus
			{
				if (gsCharacterPanelTheme.StatBonus != Color.Transparent)
					colour = gsCharacterPanelTheme.StatBonus;
			}
			else if (depleted < 0) // Penalty
			{
				if (gsCharacterPanelTheme.StatPenalty != Color.Transparent)
					colour = gsCharacterPanelTheme.StatPenalty;
			}
			else if (depleted == 0)
			{
				// A net change of zero with a non-zero remainder means a gain and a loss cancel
				// out. Example: +2 from items against 2 points depleted.
				if (remainder != 0) // Both present
				{
					if (gsCharacterPanelTheme.StatBoth != Color.Transparent)
						colour = gsCharacterPanelTheme.StatBoth;
				}
			}

			// raceStat is shown as the stat's maximum.
			tt += $"\nMaximum: {raceStat}";

			// Tooltip and colour are set together on the label's UI thread.
			statLabel.UIThread(new MethodInvoker(() =>
			{
				toolTipStats.SetToolTip(statLabel, tt);
				statLabel.ForeColor = colour;
			}));
		}

		/// <summary>
		/// Prepares groups.
		/// </summary>
		private void GamePanelCharacter_Load(object sender, EventArgs e)
		{
			// Adds one group per StatTypes member in value order. ServerToClient_Stats indexes
			// Groups by the enum value.
			foreach (StatTypes T in Enum.GetValues(typeof(StatTypes)))
			{
				// Groups are keyed by member name and headed by its description. Enum.GetValues
				// returns members in value order, so with an empty group list the group index
				// equals the enum value.
				lvOtherStats.Groups.Add(T.ToString(), T.GetDescription());
			}
		}

		/// <summary>
		/// Sorts a stat into a display bucket. Anything not listed maps to Unknown and lands in
		/// Other Stats under that group.
		/// </summary>
		private static StatTypes GetStatType(CharacterStats stat)
		{
			// Each CharacterStats value maps to one bucket. ServerToClient_Stats drops some
			// buckets and some single stats, so the bucket alone does not decide whether a row is
			// shown.
			switch (stat)
			{
				case CharacterStats.CS_STAT_STR:
				case CharacterStats.CS_STAT_DEX:
				case CharacterStats.CS_STAT_CON:
				case CharacterStats.CS_STAT_INT:
				case CharacterStats.CS_STAT_WIS:
				case CharacterStats.CS_STAT_CHA:
				case CharacterStats.CS_STAT_POW:
					return StatTypes.Stats;

				case CharacterStats.CS_STAT_RACE_STR:
				case CharacterStats.CS_STAT_RACE_DEX:
				case CharacterStats.CS_STAT_RACE_CON:
				case CharacterStats.CS_STAT_RACE_INT:
				case CharacterStats.CS_STAT_RACE_WIS:
				case CharacterStats.CS_STAT_RACE_CHA:
				case CharacterStats.CS_STAT_RACE_POW:
					return StatTypes.RaceStats;

				case CharacterStats.CS_STAT_BASE_STR:
				case CharacterStats.CS_STAT_BASE_DEX:
				case CharacterStats.CS_STAT_BASE_CON:
				case CharacterStats.CS_STAT_BASE_INT:
				case CharacterStats.CS_STAT_BASE_WIS:
				case CharacterStats.CS_STAT_BASE_CHA:
				case CharacterStats.CS_STAT_BASE_POW:
					return StatTypes.BaseStats;

				case CharacterStats.CS_STAT_APPLIED_STR:
				case CharacterStats.CS_STAT_APPLIED_DEX:
				case CharacterStats.CS_STAT_APPLIED_CON:
				case CharacterStats.CS_STAT_APPLIED_INT:
				case CharacterStats.CS_STAT_APPLIED_WIS:
				case CharacterStats.CS_STAT_APPLIED_CHA:
				case CharacterStats.CS_STAT_APPLIED_POW:
					return StatTypes.AppliedStats;


				// Most Character stats are later dropped because the upper grid shows them.
				// CS_STAT_WEAP_IMP is moved to Equipment instead.
				case CharacterStats.CS_STAT_HP:
				case CharacterStats.CS_STAT_MAXHP:
				case CharacterStats.CS_STAT_SP:
				case CharacterStats.CS_STAT_MAXSP:
				case CharacterStats.CS_STAT_EXP:
				case CharacterStats.CS_STAT_WEAP_IMP:
				case CharacterStats.CS_STAT_SPEED:
				case CharacterStats.CS_STAT_FOOD:
				case CharacterStats.CS_STAT_TITLE:
				case CharacterStats.CS_STAT_GRACE:
				case CharacterStats.CS_STAT_MAXGRACE:
				case CharacterStats.CS_STAT_FLAGS:
				case CharacterStats.CS_STAT_LEVEL:
				case CharacterStats.CS_STAT_EXP64:
				case CharacterStats.CS_STAT_CHARFLAGS:
				case CharacterStats.CS_STAT_GOD:
					return StatTypes.Character;

				case CharacterStats.CS_STAT_GOLEM_HP:
				case CharacterStats.CS_STAT_GOLEM_MAXHP:
					return StatTypes.Golem;

				// Resistances go to lvResistances, where the value gets a % suffix.
				case CharacterStats.CS_STAT_RES_PHYS:
				case CharacterStats.CS_STAT_RES_MAG:
				case CharacterStats.CS_STAT_RES_FIRE:
				case CharacterStats.CS_STAT_RES_ELEC:
				case CharacterStats.CS_STAT_RES_COLD:
				case CharacterStats.CS_STAT_RES_CONFUSE:
				case CharacterStats.CS_STAT_RES_ACID:
				case CharacterStats.CS_STAT_RES_DRAIN:
				case CharacterStats.CS_STAT_RES_GHOSTHIT:
				case CharacterStats.CS_STAT_RES_POISON:
				case CharacterStats.CS_STAT_RES_SLOW:
				case CharacterStats.CS_STAT_RES_PARA:
				case CharacterStats.CS_STAT_RES_TURN_UNDEAD:
				case CharacterStats.CS_STAT_RES_FEAR:
				case CharacterStats.CS_STAT_RES_DEPLETE:
				case CharacterStats.CS_STAT_RES_DEATH:
				case CharacterStats.CS_STAT_RES_HOLYWORD:
				case CharacterStats.CS_STAT_RES_BLIND:
					return StatTypes.Resistances;

				// Equipment stats are mostly dropped later. CS_STAT_WEIGHT_LIM and CS_STAT_ARMOUR
				// reach lvOtherStats.
				case CharacterStats.CS_STAT_WC:
				case CharacterStats.CS_STAT_AC:
				case CharacterStats.CS_STAT_DAMAGE:
				case CharacterStats.CS_STAT_ARMOUR:
				case CharacterStats.CS_STAT_WEAP_SP:
				case CharacterStats.CS_STAT_RANGE:
				case CharacterStats.CS_STAT_WEIGHT_LIM:
				case CharacterStats.CS_STAT_ITEM_POWER:
					return StatTypes.Equipment;

				// Spell stats go to lvSpellStats and may expand into several rows.
				case CharacterStats.CS_STAT_SPELL_ATTUNE:
				case CharacterStats.CS_STAT_SPELL_REPEL:
				case CharacterStats.CS_STAT_SPELL_DENY:
					return StatTypes.Spell;

				default:
					return StatTypes.Unknown;
			}
		}

		/// <summary>
		/// Member order is also the group index order in lvOtherStats.
		/// </summary>
		private enum StatTypes
		{
			/// <summary>
			/// Members without explicit values run from 0, so Character is 0 and Unknown is 9.
			/// </summary>
			Character,
			Golem,
			Equipment,
			Resistances,
			Stats,
			Spell,

			/// <summary>
			/// The Description text becomes the group header in lvOtherStats.
			/// </summary>
			[Description("Maximum Stats")]
			RaceStats,
			[Description("Base Stats")]
			BaseStats,
			[Description("Stats from Applied Items")]
			AppliedStats,
			/// <summary>
			/// Unknown must stay last only as long as the group indexes are expected to follow
			/// declaration order.
			/// </summary>
			Unknown
		};

		/// <summary>
		/// Turns one server stat message into rows of one of the three lists. It names the stat,
		/// picks the bucket, target list and display values, drops stats shown elsewhere, then
		/// adds, updates or removes that stat's rows on the UI thread.
		/// </summary>
		private void ServerToClient_Stats(object sender, StatEventArgs e)
		{
			CharacterStats stat = e.Stat;
			// Values not defined in CharacterStats keep their ToString text. Only defined members
			// get a description.
			string StatName = stat.ToString();

			// Enum.IsDefined guards GetDescription against values the enum does not name.
			if (Enum.IsDefined(typeof(CharacterStats), e.Stat))
				StatName = e.Stat.GetDescription();

			// Most stats have one display value. Only spell stats replace this list with several.
			var StatDisplayValues = new List<string> { e.ValueAsString };
			StatTypes statType = GetStatType(e.Stat);

			// Character, Equipment and Unknown stats stay with these defaults and land in
			// lvOtherStats.
			ListView listview = lvOtherStats;
			var listviewupdater = lvOtherStatsUpdater;

			// Core, race, base, applied and golem stats are shown in the upper grid from
			// PlayerManager data, so they never get a list row.
			switch (statType)
			{
				case StatTypes.Golem:
				case StatTypes.Stats:
				case StatTypes.RaceStats:
				case StatTypes.BaseStats:
				case StatTypes.AppliedStats:
					return;

				// uint.Parse throws a FormatException when the value text is not an unsigned
				// number.
				case StatTypes.Spell:
					listview = lvSpellStats;
					listviewupdater = lvSpellStatsUpdater;
					// A spell stat expands to one display value, and later one row, per entry
					// returned by GetSpellPaths.
					StatDisplayValues = gameInstance.InfoManager?.GetSpellPaths(uint.Parse(e.ValueAsString));
					break;

				case StatTypes.Resistances:
					listview = lvResistances;
					listviewupdater = lvResistancesUpdater;
					// Example: a raw value of 25 shows as "25%".
					StatDisplayValues[0] = $"{e.ValueAsString}%";
					break;
			}

			stat = e.Stat;
			// These stats fall under Character or Equipment but already have labels in the upper
			// grid, so they are dropped here too.
			switch (stat)
			{
				case CharacterStats.CS_STAT_HP:
				case CharacterStats.CS_STAT_MAXHP:
				case CharacterStats.CS_STAT_SP:
				case CharacterStats.CS_STAT_MAXSP:
				case CharacterStats.CS_STAT_EXP:
				case CharacterStats.CS_STAT_SPEED:
				case CharacterStats.CS_STAT_FOOD:
				case CharacterStats.CS_STAT_TITLE:
				case CharacterStats.CS_STAT_GRACE:
				case CharacterStats.CS_STAT_MAXGRACE:
				case CharacterStats.CS_STAT_FLAGS:
				case CharacterStats.CS_STAT_LEVEL:
				case CharacterStats.CS_STAT_EXP64:
				case CharacterStats.CS_STAT_CHARFLAGS:
				case CharacterStats.CS_STAT_GOD:
				case CharacterStats.CS_STAT_WC:
				case CharacterStats.CS_STAT_AC:
				case CharacterStats.CS_STAT_DAMAGE:
				case CharacterStats.CS_STAT_WEAP_SP:
				case CharacterStats.CS_STAT_RANGE:
				case CharacterStats.CS_STAT_ITEM_POWER:
					return;
				case CharacterStats.CS_STAT_WEAP_IMP:
					StatName = "Weapon Improvements";
					// Integer division truncates. A raw value of 10 shows 7, and 4 shows 5.
					StatDisplayValues[0] = $"{((e.ValueInt16 / 5) + 5)}";
					// Moving the bucket to Equipment puts the row in the Equipment group of
					// lvOtherStats.
					statType = StatTypes.Equipment;
					break;
				case CharacterStats.CS_STAT_WEIGHT_LIM:
					// n1 gives one decimal, so 12.34 shows as "12.3%".
					StatDisplayValues[0] = $"{e.ValueFloat:n1}%";
					break;
			}

			// The matching, adding and removing below all run on the list's UI thread, together
			// with the column refit.
			listview.UIThread(new MethodInvoker(() =>
			{
				// Rows are matched by the stat stored in Tag, and rows with no Tag are ignored.
				// One stat can own several rows.
				var items = listview.Items.OfType<ListViewItem>().Where(x => x.Tag != null)
					.Where(x => (CharacterStats)x.Tag == e.Stat).ToList();

				// A stat whose raw value is "0", or whose display list is empty or blank, gets no
				// row. Any rows it already has are removed below.
				bool DisplayItem = ((StatDisplayValues.Count > 0) && (!String.IsNullOrWhiteSpace(StatDisplayValues[0])) && (e.ValueAsString != "0"));

				// A stat with no rows yet gets new ones only when it is displayable.
				if (items.Count == 0)
				{
					if (DisplayItem)
					{
						// The updater is notified before the list changes, so it can wrap the
						// change in a BeginUpdate and EndUpdate.
						listviewupdater.NotifyUpdate();

						foreach (string displayValue in StatDisplayValues)
						{
							var newItem = listview.Items.Add(StatName);
							newItem.SubItems.Add(displayValue);
							newItem.ToolTipText = StatName + ": " + displayValue;
							// Only lvOtherStats has groups. The group is picked by the enum value,
							// which relies on the order set up in GamePanelCharacter_Load.
							if (listview == lvOtherStats)
								newItem.Group = listview.Groups[(int)statType];
							newItem.Tag = e.Stat;
						}
					}
				}
				else
				{
					// A stat that became "0" or blank loses all its rows.
					if (!DisplayItem)
					{
						listviewupdater.NotifyUpdate();

						foreach (var item in items)
							listview.Items.Remove(item);
					}
					else
					{
						// With the same row count, text is updated in place and the updater is
						// notified only when a value really changed. A different count means the
						// stat's rows are rebuilt.
						if (items.Count == StatDisplayValues.Count)
						{
							// Rows and display values are paired by position, in the order the
							// rows were added.
							for (int x = 0; x < items.Count; x++)
							{
								var item = items[x];
								var displayValue = StatDisplayValues[x];

								// SubItems[1] is the value column, so only a changed value touches
								// the row.
								if (item.SubItems[1].Text != displayValue)
								{
									listviewupdater.NotifyUpdate();

									item.SubItems[1].Text = displayValue;
									item.ToolTipText = StatName + ": " + displayValue;
								}
							}
						}
						else
						{
							// A different row count, for example a spell stat that now has three
							// paths instead of two, removes all old rows and adds new ones.
							listviewupdater.NotifyUpdate();

							foreach (var item in items)
								listview.Items.Remove(item);

							foreach (string displayValue in StatDisplayValues)
							{
								var newItem = listview.Items.Add(StatName);
								newItem.SubItems.Add(displayValue);
								newItem.ToolTipText = StatName + ": " + displayValue;
								if (listview == lvOtherStats)
									newItem.Group = listview.Groups[(int)statType];
								newItem.Tag = e.Stat;
							}
						}
					}
				}

				// Columns are refitted after every change: a 75/25 split for resistances and other
				// stats, auto-fit for spell stats.
				if (listview.View == View.Details)
				{
					// ResizeColumns gives the name and value columns 75% and 25% of the width.
					if ((listview == lvResistances) || (listview == lvOtherStats))
						listview.ResizeColumns(new float[] { 0.75F, 0.25F });
					else
						listview.AutoResizeAllColumns();
				}
				else if (listview.View == View.SmallIcon)
				{
					listview.FixGroupedSmallIconColumns();
				}
			}));
		}

		/// <summary>
		/// BeginStats and EndStats bracket a burst of stat messages so the three lists refresh
		/// once.
		/// </summary>
		private void ServerToClient_BeginStats(object sender, EventArgs e)
		{
			// Each BeginStats must be matched by an EndStats, or the lists stay in update mode.
			lvResistancesUpdater.BeginUpdate();
			lvSpellStatsUpdater.BeginUpdate();
			lvOtherStatsUpdater.BeginUpdate();
		}

		private void ServerToClient_EndStats(object sender, EventArgs e)
		{
			// Ends the three stat list batches in the same order they were started.
			lvResistancesUpdater.EndUpdate();
			lvSpellStatsUpdater.EndUpdate();
			lvOtherStatsUpdater.EndUpdate();
		}

		/// <summary>
		/// Does the same column refit as the stats handler, because the list width changes with the
		/// panel.
		/// </summary>
		private void GamePanelCharacter_SizeChanged(object sender, EventArgs e)
		{
			// Another overly-fussy control which ignores the Value from AutoResizeAllColumns when creating the control
			if (lvResistances.View == System.Windows.Forms.View.Details)
			{
				lvResistances.ResizeColumns(new float[] { 0.75F, 0.25F });
			}

			if (lvSpellStats.View == System.Windows.Forms.View.Details)
			{
				lvSpellStats.AutoResizeAllColumns();
			}

			if (lvOtherStats.View == System.Windows.Forms.View.Details)
			{
				lvOtherStats.ResizeColumns(new float[] { 0.75F, 0.25F });
			}

			// The equipment rows put the weight at the right edge, so they are repainted for the
			// new width.
			lbEquipment.Invalidate();
		}

		/// <summary>
		/// Same refit as on resize, run when the panel is first shown.
		/// </summary>
		private void GamePanelCharacter_Shown(object sender, EventArgs e)
		{
			// Another overly-fussy control which ignores the Value from AutoResizeAllColumns when creating the control
			if (lvResistances.View == System.Windows.Forms.View.Details)
			{
				lvResistances.ResizeColumns(new float[] { 0.75F, 0.25F });
			}

			if (lvSpellStats.View == System.Windows.Forms.View.Details)
			{
				lvSpellStats.AutoResizeAllColumns();
			}

			if (lvOtherStats.View == System.Windows.Forms.View.Details)
			{
				lvOtherStats.ResizeColumns(new float[] { 0.75F, 0.25F });
			}

			lbEquipment.Invalidate();
		}

		/// <summary>
		/// Wired to all four header labels, so one handler serves every section.
		/// </summary>
		private void lblHeaderToggle_Click(object sender, EventArgs e)
		{
			Control ctrl = sender as Control;
			while (ctrl != null)
			{
				// Walks up from the clicked label to the header panel that sits directly in
				// tlpInfo. Each section's content lies one row below its header.
				int row = tlpInfo.GetRow(ctrl);
				// The climb stops at the first ancestor for which tlpInfo.GetRow returns a row
				// other than -1.
				if (row != -1)
				{
					row++;

					// Shift-click calls ShowOnlyRow instead of toggling the single section.
					if (Control.ModifierKeys.HasFlag(Keys.Shift))
					{
						tlpRowCollapser.ShowOnlyRow(row);
					}
					else
					{
						tlpRowCollapser.ToggleRow(row);
					}
					break;
				}
				// If no ancestor has a row, the click changes nothing.
				ctrl = ctrl.Parent;
			}

		}

		/// <summary>
		/// Wired to the four ellipsis labels. It finds the content row like lblHeaderToggle_Click,
		/// then opens the size menu.
		/// </summary>
		private void lblHeaderExpand_Click(object sender, EventArgs e)
		{
			Control ctrl = sender as Control;
			while (ctrl != null)
			{
				int row = tlpInfo.GetRow(ctrl);
				if (row != -1)
				{
					row++;

					// ctrl was moved up the parent chain, so it is reset to make the menu open at
					// the clicked label.
					ctrl = sender as Control;
					// The chosen row travels in the menu Tag to cmsRowOptions_ItemClicked.
					cmsRowOptions.Tag = row;
					// Cursor.Position is in screen coordinates, so PointToClient converts it so
					// the menu opens under the pointer.
					cmsRowOptions.Show(ctrl, ctrl.PointToClient(Cursor.Position));
					break;
				}
				ctrl = ctrl.Parent;
			}

		}

		/// <summary>
		/// Example: the 50% item yields SetHeight(row, 50) and then ShowRow(row) for the row stored
		/// when the menu opened.
		/// </summary>
		private void cmsRowOptions_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
		{
			// Unboxes the row saved by lblHeaderExpand_Click, so the menu must be opened through
			// that handler.
			int row = (int)cmsRowOptions.Tag;
			// Every menu item must carry its height as a numeric Tag string, "10" to "100".
			int height = int.Parse(e.ClickedItem.Tag as string);
			tlpRowCollapser.SetHeight(row, height);
			// Choosing a size also reopens the section if it was collapsed.
			tlpRowCollapser.ShowRow(row);
		}

		/// <summary>
		/// A collapsed section shows ExpandRight and an open one ExpandDown.
		/// </summary>
		private void TlpRowCollapser_RowsChanged(object sender, EventArgs e)
		{
			lblHeaderResistances.Image = tlpRowCollapser.IsHidden(rowResistances) ? Resources.ExpandRight_16x : Resources.ExpandDown_16x;
			lblHeaderSpellStats.Image = tlpRowCollapser.IsHidden(rowSpellStats) ? Resources.ExpandRight_16x : Resources.ExpandDown_16x;
			lblHeaderEquipment.Image = tlpRowCollapser.IsHidden(rowEquipment) ? Resources.ExpandRight_16x : Resources.ExpandDown_16x;
			lblHeaderOtherStats.Image = tlpRowCollapser.IsHidden(rowOtherStats) ? Resources.ExpandRight_16x : Resources.ExpandDown_16x;
		}

		/// <summary>
		/// The four toolbar buttons toggle the same rows the header labels do.
		/// </summary>
		private void tsbToggleResistances_Click(object sender, EventArgs e)
		{
			tlpRowCollapser.ToggleRow(rowResistances);
		}

		private void tsbToggleSpellStats_Click(object sender, EventArgs e)
		{
			tlpRowCollapser.ToggleRow(rowSpellStats);
		}

		private void tsbToggleEquipment_Click(object sender, EventArgs e)
		{
			tlpRowCollapser.ToggleRow(rowEquipment);
		}

		private void tsbToggleOtherStats_Click(object sender, EventArgs e)
		{
			tlpRowCollapser.ToggleRow(rowOtherStats);
		}

		/// <summary>
		/// Inserts before the first top-level item with a higher ClientType, or with the same
		/// ClientType and a name that sorts after this one. Otherwise the item is appended. Equal
		/// names go after existing entries. Entries whose item is not found, or is in a container,
		/// are skipped when comparing.
		/// </summary>
		private void AddSortedItem(Item item)
		{
			// Equipped items are sorted by client "type", rather than name
			for (int i = 0; i < lbEquipment.Items.Count; i++)
			{
				// lbEquipment holds item tags, not Item objects, so each entry is looked up
				// through ItemManager.
				Item listed = gameInstance.ItemManager.GetItemByTag((uint)lbEquipment.Items[i]);
				// Example: inserting a ClientType 5 "Bow" into entries of type 3, 5 "Axe" and 7.
				// String.Compare("Axe", "Bow") is negative, so it goes before the type 7 entry.
				// String.Compare is culture-sensitive and case-sensitive.
				if ((listed != null) && (listed.IsInContainer == false))
				{
					if (listed.ClientType == item.ClientType)
					{
						if (String.Compare(listed.Name, item.Name) > 0)
						{
							// The list stores only the item's tag, which DrawItem and the actions
							// resolve through ItemManager.
							lbEquipment.Items.Insert(i, item.Tag);
							return;
						}
					}
					else if (listed.ClientType > item.ClientType)
					{
						lbEquipment.Items.Insert(i, item.Tag);
						return;
					}
				}
			}

			// Reached when nothing later sorts after the item, including an empty list.
			lbEquipment.Items.Add(item.Tag);
		}

		/// <summary>
		/// Keeps lbEquipment's tag list in step with ItemManager. Adds, removals and equip changes
		/// edit the list on the UI thread, while batch markers drive lbEquipmentUpdater.
		/// </summary>
		private void ItemManager_DataChanged(object sender, DataUpdatedEventArgs<Item> e)
		{
			switch (e.Modification)
			{
				case DataModificationTypes.Added:
					// Only applied items the player can carry are listed. Ground and no-pick items
					// are ignored.
					if (!e.Data.IsOnGround && !e.Data.IsNoPick && e.Data.IsApplied)
					{
						// The updater is notified on the calling thread, before the add is queued.
						lbEquipmentUpdater.NotifyUpdate();
						lbEquipment.UIThread(new MethodInvoker(() => { AddSortedItem(e.Data); }));
					}
					break;

				case DataModificationTypes.Removed:
					// Removal checks whether the tag is listed rather than IsApplied, so a listed
					// tag is removed whatever its applied state.
					if (!e.Data.IsOnGround && !e.Data.IsNoPick && !e.Data.IsInContainer)
					{
						// Cast<uint> relies on every entry in lbEquipment being a boxed uint tag.
						int index = lbEquipment.Items.Cast<uint>().ToList().FindIndex(x => x == e.Data.Tag);
						if (index != -1)
						{
							lbEquipmentUpdater.NotifyUpdate();
							lbEquipment.UIThread(new MethodInvoker(() =>
							{
								lbEquipment.Items.RemoveAt(index);
							}));
						}
					}
					break;

				case DataModificationTypes.Updated:
					if (!e.Data.IsOnGround && !e.Data.IsNoPick)
					{
						// IsApplied decides whether the item belongs in the list.
						bool itemVisible = e.Data.IsApplied;

						// A change to Flags or Location can equip or unequip an item. When list
						// membership differs from IsApplied, the item is added or removed and the
						// case ends there.
						if (e.WasUpdated(nameof(Item.Flags)) || e.WasUpdated(nameof(Item.Location)))
						{
							// Example: a listed item whose Flags change so that IsApplied is false
							// shows Any true against false, and is removed.
							if (lbEquipment.Items.Cast<uint>().Any(x => x == e.Data.Tag) != itemVisible)
							{
								lbEquipmentUpdater.NotifyUpdate();
								lbEquipment.UIThread(new MethodInvoker(() =>
								{
									if (itemVisible)
										AddSortedItem(e.Data);
									else
										lbEquipment.Items.Remove(e.Data.Tag);
								}));
								break;
							}
						}

						// Otherwise the row only needs repainting. Inside a Begin/EndModifications
						// batch the updater is notified instead of invalidating at once.
						if (itemVisible)
						{
							lbEquipmentUpdater.NotifyUpdate();
							// Updating is true inside a MultiCommandStart and MultiCommandEnd
							// pair, when the updater handles the redraw.
							if (lbEquipmentUpdater.Updating == false)
							{
								lbEquipment.Invalidate();
							}
						}
					}
					break;


				// Cleared empties the list without notifying the updater.
				case DataModificationTypes.Cleared:
					lbEquipment.UIThread(new MethodInvoker(() =>
					{
						lbEquipment.Items.Clear();
					}));
					break;

				// BeginModifications and EndModifications bracket a batch so the list redraws once
				// at the end.
				case DataModificationTypes.MultiCommandStart:
					// Each MultiCommandStart must be followed by MultiCommandEnd to end the batch.
					lbEquipmentUpdater.BeginUpdate();
					break;

				case DataModificationTypes.MultiCommandEnd:
					lbEquipmentUpdater.EndUpdate();
					break;
			}
		}

		/// <summary>
		/// Index -1 means there is no entry to look up, so nothing is drawn.
		/// </summary>
		private void lbEquipment_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index == -1)
				return;

			ListBox lb = sender as ListBox;
			// The entry is a boxed uint tag and is resolved to the live item for drawing.
			Item item = gameInstance.ItemManager.GetItemByTag((uint)lb.Items[e.Index]);
			DrawItem(e, item, gameInstance, gsThemeWindow, lb);
		}

		/// <summary>
		/// Static and public, it takes everything it draws with as arguments and uses no panel
		/// state.
		/// </summary>
		public static void DrawItem(DrawItemEventArgs e, Item item, GameInstance gameInstance, RenmeFen.DockClient.Core.GameSettings.GameSettingsThemeWindow gsThemeWindow, ListBox lb)
		{
			// With any argument null, not even the background is drawn.
			if (e == null || item == null || gameInstance == null)
				return;

			// Example: a 258 px wide row 16 px high gives 32 px of face, 65 px of weight and 161
			// px of name.
			int weightWidth = 65;
			// Row layout: the face box on the left is twice the row height (32 px at ItemHeight
			// 16), 65 px on the right hold the weight, and the name fills the rest.
			int faceWidth = e.Bounds.Height * 2;
			var faceBounds = e.Bounds.SliceLeft(faceWidth, out Rectangle validBounds);
			var weightBounds = validBounds.SliceRight(weightWidth, out Rectangle nameBounds);

			// The background is drawn first so the face and text sit on top of it.
			GameSettingsThemeWindowHelper.DrawThemedBackground(gsThemeWindow, lb, e);

			// When no image is returned, the face area keeps only the background.
			var faceimage = gameInstance.FaceManager.GetFace(item.Face, null, true);
			if (faceimage != null)
			{
				// The face is fitted into faceBounds with ScaleAspect and then placed at the
				// middle left.
				var faceSized = new Rectangle(Point.Empty, faceimage.Size).ScaleAspect(faceBounds);
				faceSized = faceSized.Align(faceBounds, ContentAlignment.MiddleLeft);
				e.Graphics.DrawImage(faceimage, faceSized);
			}

			// Example: NumberOf 3 shows "3 " followed by the title-cased plural name. A NumberOf
			// of 0 or 1 uses the singular name.
			string name = string.Empty;
			// Stacks of two or more show the count with the plural name. A single item shows its
			// name alone.
			if (item.NumberOf >= 2)
				name += $"{item.NumberOf} {item.NamePlural.ToTitleCase()}";
			else
				name = item.Name.ToTitleCase();

			var textColour = GameSettingsThemeWindowHelper.GetThemedForegroundColour(gsThemeWindow, lb, e);
			
			using (StringFormat sf = new StringFormat
			{
				Alignment = StringAlignment.Near,
				LineAlignment = StringAlignment.Center,
				FormatFlags = StringFormatFlags.NoWrap,
			})
			{
				// NoWrap keeps long names on one line inside nameBounds.
				e.DrawString(name, nameBounds, null, textColour, sf);

				// n2 gives two decimals, so a weight of 1.5 shows as "1.50 kg". Items without
				// weight leave that area empty.
				if (item.HasWeight)
					e.DrawString($"{item.Weight:n2} kg", weightBounds, null, textColour, sf);
			}
		}

		/// <summary>
		/// Wired to both Click and DoubleClick of the left arrow label. Nothing is sent without a
		/// valid player.
		/// </summary>
		private void btnRotateBackward_Click(object sender, EventArgs e)
		{
			if (gameInstance.ValidPlayer)
			{
				gameInstance.UserCommandManager.SendUserCommand("rotateshoottype -", 0);
			}
		}

		/// <summary>
		/// Sends the same command without the "-" argument, to step in the other direction.
		/// </summary>
		private void btnRotateForward_Click(object sender, EventArgs e)
		{
			if (gameInstance.ValidPlayer)
			{
				gameInstance.UserCommandManager.SendUserCommand("rotateshoottype", 0);
			}
		}

		/// <summary>
		/// Sets up action menu to add and execute actions on equipped items.
		/// </summary>
		private void SetupActions()
		{
			// Alt+X is registered as the Examine shortcut, and Unequip has none.
			_listBoxActionHelper.AddAction("Examine", null, (item) =>
			{
				// The list stores boxed uint tags. The object must be unboxed as uint before
				// converting to int, because unboxing straight to int throws InvalidCastException.
				gameInstance.ClientToServer.SendProtocolExamine((int)(uint)item);
			}, ActionShortcuts.Alt | ActionShortcuts.X);
			_listBoxActionHelper.AddAction("Unequip", null, (item) =>
			{
				Item equippedItem = gameInstance.ItemManager.GetItemByTag((uint)item);
				// Unequip is sent by item name. A tag that no longer resolves sends nothing.
				if (equippedItem != null)
					gameInstance.UserCommandManager.SendApplyUnapply(equippedItem.Name);
			});
		}

		/// <summary>
		/// Background and foreground are applied to the same twelve controls.
		/// </summary>
		protected override IEnumerable<Control> ApplyThemeBackgroundColour =>
			base.ApplyThemeBackgroundColour.Concat(new Control[] {
				lbEquipment, lvResistances, lvSpellStats, lvOtherStats, tlpStats, tlpInfo,
				lblRotateBackward, lblRotateForward, lblHeaderEquipment, lblHeaderResistances, lblHeaderSpellStats, lblHeaderOtherStats,
			});

		protected override IEnumerable<Control> ApplyThemeForegroundColour =>
			base.ApplyThemeForegroundColour.Concat(new Control[] {
				lbEquipment, lvResistances, lvSpellStats, lvOtherStats, tlpStats, tlpInfo,
				lblRotateBackward, lblRotateForward, lblHeaderEquipment, lblHeaderResistances, lblHeaderSpellStats, lblHeaderOtherStats,
			});

		/// <summary>
		/// The two rotate labels are left out here because ThemeChanged gives them a bold font of
		/// their own.
		/// </summary>
		protected override IEnumerable<Control> ApplyThemeFont =>
			base.ApplyThemeFont.Concat(new Control[] {
				lbEquipment, lvResistances, lvSpellStats, lvOtherStats, tlpStats, tlpInfo,
				lblHeaderEquipment, lblHeaderResistances, lblHeaderSpellStats, lblHeaderOtherStats,
			});

		/// <summary>
		/// The action menu and the row size menu are themed along with the toolbar.
		/// </summary>
		protected override IEnumerable<ToolStrip> ApplyThemeToolStrip =>
			base.ApplyThemeToolStrip.Concat(_listBoxActionHelper.ActionMenu).Concat(cmsRowOptions);

		/// <summary>
		/// The base runs first, then the list helpers get the theme, then the setting name decides
		/// any extra work.
		/// </summary>
		protected override void ThemeChanged(Core.GameSettings.GameSettingsThemeWindow theme, Common.Settings.SettingChangedEventArgs e)
		{
			base.ThemeChanged(theme, e);

			lvResistancesThemeHelper.Theme = theme;
			lvSpellStatsThemeHelper.Theme = theme;
			lvOtherStatsThemeHelper.Theme = theme;

			switch (e.SettingName)
			{
				case nameof(Core.GameSettings.GameSettingsThemeWindow.Font):
					// A null theme font leaves every label below with its current font.
					if (theme.Font != null)
					{
						foreach (var lbl in new[]
						{
							lblDescLevel, lblDescExp, lblRotateBackward, lblRotateForward,
							lblDescHealth, lblDescMana, lblDescGrace, lblDescFood,
							lblDescSpeed, lblDescGod, lblDescGolem,
							lblDescWeapClass,lblDescWeapSpeed,lblDescArmourClass,lblRangeType,
							lblDescStr,lblDescDex,lblDescInt,lblDescWis,lblDescCon,lblDescCha,lblDescPow,
							lblDescDamage,lblDescDamagePerSec
						})
						{
							// Descriptive labels keep bold on top of the theme font.
							lbl.Font = new System.Drawing.Font(theme.Font.FontFamily, theme.Font.Size, theme.Font.Style | FontStyle.Bold);
						}

						// The player title is drawn 2 points larger than the theme font.
						lblPlayerTitle.Font = new System.Drawing.Font(theme.Font.FontFamily, theme.Font.Size + 2, theme.Font.Style | FontStyle.Bold); ;
					}
					break;
				case nameof(Core.GameSettings.GameSettingsThemeWindow.ForegroundColour):
					// Stat colours fall back to the foreground colour, so a change here redraws
					// all seven stats.
					var player = gameInstance.PlayerManager.Player;
					// Reads the current Player from PlayerManager, so a player object must exist
					// when the foreground colour changes.
					UpdateStatDisplay(player.Strength, player.BaseStrength, player.RaceStrength, player.AppliedStrength, "Strength", lblStr);
					UpdateStatDisplay(player.Dexterity, player.BaseDexterity, player.RaceDexterity, player.AppliedDexterity, "Dexterity", lblDex);
					UpdateStatDisplay(player.Intellegence, player.BaseIntellegence, player.RaceIntellegence, player.AppliedIntellegence, "Intellegence", lblInt);
					UpdateStatDisplay(player.Wisdom, player.BaseWisdom, player.RaceWisdom, player.AppliedWisdom, "Wisdom", lblWis);
					UpdateStatDisplay(player.Constitution, player.BaseConstitution, player.RaceConstitution, player.AppliedConstitution, "Constitution", lblCon);
					UpdateStatDisplay(player.Charisma, player.BaseCharisma, player.RaceCharisma, player.AppliedCharisma, "Charisma", lblCha);
					UpdateStatDisplay(player.Power, player.BasePower, player.RacePower, player.AppliedPower, "Power", lblPow);
					break;
			}

			// The equipment list is owner-drawn with theme colours, so it is repainted on every
			// theme change.
			lbEquipment.Invalidate();
		}

		/// <summary>
		/// The sender check limits this to the panel's own colour page. Other setting names are
		/// ignored.
		/// </summary>
		private void Settings_SettingsChanged(object sender, Common.Settings.SettingChangedEventArgs e)
		{
			if (sender == gsCharacterPanelTheme)
			{
				switch (e.SettingName)
				{
					// A change to any of the three stat colours redraws all seven stats.
					case nameof(GameSettingsCharacterPanelTheme.StatBonus):
					case nameof(GameSettingsCharacterPanelTheme.StatPenalty):
					case nameof(GameSettingsCharacterPanelTheme.StatBoth):
						UpdateStatDisplay(gameInstance.PlayerManager.Player.Strength, gameInstance.PlayerManager.Player.BaseStrength, gameInstance.PlayerManager.Player.RaceStrength, gameInstance.PlayerManager.Player.AppliedStrength, "Strength", lblStr);
						UpdateStatDisplay(gameInstance.PlayerManager.Player.Dexterity, gameInstance.PlayerManager.Player.BaseDexterity, gameInstance.PlayerManager.Player.RaceDexterity, gameInstance.PlayerManager.Player.AppliedDexterity, "Dexterity", lblDex);
						UpdateStatDisplay(gameInstance.PlayerManager.Player.Intellegence, gameInstance.PlayerManager.Player.BaseIntellegence, gameInstance.PlayerManager.Player.RaceIntellegence, gameInstance.PlayerManager.Player.AppliedIntellegence, "Intellegence", lblInt);
						UpdateStatDisplay(gameInstance.PlayerManager.Player.Wisdom, gameInstance.PlayerManager.Player.BaseWisdom, gameInstance.PlayerManager.Player.RaceWisdom, gameInstance.PlayerManager.Player.AppliedWisdom, "Wisdom", lblWis);
						UpdateStatDisplay(gameInstance.PlayerManager.Player.Constitution, gameInstance.PlayerManager.Player.BaseConstitution, gameInstance.PlayerManager.Player.RaceConstitution, gameInstance.PlayerManager.Player.AppliedConstitution, "Constitution", lblCon);
						UpdateStatDisplay(gameInstance.PlayerManager.Player.Charisma, gameInstance.PlayerManager.Player.BaseCharisma, gameInstance.PlayerManager.Player.RaceCharisma, gameInstance.PlayerManager.Player.AppliedCharisma, "Charisma", lblCha);
						UpdateStatDisplay(gameInstance.PlayerManager.Player.Power, gameInstance.PlayerManager.Player.BasePower, gameInstance.PlayerManager.Player.RacePower, gameInstance.PlayerManager.Player.AppliedPower, "Power", lblPow);
						break;
				}
			}
		}

		/// <summary>
		/// The base class loads its own data first. Then the row record, if present, sets each
		/// section's height and visibility.
		/// </summary>
		protected override void LoadCustomLayout(CustomLayoutData layoutData)
		{
			base.LoadCustomLayout(layoutData);

			// The layout holds eight ints: height, then a visible flag (0 means hidden), for
			// Resistances, SpellStats, Equipment and OtherStats. This order must match
			// SaveCustomLayout.
			if (layoutData.Load("row", 8, out int[] row))
			{
				// i advances by two per section, a height then a flag. Example: 30, 1, 25, 0 gives
				// Resistances height 30 shown and SpellStats height 25 hidden.
				int i = 0;

				tlpRowCollapser.SetHeight(rowResistances, row[i++]);
				if (row[i++] == 0)
					tlpRowCollapser.HideRow(rowResistances);
				else
					tlpRowCollapser.ShowRow(rowResistances);

				tlpRowCollapser.SetHeight(rowSpellStats, row[i++]);
				if (row[i++] == 0)
					tlpRowCollapser.HideRow(rowSpellStats);
				else
					tlpRowCollapser.ShowRow(rowSpellStats);

				tlpRowCollapser.SetHeight(rowEquipment, row[i++]);
				if (row[i++] == 0)
					tlpRowCollapser.HideRow(rowEquipment);
				else
					tlpRowCollapser.ShowRow(rowEquipment);

				tlpRowCollapser.SetHeight(rowOtherStats, row[i++]);
				if (row[i++] == 0)
					tlpRowCollapser.HideRow(rowOtherStats);
				else
					tlpRowCollapser.ShowRow(rowOtherStats);
			}
			else
			{
				// With no saved layout, the same defaults as ResetCustomLayout apply.
				tlpRowCollapser.ShowRow(rowResistances);
				tlpRowCollapser.HideRow(rowSpellStats);
				tlpRowCollapser.ShowRow(rowEquipment);
				tlpRowCollapser.HideRow(rowOtherStats);
				tlpRowCollapser.ResetHeights();
			}
		}

		/// <summary>
		/// Writes the record in the order LoadCustomLayout reads it, with 1 for shown and 0 for
		/// hidden.
		/// </summary>
		protected override void SaveCustomLayout(CustomLayoutData layoutData)
		{
			base.SaveCustomLayout(layoutData);

			layoutData.Save("row", 8, new[]
			{
				(int)tlpRowCollapser.GetHeight(rowResistances), tlpRowCollapser.IsHidden(rowResistances) ? 0 : 1,
				(int)tlpRowCollapser.GetHeight(rowSpellStats), tlpRowCollapser.IsHidden(rowSpellStats) ? 0 : 1,
				(int)tlpRowCollapser.GetHeight(rowEquipment), tlpRowCollapser.IsHidden(rowEquipment) ? 0 : 1,
				(int)tlpRowCollapser.GetHeight(rowOtherStats), tlpRowCollapser.IsHidden(rowOtherStats) ? 0 : 1,
			});
		}

		/// <summary>
		/// Resistances and Equipment are shown, SpellStats and OtherStats hidden, and all heights
		/// reset. This matches the load fallback.
		/// </summary>
		protected override void ResetCustomLayout()
		{
			base.ResetCustomLayout();
			tlpRowCollapser.ShowRow(rowResistances);
			tlpRowCollapser.HideRow(rowSpellStats);
			tlpRowCollapser.ShowRow(rowEquipment);
			tlpRowCollapser.HideRow(rowOtherStats);

			tlpRowCollapser.ResetHeights();
		}

		/// <summary>
		/// The four lists are suspended directly here, not through their updaters.
		/// </summary>
		public override void BeforeLoadLayout()
		{
			base.BeforeLoadLayout();
			// Updates are suspended while the layout loads, and AfterLoadLayout must end each one.
			lvResistances.BeginUpdate();
			lvSpellStats.BeginUpdate();
			lbEquipment.BeginUpdate();
			lvOtherStats.BeginUpdate();
		}

		/// <summary>
		/// Each EndUpdate here matches a BeginUpdate in BeforeLoadLayout.
		/// </summary>
		public override void AfterLoadLayout()
		{
			base.AfterLoadLayout();
			lvResistances.EndUpdate();
			lvSpellStats.EndUpdate();
			lbEquipment.EndUpdate();
			lvOtherStats.EndUpdate();
		}

		/// <summary>
		/// Starts a drag from the equipment header icon that carries commands for the current
		/// equipped list.
		/// </summary>
		private void lblSaveEquipment_MouseDown(object sender, MouseEventArgs e)
		{
			// There is nothing to drag when no item is equipped.
			if (lbEquipment.Items.Count == 0)
				return;

			// Select is deferred, so each Join below looks the items up again by tag.
			var equippedItems = lbEquipment.Items.Cast<uint>().Select(x => gameInstance.ItemManager.GetItemByTag(x));

			var choices = new List<DragDropCommand>
			{
				new DragDropCommandChoice
				{
					// Each Command joins one apply command per listed item with ";". Example: two
					// items named sword and shield give "apply -a sword;apply -a shield".
					ChoiceText = "Apply Equipment Set (Apply, no toggle)",
					Title = "Apply Equipment",
					Command = string.Join(";", equippedItems.Select(x => "apply -a " + x.Name)),
				},
				new DragDropCommandChoice
				{
					ChoiceText = "Unapply Equipment (Unapply, no toggle)",
					Title = "Unapply Equipment",
					Command = string.Join(";", equippedItems.Select(x => "apply -u " + x.Name)),
				},
				new DragDropCommandChoice
				{
					ChoiceText = "Toggle Equipment (Apply/Unapply Toggle)",
					Title = "Toggle Equipment",
					Command = string.Join(";", equippedItems.Select(x => "apply " + x.Name)),
				},
			};

			// The drag starts on mouse down and carries all three choices as a DragDropCommand
			// array with a Link effect.
			lblSaveEquipment.DoDragDrop(choices.ToArray(), DragDropEffects.Link);
		}
		#endregion

		/// <summary>
		/// The 17 labels blanked on disconnect, filled once by the constructor.
		/// </summary>
		private Label[] CharacterLabels;
		/// <summary>
		/// Owns the context menu for lbEquipment entries. Its menu is themed through
		/// ApplyThemeToolStrip.
		/// </summary>
		private ListBoxActionMenuHelper _listBoxActionHelper;

		/// <summary>
		/// Each updater wraps one list and is shared by the data handlers and the batch begin and
		/// end handlers.
		/// </summary>
		private SmartControlUpdater<ListView> lvResistancesUpdater;
		private SmartControlUpdater<ListView> lvSpellStatsUpdater;
		private SmartControlUpdater<ListBox> lbEquipmentUpdater;
		private SmartControlUpdater<ListView> lvOtherStatsUpdater;

		/// <summary>
		/// Each helper receives the theme in ThemeChanged.
		/// </summary>
		private Core.GameSettings.GameSettingsThemeListViewThemeHelper lvResistancesThemeHelper;
		private Core.GameSettings.GameSettingsThemeListViewThemeHelper lvSpellStatsThemeHelper;
		private Core.GameSettings.GameSettingsThemeListViewThemeHelper lvOtherStatsThemeHelper;

		/// <summary>
		/// Owns row visibility and height for tlpInfo.
		/// </summary>
		private TableLayoutPanelRowCollapser tlpRowCollapser;
		/// <summary>
		/// Content row indexes returned by AddCollapsibleRow, used by the toolbar, the header
		/// images and the layout record.
		/// </summary>
		private int rowResistances, rowSpellStats, rowEquipment, rowOtherStats;

		/// <summary>
		/// Null until the settings manager is added and again after it is removed.
		/// </summary>
		private GameSettingsCharacterPanelTheme gsCharacterPanelTheme;
		/// <summary>
		/// The header's design text, "Equipped Items", kept as the base for the item power suffix.
		/// </summary>
		private string lblHeaderEquipmentText;

		#region Designer
		/// <summary>
		/// Owns the two tooltips and the row menu, which are disposed with it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Disposes the components container before the base cleans up.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the controls. tlpInfo has header panels in rows 0, 2, 4 and 6 with their lists
		/// one row below, which the header click handlers depend on. lbEquipment is owner-drawn
		/// with 16 px rows, and the size menu items carry their percentages as Tag strings.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lvResistances = new ListView();
			this.columnHeader1 = new ColumnHeader();
			this.columnHeader2 = new ColumnHeader();
			this.tlpStats = new TableLayoutPanel();
			this.lblDPS = new Label();
			this.llGolem = new InvertedBarLabel();
			this.lblDescGolem = new Label();
			this.lblRangeType = new Label();
			this.lblCharFlags = new Label();
			this.lblWeapSpeed = new Label();
			this.lblWeapClass = new Label();
			this.lblDamage = new Label();
			this.lblArmourClass = new Label();
			this.lblDescWeapSpeed = new Label();
			this.lblDescWeapClass = new Label();
			this.lblDescDamage = new Label();
			this.lblDescArmourClass = new Label();
			this.lblCha = new Label();
			this.lblPow = new Label();
			this.lblInt = new Label();
			this.lblStr = new Label();
			this.lblDex = new Label();
			this.lblWis = new Label();
			this.lblCon = new Label();
			this.lblGod = new Label();
			this.lblSpeed = new Label();
			this.lblDescSpeed = new Label();
			this.lblDescPow = new Label();
			this.lblDescGod = new Label();
			this.lblDescWis = new Label();
			this.lblDescDex = new Label();
			this.lblDescInt = new Label();
			this.lblDescCon = new Label();
			this.lblDescCha = new Label();
			this.lblDescStr = new Label();
			this.lblLevel = new Label();
			this.lblDescLevel = new Label();
			this.llHealth = new InvertedBarLabel();
			this.llMana = new InvertedBarLabel();
			this.llGrace = new InvertedBarLabel();
			this.llFood = new InvertedBarLabel();
			this.llExp = new InvertedBarLabel();
			this.lblDescHealth = new Label();
			this.lblDescMana = new Label();
			this.lblDescGrace = new Label();
			this.lblDescFood = new Label();
			this.lblDescExp = new Label();
			this.lblPlayerTitle = new Label();
			this.pbPlayer = new PictureBox();
			this.panelRange = new Panel();
			this.lblRange = new Label();
			this.lblRotateForward = new Label();
			this.lblRotateBackward = new Label();
			this.lblDescDamagePerSec = new Label();
			this.lvSpellStats = new ListView();
			this.columnHeader5 = new ColumnHeader();
			this.columnHeader6 = new ColumnHeader();
			this.lvOtherStats = new ListView();
			this.columnHeader3 = new ColumnHeader();
			this.columnHeader4 = new ColumnHeader();
			this.lbEquipment = new ExtendedListBox();
			this.panelHeaderResistances = new Panel();
			this.lblHeaderResistances = new Label();
			this.lblHeaderResistancesExpand = new Label();
			this.panelHeaderSpellStats = new Panel();
			this.lblHeaderSpellStats = new Label();
			this.lblHeaderSpellStatsExpand = new Label();
			this.panelHeaderOtherStats = new Panel();
			this.lblHeaderOtherStats = new Label();
			this.lblHeaderOtherStatsExpand = new Label();
			this.panelHeaderEquipment = new Panel();
			this.lblHeaderEquipment = new Label();
			this.lblSaveEquipment = new Label();
			this.lblHeaderEquipmentExpand = new Label();
			this.toolTipStats = new ToolTip(this.components);
			this.toolTipStatic = new ToolTip(this.components);
			this.tsPanels = new ExtendedToolStrip();
			this.tsbToggleResistances = new ToolStripButton();
			this.tsbToggleSpellStats = new ToolStripButton();
			this.tsbToggleEquipment = new ToolStripButton();
			this.tsbToggleOtherStats = new ToolStripButton();
			this.tlpInfo = new TableLayoutPanel();
			this.cmsRowOptions = new ContextMenuStrip(this.components);
			this.tsmiPercent10 = new ToolStripMenuItem();
			this.tsmiPercent25 = new ToolStripMenuItem();
			this.tsmiPercent50 = new ToolStripMenuItem();
			this.tsmiPercent75 = new ToolStripMenuItem();
			this.tsmiPercent100 = new ToolStripMenuItem();
			this.gwContent.SuspendLayout();
			this.tlpStats.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbPlayer)).BeginInit();
			this.panelRange.SuspendLayout();
			this.panelHeaderResistances.SuspendLayout();
			this.panelHeaderSpellStats.SuspendLayout();
			this.panelHeaderOtherStats.SuspendLayout();
			this.panelHeaderEquipment.SuspendLayout();
			this.tsPanels.SuspendLayout();
			this.tlpInfo.SuspendLayout();
			this.cmsRowOptions.SuspendLayout();
			this.SuspendLayout();
			//
			// gwContent
			//
			this.gwContent.Controls.Add(this.tlpInfo);
			this.gwContent.Controls.Add(this.tlpStats);
			this.gwContent.Location = new Point(0, 50);
			this.gwContent.Size = new Size(258, 658);
			//
			// lvResistances
			//
			this.lvResistances.BorderStyle = BorderStyle.None;
			this.lvResistances.Columns.AddRange(new ColumnHeader[] {
				this.columnHeader1,
				this.columnHeader2});
			this.lvResistances.Dock = DockStyle.Fill;
			this.lvResistances.FullRowSelect = true;
			this.lvResistances.HeaderStyle = ColumnHeaderStyle.None;
			this.lvResistances.Location = new Point(0, 20);
			this.lvResistances.Margin = new Padding(0);
			this.lvResistances.MultiSelect = false;
			this.lvResistances.Name = "lvResistances";
			this.lvResistances.Size = new Size(258, 75);
			this.lvResistances.TabIndex = 4;
			this.lvResistances.UseCompatibleStateImageBehavior = false;
			this.lvResistances.View = View.Details;
			//
			// columnHeader1
			//
			this.columnHeader1.Text = "Stat";
			this.columnHeader1.Width = 93;
			//
			// columnHeader2
			//
			this.columnHeader2.Text = "Value";
			this.columnHeader2.Width = 120;
			//
			// tlpStats
			//
			this.tlpStats.BackColor = Color.White;
			this.tlpStats.ColumnCount = 4;
			this.tlpStats.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
			this.tlpStats.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 30F));
			this.tlpStats.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 25F));
			this.tlpStats.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 20F));
			this.tlpStats.Controls.Add(this.lblDPS, 3, 14);
			this.tlpStats.Controls.Add(this.llGolem, 1, 11);
			this.tlpStats.Controls.Add(this.lblDescGolem, 0, 11);
			this.tlpStats.Controls.Add(this.lblRangeType, 0, 16);
			this.tlpStats.Controls.Add(this.lblCharFlags, 1, 1);
			this.tlpStats.Controls.Add(this.lblWeapSpeed, 1, 14);
			this.tlpStats.Controls.Add(this.lblWeapClass, 1, 13);
			this.tlpStats.Controls.Add(this.lblDamage, 3, 13);
			this.tlpStats.Controls.Add(this.lblArmourClass, 1, 15);
			this.tlpStats.Controls.Add(this.lblDescWeapSpeed, 0, 14);
			this.tlpStats.Controls.Add(this.lblDescWeapClass, 0, 13);
			this.tlpStats.Controls.Add(this.lblDescDamage, 2, 13);
			this.tlpStats.Controls.Add(this.lblDescArmourClass, 0, 15);
			this.tlpStats.Controls.Add(this.lblCha, 3, 10);
			this.tlpStats.Controls.Add(this.lblPow, 3, 11);
			this.tlpStats.Controls.Add(this.lblInt, 3, 7);
			this.tlpStats.Controls.Add(this.lblStr, 3, 5);
			this.tlpStats.Controls.Add(this.lblDex, 3, 6);
			this.tlpStats.Controls.Add(this.lblWis, 3, 8);
			this.tlpStats.Controls.Add(this.lblCon, 3, 9);
			this.tlpStats.Controls.Add(this.lblGod, 1, 10);
			this.tlpStats.Controls.Add(this.lblSpeed, 1, 9);
			this.tlpStats.Controls.Add(this.lblDescSpeed, 0, 9);
			this.tlpStats.Controls.Add(this.lblDescPow, 2, 11);
			this.tlpStats.Controls.Add(this.lblDescGod, 0, 10);
			this.tlpStats.Controls.Add(this.lblDescWis, 2, 8);
			this.tlpStats.Controls.Add(this.lblDescDex, 2, 6);
			this.tlpStats.Controls.Add(this.lblDescInt, 2, 7);
			this.tlpStats.Controls.Add(this.lblDescCon, 2, 9);
			this.tlpStats.Controls.Add(this.lblDescCha, 2, 10);
			this.tlpStats.Controls.Add(this.lblDescStr, 2, 5);
			this.tlpStats.Controls.Add(this.lblLevel, 1, 2);
			this.tlpStats.Controls.Add(this.lblDescLevel, 0, 2);
			this.tlpStats.Controls.Add(this.llHealth, 1, 5);
			this.tlpStats.Controls.Add(this.llMana, 1, 6);
			this.tlpStats.Controls.Add(this.llGrace, 1, 7);
			this.tlpStats.Controls.Add(this.llFood, 1, 8);
			this.tlpStats.Controls.Add(this.llExp, 1, 3);
			this.tlpStats.Controls.Add(this.lblDescHealth, 0, 5);
			this.tlpStats.Controls.Add(this.lblDescMana, 0, 6);
			this.tlpStats.Controls.Add(this.lblDescGrace, 0, 7);
			this.tlpStats.Controls.Add(this.lblDescFood, 0, 8);
			this.tlpStats.Controls.Add(this.lblDescExp, 0, 3);
			this.tlpStats.Controls.Add(this.lblPlayerTitle, 1, 0);
			this.tlpStats.Controls.Add(this.pbPlayer, 0, 0);
			this.tlpStats.Controls.Add(this.panelRange, 1, 16);
			this.tlpStats.Controls.Add(this.lblDescDamagePerSec, 2, 14);
			this.tlpStats.Dock = DockStyle.Top;
			this.tlpStats.Location = new Point(0, 0);
			this.tlpStats.Name = "tlpStats";
			this.tlpStats.RowCount = 18;
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 12.41654F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 8.868962F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 5.568047F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 5.568047F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 2.072313F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 5.568046F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 5.568798F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 5.570827F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 5.570827F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 5.570827F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 5.570827F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 5.570827F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 2.072313F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 5.569076F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 5.569217F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 5.571087F));
			this.tlpStats.RowStyles.Add(new RowStyle(SizeType.Percent, 7.733425F));
			this.tlpStats.RowStyles.Add(new RowStyle());
			this.tlpStats.Size = new Size(258, 277);
			this.tlpStats.TabIndex = 5;
			//
			// lblDPS
			//
			this.lblDPS.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDPS.Location = new Point(208, 218);
			this.lblDPS.Name = "lblDPS";
			this.lblDPS.Size = new Size(47, 15);
			this.lblDPS.TabIndex = 50;
			this.lblDPS.TextAlign = ContentAlignment.MiddleLeft;
			//
			// llGolem
			//
			this.llGolem.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.llGolem.DrawBorder = true;
			this.llGolem.Location = new Point(64, 183);
			this.llGolem.Margin = new Padding(0, 0, 0, 1);
			this.llGolem.Name = "llGolem";
			this.llGolem.Size = new Size(77, 14);
			this.llGolem.TabIndex = 48;
			this.llGolem.Text = "lightstackLabel3";
			this.llGolem.Visible = false;
			//
			// lblDescGolem
			//
			this.lblDescGolem.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescGolem.AutoSize = true;
			this.lblDescGolem.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescGolem.Location = new Point(2, 183);
			this.lblDescGolem.Margin = new Padding(2, 0, 2, 0);
			this.lblDescGolem.Name = "lblDescGolem";
			this.lblDescGolem.Size = new Size(60, 15);
			this.lblDescGolem.TabIndex = 47;
			this.lblDescGolem.Text = "Golem";
			this.lblDescGolem.TextAlign = ContentAlignment.MiddleLeft;
			this.toolTipStatic.SetToolTip(this.lblDescGolem, "Golem");
			this.lblDescGolem.Visible = false;
			//
			// lblRangeType
			//
			this.lblRangeType.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblRangeType.AutoSize = true;
			this.lblRangeType.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold);
			this.lblRangeType.Location = new Point(2, 248);
			this.lblRangeType.Margin = new Padding(2, 0, 2, 0);
			this.lblRangeType.Name = "lblRangeType";
			this.lblRangeType.Size = new Size(60, 21);
			this.lblRangeType.TabIndex = 46;
			this.lblRangeType.TextAlign = ContentAlignment.MiddleLeft;
			this.toolTipStatic.SetToolTip(this.lblRangeType, "Range Type");
			//
			// lblCharFlags
			//
			this.lblCharFlags.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.tlpStats.SetColumnSpan(this.lblCharFlags, 3);
			this.lblCharFlags.Location = new Point(67, 34);
			this.lblCharFlags.Name = "lblCharFlags";
			this.lblCharFlags.Size = new Size(188, 24);
			this.lblCharFlags.TabIndex = 45;
			this.lblCharFlags.TextAlign = ContentAlignment.TopCenter;
			//
			// lblWeapSpeed
			//
			this.lblWeapSpeed.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblWeapSpeed.Location = new Point(67, 218);
			this.lblWeapSpeed.Name = "lblWeapSpeed";
			this.lblWeapSpeed.Size = new Size(71, 15);
			this.lblWeapSpeed.TabIndex = 44;
			this.lblWeapSpeed.TextAlign = ContentAlignment.MiddleLeft;
			//
			// lblWeapClass
			//
			this.lblWeapClass.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblWeapClass.Location = new Point(67, 203);
			this.lblWeapClass.Name = "lblWeapClass";
			this.lblWeapClass.Size = new Size(71, 15);
			this.lblWeapClass.TabIndex = 43;
			this.lblWeapClass.TextAlign = ContentAlignment.MiddleLeft;
			//
			// lblDamage
			//
			this.lblDamage.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDamage.Location = new Point(208, 203);
			this.lblDamage.Name = "lblDamage";
			this.lblDamage.Size = new Size(47, 15);
			this.lblDamage.TabIndex = 42;
			this.lblDamage.TextAlign = ContentAlignment.MiddleLeft;
			//
			// lblArmourClass
			//
			this.lblArmourClass.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblArmourClass.Location = new Point(67, 233);
			this.lblArmourClass.Name = "lblArmourClass";
			this.lblArmourClass.Size = new Size(71, 15);
			this.lblArmourClass.TabIndex = 41;
			this.lblArmourClass.TextAlign = ContentAlignment.MiddleLeft;
			//
			// lblDescWeapSpeed
			//
			this.lblDescWeapSpeed.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescWeapSpeed.AutoSize = true;
			this.lblDescWeapSpeed.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescWeapSpeed.Location = new Point(2, 218);
			this.lblDescWeapSpeed.Margin = new Padding(2, 0, 2, 0);
			this.lblDescWeapSpeed.Name = "lblDescWeapSpeed";
			this.lblDescWeapSpeed.Size = new Size(60, 15);
			this.lblDescWeapSpeed.TabIndex = 40;
			this.lblDescWeapSpeed.Text = "W.Spd";
			this.lblDescWeapSpeed.TextAlign = ContentAlignment.MiddleLeft;
			this.toolTipStatic.SetToolTip(this.lblDescWeapSpeed, "Weapon Speed\r\nHigher values indicate faster attacks");
			//
			// lblDescWeapClass
			//
			this.lblDescWeapClass.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescWeapClass.AutoSize = true;
			this.lblDescWeapClass.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescWeapClass.Location = new Point(2, 203);
			this.lblDescWeapClass.Margin = new Padding(2, 0, 2, 0);
			this.lblDescWeapClass.Name = "lblDescWeapClass";
			this.lblDescWeapClass.Size = new Size(60, 15);
			this.lblDescWeapClass.TabIndex = 39;
			this.lblDescWeapClass.Text = "W.C.";
			this.lblDescWeapClass.TextAlign = ContentAlignment.MiddleLeft;
			this.toolTipStatic.SetToolTip(this.lblDescWeapClass, "Weapon Class\r\nLower values indicate a more potent, skilled attack");
			//
			// lblDescDamage
			//
			this.lblDescDamage.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescDamage.AutoSize = true;
			this.lblDescDamage.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescDamage.Location = new Point(143, 203);
			this.lblDescDamage.Margin = new Padding(2, 0, 2, 0);
			this.lblDescDamage.Name = "lblDescDamage";
			this.lblDescDamage.Size = new Size(60, 15);
			this.lblDescDamage.TabIndex = 38;
			this.lblDescDamage.Text = "Dmg";
			this.lblDescDamage.TextAlign = ContentAlignment.MiddleRight;
			this.toolTipStatic.SetToolTip(this.lblDescDamage, "Damage");
			//
			// lblDescArmourClass
			//
			this.lblDescArmourClass.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescArmourClass.AutoSize = true;
			this.lblDescArmourClass.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescArmourClass.Location = new Point(2, 233);
			this.lblDescArmourClass.Margin = new Padding(2, 0, 2, 0);
			this.lblDescArmourClass.Name = "lblDescArmourClass";
			this.lblDescArmourClass.Size = new Size(60, 15);
			this.lblDescArmourClass.TabIndex = 37;
			this.lblDescArmourClass.Text = "A.C.";
			this.lblDescArmourClass.TextAlign = ContentAlignment.MiddleLeft;
			this.toolTipStatic.SetToolTip(this.lblDescArmourClass, "Armour Class\r\nLower values are better");
			//
			// lblCha
			//
			this.lblCha.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblCha.Location = new Point(208, 168);
			this.lblCha.Name = "lblCha";
			this.lblCha.Size = new Size(47, 15);
			this.lblCha.TabIndex = 35;
			this.lblCha.TextAlign = ContentAlignment.MiddleLeft;
			//
			// lblPow
			//
			this.lblPow.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblPow.Location = new Point(208, 183);
			this.lblPow.Name = "lblPow";
			this.lblPow.Size = new Size(47, 15);
			this.lblPow.TabIndex = 34;
			this.lblPow.TextAlign = ContentAlignment.MiddleLeft;
			//
			// lblInt
			//
			this.lblInt.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblInt.Location = new Point(208, 123);
			this.lblInt.Name = "lblInt";
			this.lblInt.Size = new Size(47, 15);
			this.lblInt.TabIndex = 32;
			this.lblInt.TextAlign = ContentAlignment.MiddleLeft;
			//
			// lblStr
			//
			this.lblStr.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblStr.Location = new Point(208, 93);
			this.lblStr.Name = "lblStr";
			this.lblStr.Size = new Size(47, 15);
			this.lblStr.TabIndex = 31;
			this.lblStr.TextAlign = ContentAlignment.MiddleLeft;
			//
			// lblDex
			//
			this.lblDex.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDex.Location = new Point(208, 108);
			this.lblDex.Name = "lblDex";
			this.lblDex.Size = new Size(47, 15);
			this.lblDex.TabIndex = 30;
			this.lblDex.TextAlign = ContentAlignment.MiddleLeft;
			//
			// lblWis
			//
			this.lblWis.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblWis.Location = new Point(208, 138);
			this.lblWis.Name = "lblWis";
			this.lblWis.Size = new Size(47, 15);
			this.lblWis.TabIndex = 29;
			this.lblWis.TextAlign = ContentAlignment.MiddleLeft;
			//
			// lblCon
			//
			this.lblCon.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblCon.Location = new Point(208, 153);
			this.lblCon.Name = "lblCon";
			this.lblCon.Size = new Size(47, 15);
			this.lblCon.TabIndex = 28;
			this.lblCon.TextAlign = ContentAlignment.MiddleLeft;
			//
			// lblGod
			//
			this.lblGod.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblGod.Location = new Point(67, 168);
			this.lblGod.Name = "lblGod";
			this.lblGod.Size = new Size(71, 15);
			this.lblGod.TabIndex = 27;
			this.lblGod.TextAlign = ContentAlignment.MiddleLeft;
			//
			// lblSpeed
			//
			this.lblSpeed.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblSpeed.Location = new Point(67, 153);
			this.lblSpeed.Name = "lblSpeed";
			this.lblSpeed.Size = new Size(71, 15);
			this.lblSpeed.TabIndex = 26;
			this.lblSpeed.TextAlign = ContentAlignment.MiddleLeft;
			//
			// lblDescSpeed
			//
			this.lblDescSpeed.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescSpeed.AutoSize = true;
			this.lblDescSpeed.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescSpeed.Location = new Point(2, 153);
			this.lblDescSpeed.Margin = new Padding(2, 0, 2, 0);
			this.lblDescSpeed.Name = "lblDescSpeed";
			this.lblDescSpeed.Size = new Size(60, 15);
			this.lblDescSpeed.TabIndex = 25;
			this.lblDescSpeed.Text = "Speed";
			this.lblDescSpeed.TextAlign = ContentAlignment.MiddleLeft;
			this.toolTipStatic.SetToolTip(this.lblDescSpeed, "Speed\r\nHigher values indicate a faster move rate");
			//
			// lblDescPow
			//
			this.lblDescPow.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescPow.AutoSize = true;
			this.lblDescPow.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescPow.Location = new Point(143, 183);
			this.lblDescPow.Margin = new Padding(2, 0, 2, 0);
			this.lblDescPow.Name = "lblDescPow";
			this.lblDescPow.Size = new Size(60, 15);
			this.lblDescPow.TabIndex = 24;
			this.lblDescPow.Text = "Pow";
			this.lblDescPow.TextAlign = ContentAlignment.MiddleRight;
			this.toolTipStatic.SetToolTip(this.lblDescPow, "Power");
			//
			// lblDescGod
			//
			this.lblDescGod.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescGod.AutoSize = true;
			this.lblDescGod.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescGod.Location = new Point(2, 168);
			this.lblDescGod.Margin = new Padding(2, 0, 2, 0);
			this.lblDescGod.Name = "lblDescGod";
			this.lblDescGod.Size = new Size(60, 15);
			this.lblDescGod.TabIndex = 23;
			this.lblDescGod.Text = "God";
			this.lblDescGod.TextAlign = ContentAlignment.MiddleLeft;
			this.toolTipStatic.SetToolTip(this.lblDescGod, "God Name");
			//
			// lblDescWis
			//
			this.lblDescWis.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescWis.AutoSize = true;
			this.lblDescWis.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescWis.Location = new Point(143, 138);
			this.lblDescWis.Margin = new Padding(2, 0, 2, 0);
			this.lblDescWis.Name = "lblDescWis";
			this.lblDescWis.Size = new Size(60, 15);
			this.lblDescWis.TabIndex = 22;
			this.lblDescWis.Text = "Wis";
			this.lblDescWis.TextAlign = ContentAlignment.MiddleRight;
			this.toolTipStatic.SetToolTip(this.lblDescWis, "Wisdom");
			//
			// lblDescDex
			//
			this.lblDescDex.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescDex.AutoSize = true;
			this.lblDescDex.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescDex.Location = new Point(143, 108);
			this.lblDescDex.Margin = new Padding(2, 0, 2, 0);
			this.lblDescDex.Name = "lblDescDex";
			this.lblDescDex.Size = new Size(60, 15);
			this.lblDescDex.TabIndex = 21;
			this.lblDescDex.Text = "Dex";
			this.lblDescDex.TextAlign = ContentAlignment.MiddleRight;
			this.toolTipStatic.SetToolTip(this.lblDescDex, "Dexterity");
			//
			// lblDescInt
			//
			this.lblDescInt.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescInt.AutoSize = true;
			this.lblDescInt.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescInt.Location = new Point(143, 123);
			this.lblDescInt.Margin = new Padding(2, 0, 2, 0);
			this.lblDescInt.Name = "lblDescInt";
			this.lblDescInt.Size = new Size(60, 15);
			this.lblDescInt.TabIndex = 20;
			this.lblDescInt.Text = "Int";
			this.lblDescInt.TextAlign = ContentAlignment.MiddleRight;
			this.toolTipStatic.SetToolTip(this.lblDescInt, "Intellegence");
			//
			// lblDescCon
			//
			this.lblDescCon.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescCon.AutoSize = true;
			this.lblDescCon.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescCon.Location = new Point(143, 153);
			this.lblDescCon.Margin = new Padding(2, 0, 2, 0);
			this.lblDescCon.Name = "lblDescCon";
			this.lblDescCon.Size = new Size(60, 15);
			this.lblDescCon.TabIndex = 19;
			this.lblDescCon.Text = "Con";
			this.lblDescCon.TextAlign = ContentAlignment.MiddleRight;
			this.toolTipStatic.SetToolTip(this.lblDescCon, "Constitution");
			//
			// lblDescCha
			//
			this.lblDescCha.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescCha.AutoSize = true;
			this.lblDescCha.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescCha.Location = new Point(143, 168);
			this.lblDescCha.Margin = new Padding(2, 0, 2, 0);
			this.lblDescCha.Name = "lblDescCha";
			this.lblDescCha.Size = new Size(60, 15);
			this.lblDescCha.TabIndex = 18;
			this.lblDescCha.Text = "Cha";
			this.lblDescCha.TextAlign = ContentAlignment.MiddleRight;
			this.toolTipStatic.SetToolTip(this.lblDescCha, "Charisma");
			//
			// lblDescStr
			//
			this.lblDescStr.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescStr.AutoSize = true;
			this.lblDescStr.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescStr.Location = new Point(143, 93);
			this.lblDescStr.Margin = new Padding(2, 0, 2, 0);
			this.lblDescStr.Name = "lblDescStr";
			this.lblDescStr.Size = new Size(60, 15);
			this.lblDescStr.TabIndex = 17;
			this.lblDescStr.Text = "Str";
			this.lblDescStr.TextAlign = ContentAlignment.MiddleRight;
			this.toolTipStatic.SetToolTip(this.lblDescStr, "Strength");
			//
			// lblLevel
			//
			this.lblLevel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.tlpStats.SetColumnSpan(this.lblLevel, 3);
			this.lblLevel.Location = new Point(67, 58);
			this.lblLevel.Name = "lblLevel";
			this.lblLevel.Size = new Size(188, 15);
			this.lblLevel.TabIndex = 15;
			this.lblLevel.TextAlign = ContentAlignment.MiddleCenter;
			//
			// lblDescLevel
			//
			this.lblDescLevel.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescLevel.AutoSize = true;
			this.lblDescLevel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescLevel.Location = new Point(2, 58);
			this.lblDescLevel.Margin = new Padding(2, 0, 2, 0);
			this.lblDescLevel.Name = "lblDescLevel";
			this.lblDescLevel.Size = new Size(60, 15);
			this.lblDescLevel.TabIndex = 12;
			this.lblDescLevel.Text = "Level";
			this.lblDescLevel.TextAlign = ContentAlignment.MiddleLeft;
			this.toolTipStatic.SetToolTip(this.lblDescLevel, "Level");
			//
			// llHealth
			//
			this.llHealth.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.llHealth.DrawBorder = true;
			this.llHealth.Location = new Point(64, 93);
			this.llHealth.Margin = new Padding(0, 0, 0, 1);
			this.llHealth.Name = "llHealth";
			this.llHealth.Size = new Size(77, 14);
			this.llHealth.TabIndex = 0;
			this.llHealth.Text = "llHealth";
			//
			// llMana
			//
			this.llMana.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.llMana.DrawBorder = true;
			this.llMana.Location = new Point(64, 108);
			this.llMana.Margin = new Padding(0, 0, 0, 1);
			this.llMana.Name = "llMana";
			this.llMana.Size = new Size(77, 14);
			this.llMana.TabIndex = 3;
			this.llMana.Text = "lightstackLabel4";
			//
			// llGrace
			//
			this.llGrace.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.llGrace.DrawBorder = true;
			this.llGrace.Location = new Point(64, 123);
			this.llGrace.Margin = new Padding(0, 0, 0, 1);
			this.llGrace.Name = "llGrace";
			this.llGrace.Size = new Size(77, 14);
			this.llGrace.TabIndex = 2;
			this.llGrace.Text = "lightstackLabel3";
			//
			// llFood
			//
			this.llFood.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.llFood.DrawBorder = true;
			this.llFood.Location = new Point(64, 138);
			this.llFood.Margin = new Padding(0, 0, 0, 1);
			this.llFood.MaxValue = 999F;
			this.llFood.Name = "llFood";
			this.llFood.Size = new Size(77, 14);
			this.llFood.TabIndex = 1;
			this.llFood.Text = "lightstackLabel2";
			//
			// llExp
			//
			this.llExp.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.tlpStats.SetColumnSpan(this.llExp, 3);
			this.llExp.DrawBorder = true;
			this.llExp.LabelFormat = "{0:n0} / {1:n0}";
			this.llExp.Location = new Point(64, 73);
			this.llExp.Margin = new Padding(0, 0, 1, 0);
			this.llExp.Name = "llExp";
			this.llExp.Size = new Size(193, 15);
			this.llExp.TabIndex = 4;
			this.llExp.Text = "invertedBarLabel1";
			//
			// lblDescHealth
			//
			this.lblDescHealth.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescHealth.AutoSize = true;
			this.lblDescHealth.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescHealth.Location = new Point(2, 93);
			this.lblDescHealth.Margin = new Padding(2, 0, 2, 0);
			this.lblDescHealth.Name = "lblDescHealth";
			this.lblDescHealth.Size = new Size(60, 15);
			this.lblDescHealth.TabIndex = 5;
			this.lblDescHealth.Text = "Health";
			this.lblDescHealth.TextAlign = ContentAlignment.MiddleLeft;
			this.toolTipStatic.SetToolTip(this.lblDescHealth, "HP (Hit Points)");
			//
			// lblDescMana
			//
			this.lblDescMana.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescMana.AutoSize = true;
			this.lblDescMana.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescMana.Location = new Point(2, 108);
			this.lblDescMana.Margin = new Padding(2, 0, 2, 0);
			this.lblDescMana.Name = "lblDescMana";
			this.lblDescMana.Size = new Size(60, 15);
			this.lblDescMana.TabIndex = 6;
			this.lblDescMana.Text = "Mana";
			this.lblDescMana.TextAlign = ContentAlignment.MiddleLeft;
			this.toolTipStatic.SetToolTip(this.lblDescMana, "SP (Spell Points)");
			//
			// lblDescGrace
			//
			this.lblDescGrace.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescGrace.AutoSize = true;
			this.lblDescGrace.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescGrace.Location = new Point(2, 123);
			this.lblDescGrace.Margin = new Padding(2, 0, 2, 0);
			this.lblDescGrace.Name = "lblDescGrace";
			this.lblDescGrace.Size = new Size(60, 15);
			this.lblDescGrace.TabIndex = 7;
			this.lblDescGrace.Text = "Grace";
			this.lblDescGrace.TextAlign = ContentAlignment.MiddleLeft;
			this.toolTipStatic.SetToolTip(this.lblDescGrace, "Grace");
			//
			// lblDescFood
			//
			this.lblDescFood.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescFood.AutoSize = true;
			this.lblDescFood.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescFood.Location = new Point(2, 138);
			this.lblDescFood.Margin = new Padding(2, 0, 2, 0);
			this.lblDescFood.Name = "lblDescFood";
			this.lblDescFood.Size = new Size(60, 15);
			this.lblDescFood.TabIndex = 8;
			this.lblDescFood.Text = "Hunger";
			this.lblDescFood.TextAlign = ContentAlignment.MiddleLeft;
			this.toolTipStatic.SetToolTip(this.lblDescFood, "Food");
			//
			// lblDescExp
			//
			this.lblDescExp.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescExp.AutoSize = true;
			this.lblDescExp.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescExp.Location = new Point(2, 73);
			this.lblDescExp.Margin = new Padding(2, 0, 2, 0);
			this.lblDescExp.Name = "lblDescExp";
			this.lblDescExp.Size = new Size(60, 15);
			this.lblDescExp.TabIndex = 9;
			this.lblDescExp.Text = "XP";
			this.lblDescExp.TextAlign = ContentAlignment.MiddleLeft;
			this.toolTipStatic.SetToolTip(this.lblDescExp, "Experience Points");
			//
			// lblPlayerTitle
			//
			this.lblPlayerTitle.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblPlayerTitle.AutoSize = true;
			this.tlpStats.SetColumnSpan(this.lblPlayerTitle, 3);
			this.lblPlayerTitle.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblPlayerTitle.Location = new Point(67, 0);
			this.lblPlayerTitle.Name = "lblPlayerTitle";
			this.lblPlayerTitle.Size = new Size(188, 34);
			this.lblPlayerTitle.TabIndex = 10;
			this.lblPlayerTitle.TextAlign = ContentAlignment.MiddleCenter;
			//
			// pbPlayer
			//
			this.pbPlayer.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.pbPlayer.Location = new Point(1, 1);
			this.pbPlayer.Margin = new Padding(1);
			this.pbPlayer.Name = "pbPlayer";
			this.tlpStats.SetRowSpan(this.pbPlayer, 2);
			this.pbPlayer.Size = new Size(62, 56);
			this.pbPlayer.SizeMode = PictureBoxSizeMode.Zoom;
			this.pbPlayer.TabIndex = 11;
			this.pbPlayer.TabStop = false;
			//
			// panelRange
			//
			this.panelRange.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.tlpStats.SetColumnSpan(this.panelRange, 3);
			this.panelRange.Controls.Add(this.lblRange);
			this.panelRange.Controls.Add(this.lblRotateForward);
			this.panelRange.Controls.Add(this.lblRotateBackward);
			this.panelRange.Location = new Point(64, 248);
			this.panelRange.Margin = new Padding(0, 0, 0, 1);
			this.panelRange.Name = "panelRange";
			this.panelRange.Size = new Size(194, 20);
			this.panelRange.TabIndex = 16;
			//
			// lblRange
			//
			this.lblRange.BorderStyle = BorderStyle.FixedSingle;
			this.lblRange.Dock = DockStyle.Fill;
			this.lblRange.Location = new Point(16, 0);
			this.lblRange.Name = "lblRange";
			this.lblRange.Size = new Size(162, 20);
			this.lblRange.TabIndex = 14;
			this.lblRange.TextAlign = ContentAlignment.MiddleCenter;
			this.lblRange.UseMnemonic = false;
			//
			// lblRotateForward
			//
			this.lblRotateForward.BackColor = SystemColors.Control;
			this.lblRotateForward.BorderStyle = BorderStyle.FixedSingle;
			this.lblRotateForward.Dock = DockStyle.Right;
			this.lblRotateForward.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblRotateForward.Image = Properties.Resources.ExpandRight_16x;
			this.lblRotateForward.Location = new Point(178, 0);
			this.lblRotateForward.Name = "lblRotateForward";
			this.lblRotateForward.Size = new Size(16, 20);
			this.lblRotateForward.TabIndex = 16;
			this.lblRotateForward.TextAlign = ContentAlignment.MiddleCenter;
			this.lblRotateForward.Click += new EventHandler(this.btnRotateForward_Click);
			this.lblRotateForward.DoubleClick += new EventHandler(this.btnRotateForward_Click);
			//
			// lblRotateBackward
			//
			this.lblRotateBackward.BackColor = SystemColors.Control;
			this.lblRotateBackward.BorderStyle = BorderStyle.FixedSingle;
			this.lblRotateBackward.Dock = DockStyle.Left;
			this.lblRotateBackward.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblRotateBackward.Image = Properties.Resources.CollapseLeft_16x;
			this.lblRotateBackward.Location = new Point(0, 0);
			this.lblRotateBackward.Name = "lblRotateBackward";
			this.lblRotateBackward.Size = new Size(16, 20);
			this.lblRotateBackward.TabIndex = 15;
			this.lblRotateBackward.TextAlign = ContentAlignment.MiddleCenter;
			this.lblRotateBackward.Click += new EventHandler(this.btnRotateBackward_Click);
			this.lblRotateBackward.DoubleClick += new EventHandler(this.btnRotateBackward_Click);
			//
			// lblDescDamagePerSec
			//
			this.lblDescDamagePerSec.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
			this.lblDescDamagePerSec.AutoSize = true;
			this.lblDescDamagePerSec.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
			this.lblDescDamagePerSec.Location = new Point(143, 218);
			this.lblDescDamagePerSec.Margin = new Padding(2, 0, 2, 0);
			this.lblDescDamagePerSec.Name = "lblDescDamagePerSec";
			this.lblDescDamagePerSec.Size = new Size(60, 15);
			this.lblDescDamagePerSec.TabIndex = 49;
			this.lblDescDamagePerSec.Text = "DPS";
			this.lblDescDamagePerSec.TextAlign = ContentAlignment.MiddleRight;
			this.toolTipStatic.SetToolTip(this.lblDescDamagePerSec, "Damage Per Second");
			//
			// lvSpellStats
			//
			this.lvSpellStats.BorderStyle = BorderStyle.None;
			this.lvSpellStats.Columns.AddRange(new ColumnHeader[] {
				this.columnHeader5,
				this.columnHeader6});
			this.lvSpellStats.Dock = DockStyle.Fill;
			this.lvSpellStats.FullRowSelect = true;
			this.lvSpellStats.HeaderStyle = ColumnHeaderStyle.None;
			this.lvSpellStats.Location = new Point(0, 115);
			this.lvSpellStats.Margin = new Padding(0);
			this.lvSpellStats.MultiSelect = false;
			this.lvSpellStats.Name = "lvSpellStats";
			this.lvSpellStats.Size = new Size(258, 75);
			this.lvSpellStats.TabIndex = 53;
			this.lvSpellStats.UseCompatibleStateImageBehavior = false;
			this.lvSpellStats.View = View.Details;
			//
			// columnHeader5
			//
			this.columnHeader5.Text = "Stat";
			this.columnHeader5.Width = 93;
			//
			// columnHeader6
			//
			this.columnHeader6.Text = "Value";
			this.columnHeader6.Width = 120;
			//
			// lvOtherStats
			//
			this.lvOtherStats.BorderStyle = BorderStyle.None;
			this.lvOtherStats.Columns.AddRange(new ColumnHeader[] {
				this.columnHeader3,
				this.columnHeader4});
			this.lvOtherStats.Dock = DockStyle.Fill;
			this.lvOtherStats.FullRowSelect = true;
			this.lvOtherStats.HeaderStyle = ColumnHeaderStyle.None;
			this.lvOtherStats.Location = new Point(0, 305);
			this.lvOtherStats.Margin = new Padding(0);
			this.lvOtherStats.MultiSelect = false;
			this.lvOtherStats.Name = "lvOtherStats";
			this.lvOtherStats.Size = new Size(258, 75);
			this.lvOtherStats.TabIndex = 52;
			this.lvOtherStats.UseCompatibleStateImageBehavior = false;
			this.lvOtherStats.View = View.Details;
			//
			// columnHeader3
			//
			this.columnHeader3.Text = "Stat";
			this.columnHeader3.Width = 93;
			//
			// columnHeader4
			//
			this.columnHeader4.Text = "Value";
			this.columnHeader4.Width = 120;
			//
			// lbEquipment
			//
			this.lbEquipment.BorderStyle = BorderStyle.None;
			this.lbEquipment.Dock = DockStyle.Fill;
			this.lbEquipment.DrawMode = DrawMode.OwnerDrawFixed;
			this.lbEquipment.FormattingEnabled = true;
			this.lbEquipment.ItemHeight = 16;
			this.lbEquipment.Location = new Point(0, 210);
			this.lbEquipment.Margin = new Padding(0);
			this.lbEquipment.Name = "lbEquipment";
			this.lbEquipment.Size = new Size(258, 75);
			this.lbEquipment.TabIndex = 6;
			this.lbEquipment.DrawItem += new DrawItemEventHandler(this.lbEquipment_DrawItem);
			//
			// panelHeaderResistances
			//
			this.panelHeaderResistances.Controls.Add(this.lblHeaderResistances);
			this.panelHeaderResistances.Controls.Add(this.lblHeaderResistancesExpand);
			this.panelHeaderResistances.Dock = DockStyle.Fill;
			this.panelHeaderResistances.Location = new Point(0, 0);
			this.panelHeaderResistances.Margin = new Padding(0);
			this.panelHeaderResistances.Name = "panelHeaderResistances";
			this.panelHeaderResistances.Size = new Size(258, 20);
			this.panelHeaderResistances.TabIndex = 54;
			//
			// lblHeaderResistances
			//
			this.lblHeaderResistances.BackColor = Color.White;
			this.lblHeaderResistances.BorderStyle = BorderStyle.FixedSingle;
			this.lblHeaderResistances.Dock = DockStyle.Fill;
			this.lblHeaderResistances.Image = Properties.Resources.ExpandDown_16x;
			this.lblHeaderResistances.ImageAlign = ContentAlignment.MiddleLeft;
			this.lblHeaderResistances.Location = new Point(0, 0);
			this.lblHeaderResistances.Margin = new Padding(0);
			this.lblHeaderResistances.Name = "lblHeaderResistances";
			this.lblHeaderResistances.Size = new Size(233, 20);
			this.lblHeaderResistances.TabIndex = 49;
			this.lblHeaderResistances.Text = "Resistances";
			this.lblHeaderResistances.TextAlign = ContentAlignment.MiddleCenter;
			this.lblHeaderResistances.Click += new EventHandler(this.lblHeaderToggle_Click);
			//
			// lblHeaderResistancesExpand
			//
			this.lblHeaderResistancesExpand.BorderStyle = BorderStyle.FixedSingle;
			this.lblHeaderResistancesExpand.Dock = DockStyle.Right;
			this.lblHeaderResistancesExpand.Image = Properties.Resources.Ellipsis_16x;
			this.lblHeaderResistancesExpand.Location = new Point(233, 0);
			this.lblHeaderResistancesExpand.Name = "lblHeaderResistancesExpand";
			this.lblHeaderResistancesExpand.Size = new Size(25, 20);
			this.lblHeaderResistancesExpand.TabIndex = 51;
			this.toolTipStatic.SetToolTip(this.lblHeaderResistancesExpand, "Change Size");
			this.lblHeaderResistancesExpand.Click += new EventHandler(this.lblHeaderExpand_Click);
			//
			// panelHeaderSpellStats
			//
			this.panelHeaderSpellStats.Controls.Add(this.lblHeaderSpellStats);
			this.panelHeaderSpellStats.Controls.Add(this.lblHeaderSpellStatsExpand);
			this.panelHeaderSpellStats.Dock = DockStyle.Fill;
			this.panelHeaderSpellStats.Location = new Point(0, 95);
			this.panelHeaderSpellStats.Margin = new Padding(0);
			this.panelHeaderSpellStats.Name = "panelHeaderSpellStats";
			this.panelHeaderSpellStats.Size = new Size(258, 20);
			this.panelHeaderSpellStats.TabIndex = 55;
			//
			// lblHeaderSpellStats
			//
			this.lblHeaderSpellStats.BackColor = Color.White;
			this.lblHeaderSpellStats.BorderStyle = BorderStyle.FixedSingle;
			this.lblHeaderSpellStats.Dock = DockStyle.Fill;
			this.lblHeaderSpellStats.Image = Properties.Resources.ExpandDown_16x;
			this.lblHeaderSpellStats.ImageAlign = ContentAlignment.MiddleLeft;
			this.lblHeaderSpellStats.Location = new Point(0, 0);
			this.lblHeaderSpellStats.Margin = new Padding(0);
			this.lblHeaderSpellStats.Name = "lblHeaderSpellStats";
			this.lblHeaderSpellStats.Size = new Size(233, 20);
			this.lblHeaderSpellStats.TabIndex = 50;
			this.lblHeaderSpellStats.Text = "Spell Stats";
			this.lblHeaderSpellStats.TextAlign = ContentAlignment.MiddleCenter;
			this.lblHeaderSpellStats.Click += new EventHandler(this.lblHeaderToggle_Click);
			//
			// lblHeaderSpellStatsExpand
			//
			this.lblHeaderSpellStatsExpand.BorderStyle = BorderStyle.FixedSingle;
			this.lblHeaderSpellStatsExpand.Dock = DockStyle.Right;
			this.lblHeaderSpellStatsExpand.Image = Properties.Resources.Ellipsis_16x;
			this.lblHeaderSpellStatsExpand.Location = new Point(233, 0);
			this.lblHeaderSpellStatsExpand.Name = "lblHeaderSpellStatsExpand";
			this.lblHeaderSpellStatsExpand.Size = new Size(25, 20);
			this.lblHeaderSpellStatsExpand.TabIndex = 52;
			this.toolTipStatic.SetToolTip(this.lblHeaderSpellStatsExpand, "Change Size");
			this.lblHeaderSpellStatsExpand.Click += new EventHandler(this.lblHeaderExpand_Click);
			//
			// panelHeaderOtherStats
			//
			this.panelHeaderOtherStats.Controls.Add(this.lblHeaderOtherStats);
			this.panelHeaderOtherStats.Controls.Add(this.lblHeaderOtherStatsExpand);
			this.panelHeaderOtherStats.Dock = DockStyle.Fill;
			this.panelHeaderOtherStats.Location = new Point(0, 285);
			this.panelHeaderOtherStats.Margin = new Padding(0);
			this.panelHeaderOtherStats.Name = "panelHeaderOtherStats";
			this.panelHeaderOtherStats.Size = new Size(258, 20);
			this.panelHeaderOtherStats.TabIndex = 56;
			//
			// lblHeaderOtherStats
			//
			this.lblHeaderOtherStats.BackColor = Color.White;
			this.lblHeaderOtherStats.BorderStyle = BorderStyle.FixedSingle;
			this.lblHeaderOtherStats.Dock = DockStyle.Fill;
			this.lblHeaderOtherStats.Image = Properties.Resources.ExpandDown_16x;
			this.lblHeaderOtherStats.ImageAlign = ContentAlignment.MiddleLeft;
			this.lblHeaderOtherStats.Location = new Point(0, 0);
			this.lblHeaderOtherStats.Margin = new Padding(0);
			this.lblHeaderOtherStats.Name = "lblHeaderOtherStats";
			this.lblHeaderOtherStats.Size = new Size(233, 20);
			this.lblHeaderOtherStats.TabIndex = 51;
			this.lblHeaderOtherStats.Text = "Other Stats";
			this.lblHeaderOtherStats.TextAlign = ContentAlignment.MiddleCenter;
			this.lblHeaderOtherStats.Click += new EventHandler(this.lblHeaderToggle_Click);
			//
			// lblHeaderOtherStatsExpand
			//
			this.lblHeaderOtherStatsExpand.BorderStyle = BorderStyle.FixedSingle;
			this.lblHeaderOtherStatsExpand.Dock = DockStyle.Right;
			this.lblHeaderOtherStatsExpand.Image = Properties.Resources.Ellipsis_16x;
			this.lblHeaderOtherStatsExpand.Location = new Point(233, 0);
			this.lblHeaderOtherStatsExpand.Name = "lblHeaderOtherStatsExpand";
			this.lblHeaderOtherStatsExpand.Size = new Size(25, 20);
			this.lblHeaderOtherStatsExpand.TabIndex = 53;
			this.toolTipStatic.SetToolTip(this.lblHeaderOtherStatsExpand, "Change Size");
			this.lblHeaderOtherStatsExpand.Click += new EventHandler(this.lblHeaderExpand_Click);
			//
			// panelHeaderEquipment
			//
			this.panelHeaderEquipment.Controls.Add(this.lblHeaderEquipment);
			this.panelHeaderEquipment.Controls.Add(this.lblSaveEquipment);
			this.panelHeaderEquipment.Controls.Add(this.lblHeaderEquipmentExpand);
			this.panelHeaderEquipment.Dock = DockStyle.Fill;
			this.panelHeaderEquipment.Location = new Point(0, 190);
			this.panelHeaderEquipment.Margin = new Padding(0);
			this.panelHeaderEquipment.Name = "panelHeaderEquipment";
			this.panelHeaderEquipment.Size = new Size(258, 20);
			this.panelHeaderEquipment.TabIndex = 57;
			//
			// lblHeaderEquipment
			//
			this.lblHeaderEquipment.BackColor = Color.White;
			this.lblHeaderEquipment.BorderStyle = BorderStyle.FixedSingle;
			this.lblHeaderEquipment.Dock = DockStyle.Fill;
			this.lblHeaderEquipment.Image = Properties.Resources.ExpandDown_16x;
			this.lblHeaderEquipment.ImageAlign = ContentAlignment.MiddleLeft;
			this.lblHeaderEquipment.Location = new Point(0, 0);
			this.lblHeaderEquipment.Margin = new Padding(0);
			this.lblHeaderEquipment.Name = "lblHeaderEquipment";
			this.lblHeaderEquipment.Size = new Size(208, 20);
			this.lblHeaderEquipment.TabIndex = 7;
			this.lblHeaderEquipment.Text = "Equipped Items";
			this.lblHeaderEquipment.TextAlign = ContentAlignment.MiddleCenter;
			this.toolTipStatic.SetToolTip(this.lblHeaderEquipment, "Equipped Item Power (Current / Maximum)");
			this.lblHeaderEquipment.Click += new EventHandler(this.lblHeaderToggle_Click);
			//
			// lblSaveEquipment
			//
			this.lblSaveEquipment.BorderStyle = BorderStyle.FixedSingle;
			this.lblSaveEquipment.Dock = DockStyle.Right;
			this.lblSaveEquipment.Image = Properties.Resources.ListMembers;
			this.lblSaveEquipment.Location = new Point(208, 0);
			this.lblSaveEquipment.Name = "lblSaveEquipment";
			this.lblSaveEquipment.Size = new Size(25, 20);
			this.lblSaveEquipment.TabIndex = 53;
			this.toolTipStatic.SetToolTip(this.lblSaveEquipment, "Save Equipment Set by dragging this icon to a Quick Key");
			this.lblSaveEquipment.MouseDown += new MouseEventHandler(this.lblSaveEquipment_MouseDown);
			//
			// lblHeaderEquipmentExpand
			//
			this.lblHeaderEquipmentExpand.BorderStyle = BorderStyle.FixedSingle;
			this.lblHeaderEquipmentExpand.Dock = DockStyle.Right;
			this.lblHeaderEquipmentExpand.Image = Properties.Resources.Ellipsis_16x;
			this.lblHeaderEquipmentExpand.Location = new Point(233, 0);
			this.lblHeaderEquipmentExpand.Name = "lblHeaderEquipmentExpand";
			this.lblHeaderEquipmentExpand.Size = new Size(25, 20);
			this.lblHeaderEquipmentExpand.TabIndex = 52;
			this.toolTipStatic.SetToolTip(this.lblHeaderEquipmentExpand, "Change Size");
			this.lblHeaderEquipmentExpand.Click += new EventHandler(this.lblHeaderExpand_Click);
			//
			// toolTipStats
			//
			this.toolTipStats.AutoPopDelay = 15000;
			this.toolTipStats.InitialDelay = 100;
			this.toolTipStats.ReshowDelay = 0;
			//
			// toolTipStatic
			//
			this.toolTipStatic.AutoPopDelay = 15000;
			this.toolTipStatic.InitialDelay = 100;
			this.toolTipStatic.ReshowDelay = 0;
			//
			// tsPanels
			//
			this.tsPanels.GripStyle = ToolStripGripStyle.Hidden;
			this.tsPanels.Items.AddRange(new ToolStripItem[] {
				this.tsbToggleResistances,
				this.tsbToggleSpellStats,
				this.tsbToggleEquipment,
				this.tsbToggleOtherStats});
			this.tsPanels.Location = new Point(0, 25);
			this.tsPanels.Name = "tsPanels";
			this.tsPanels.Padding = new Padding(1);
			this.tsPanels.Size = new Size(258, 25);
			this.tsPanels.TabIndex = 34;
			this.tsPanels.Text = "tsZoom";
			//
			// tsbToggleResistances
			//
			this.tsbToggleResistances.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tsbToggleResistances.Image = Properties.Resources.Shield_16x;
			this.tsbToggleResistances.ImageTransparentColor = Color.Magenta;
			this.tsbToggleResistances.Name = "tsbToggleResistances";
			this.tsbToggleResistances.Size = new Size(23, 20);
			this.tsbToggleResistances.Text = "Resistances";
			this.tsbToggleResistances.ToolTipText = "Toggle Resistances Panel";
			this.tsbToggleResistances.Click += new EventHandler(this.tsbToggleResistances_Click);
			//
			// tsbToggleSpellStats
			//
			this.tsbToggleSpellStats.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tsbToggleSpellStats.Image = Properties.Resources.Event_turquoise_16x;
			this.tsbToggleSpellStats.ImageTransparentColor = Color.Magenta;
			this.tsbToggleSpellStats.Name = "tsbToggleSpellStats";
			this.tsbToggleSpellStats.Size = new Size(23, 20);
			this.tsbToggleSpellStats.Text = "Spell Stats";
			this.tsbToggleSpellStats.ToolTipText = "Toggle Spell Stats Panel";
			this.tsbToggleSpellStats.Click += new EventHandler(this.tsbToggleSpellStats_Click);
			//
			// tsbToggleEquipment
			//
			this.tsbToggleEquipment.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tsbToggleEquipment.Image = Properties.Resources.Delegate_16x;
			this.tsbToggleEquipment.ImageTransparentColor = Color.Magenta;
			this.tsbToggleEquipment.Name = "tsbToggleEquipment";
			this.tsbToggleEquipment.Size = new Size(23, 20);
			this.tsbToggleEquipment.Text = "Equipment";
			this.tsbToggleEquipment.ToolTipText = "Toggle Equipment Panel";
			this.tsbToggleEquipment.Click += new EventHandler(this.tsbToggleEquipment_Click);
			//
			// tsbToggleOtherStats
			//
			this.tsbToggleOtherStats.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.tsbToggleOtherStats.Image = Properties.Resources.Animation_16x;
			this.tsbToggleOtherStats.ImageTransparentColor = Color.Magenta;
			this.tsbToggleOtherStats.Name = "tsbToggleOtherStats";
			this.tsbToggleOtherStats.Size = new Size(23, 20);
			this.tsbToggleOtherStats.Text = "Misc Stats";
			this.tsbToggleOtherStats.ToolTipText = "Toggle Other Stats Panel";
			this.tsbToggleOtherStats.Click += new EventHandler(this.tsbToggleOtherStats_Click);
			//
			// tlpInfo
			//
			this.tlpInfo.ColumnCount = 1;
			this.tlpInfo.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this.tlpInfo.Controls.Add(this.lvResistances, 0, 1);
			this.tlpInfo.Controls.Add(this.lvSpellStats, 0, 3);
			this.tlpInfo.Controls.Add(this.lbEquipment, 0, 5);
			this.tlpInfo.Controls.Add(this.lvOtherStats, 0, 7);
			this.tlpInfo.Controls.Add(this.panelHeaderResistances, 0, 0);
			this.tlpInfo.Controls.Add(this.panelHeaderSpellStats, 0, 2);
			this.tlpInfo.Controls.Add(this.panelHeaderOtherStats, 0, 6);
			this.tlpInfo.Controls.Add(this.panelHeaderEquipment, 0, 4);
			this.tlpInfo.Dock = DockStyle.Fill;
			this.tlpInfo.Location = new Point(0, 277);
			this.tlpInfo.Name = "tlpInfo";
			this.tlpInfo.RowCount = 9;
			this.tlpInfo.RowStyles.Add(new RowStyle());
			this.tlpInfo.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
			this.tlpInfo.RowStyles.Add(new RowStyle());
			this.tlpInfo.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
			this.tlpInfo.RowStyles.Add(new RowStyle());
			this.tlpInfo.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
			this.tlpInfo.RowStyles.Add(new RowStyle());
			this.tlpInfo.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
			this.tlpInfo.RowStyles.Add(new RowStyle());
			this.tlpInfo.Size = new Size(258, 381);
			this.tlpInfo.TabIndex = 6;
			//
			// cmsRowOptions
			//
			this.cmsRowOptions.Items.AddRange(new ToolStripItem[] {
				this.tsmiPercent10,
				this.tsmiPercent25,
				this.tsmiPercent50,
				this.tsmiPercent75,
				this.tsmiPercent100});
			this.cmsRowOptions.Name = "cmsRowOptions";
			this.cmsRowOptions.ShowImageMargin = false;
			this.cmsRowOptions.Size = new Size(78, 114);
			this.cmsRowOptions.ItemClicked += new ToolStripItemClickedEventHandler(this.cmsRowOptions_ItemClicked);
			//
			// tsmiPercent10
			//
			this.tsmiPercent10.Name = "tsmiPercent10";
			this.tsmiPercent10.Size = new Size(77, 22);
			this.tsmiPercent10.Tag = "10";
			this.tsmiPercent10.Text = "10%";
			//
			// tsmiPercent25
			//
			this.tsmiPercent25.Name = "tsmiPercent25";
			this.tsmiPercent25.Size = new Size(77, 22);
			this.tsmiPercent25.Tag = "25";
			this.tsmiPercent25.Text = "25%";
			//
			// tsmiPercent50
			//
			this.tsmiPercent50.Name = "tsmiPercent50";
			this.tsmiPercent50.Size = new Size(77, 22);
			this.tsmiPercent50.Tag = "50";
			this.tsmiPercent50.Text = "50%";
			//
			// tsmiPercent75
			//
			this.tsmiPercent75.Name = "tsmiPercent75";
			this.tsmiPercent75.Size = new Size(77, 22);
			this.tsmiPercent75.Tag = "75";
			this.tsmiPercent75.Text = "75%";
			//
			// tsmiPercent100
			//
			this.tsmiPercent100.Name = "tsmiPercent100";
			this.tsmiPercent100.Size = new Size(77, 22);
			this.tsmiPercent100.Tag = "100";
			this.tsmiPercent100.Text = "100%";
			//
			// GamePanelCharacter
			//
			this.AutoScaleDimensions = new SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size(258, 708);
			this.Controls.Add(this.tsPanels);
			this.HideOnClose = true;
			this.Margin = new Padding(2);
			this.Name = "GamePanelCharacter";
			this.ShowHint = DockState.DockLeft;
			this.Text = "Character";
			this.Load += new EventHandler(this.GamePanelCharacter_Load);
			this.Shown += new EventHandler(this.GamePanelCharacter_Shown);
			this.SizeChanged += new EventHandler(this.GamePanelCharacter_SizeChanged);
			this.Controls.SetChildIndex(this.tsPanels, 0);
			this.Controls.SetChildIndex(this.gwContent, 0);
			this.gwContent.ResumeLayout(false);
			this.tlpStats.ResumeLayout(false);
			this.tlpStats.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbPlayer)).EndInit();
			this.panelRange.ResumeLayout(false);
			this.panelHeaderResistances.ResumeLayout(false);
			this.panelHeaderSpellStats.ResumeLayout(false);
			this.panelHeaderOtherStats.ResumeLayout(false);
			this.panelHeaderEquipment.ResumeLayout(false);
			this.tsPanels.ResumeLayout(false);
			this.tsPanels.PerformLayout();
			this.tlpInfo.ResumeLayout(false);
			this.cmsRowOptions.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// Shows resistance rows with a % suffix on the value.
		/// </summary>
		private ListView lvResistances;
		private ColumnHeader columnHeader1;
		private ColumnHeader columnHeader2;
		private TableLayoutPanel tlpStats;
		/// <summary>
		/// The bars are InvertedBarLabel controls whose value and maximum drive their text and
		/// fill.
		/// </summary>
		private InvertedBarLabel llHealth;
		private InvertedBarLabel llMana;
		private InvertedBarLabel llGrace;
		private InvertedBarLabel llFood;
		/// <summary>
		/// Spans three columns and shows value and maximum with thousands separators through its
		/// LabelFormat.
		/// </summary>
		private InvertedBarLabel llExp;
		private Label lblDescHealth;
		private Label lblDescMana;
		private Label lblDescGrace;
		private Label lblDescFood;
		private Label lblDescExp;
		private Label lblPlayerTitle;
		private PictureBox pbPlayer;
		/// <summary>
		/// Holds boxed uint item tags, not Item objects.
		/// </summary>
		private ExtendedListBox lbEquipment;
		private Label lblLevel;
		private Label lblRange;
		private Label lblDescLevel;
		private Panel panelRange;
		private Label lblRotateForward;
		private Label lblRotateBackward;
		/// <summary>
		/// Its text is rebuilt from lblHeaderEquipmentText with item power over level.
		/// </summary>
		private Label lblHeaderEquipment;
		private Label lblDescStr;
		private Label lblDescSpeed;
		private Label lblDescPow;
		private Label lblDescGod;
		private Label lblDescWis;
		private Label lblDescDex;
		private Label lblDescInt;
		private Label lblDescCon;
		private Label lblDescCha;
		private Label lblCha;
		private Label lblPow;
		private Label lblInt;
		private Label lblStr;
		private Label lblDex;
		private Label lblWis;
		private Label lblCon;
		private Label lblGod;
		private Label lblSpeed;
		private Label lblWeapSpeed;
		private Label lblWeapClass;
		private Label lblDamage;
		private Label lblArmourClass;
		private Label lblDescWeapSpeed;
		private Label lblDescWeapClass;
		private Label lblDescDamage;
		private Label lblDescArmourClass;
		/// <summary>
		/// Tooltips set at run time, all removed on disconnect.
		/// </summary>
		private ToolTip toolTipStats;
		private Label lblCharFlags;
		private Label lblRangeType;
		/// <summary>
		/// Hidden until a golem with a positive maximum is reported.
		/// </summary>
		private InvertedBarLabel llGolem;
		private Label lblDescGolem;
		/// <summary>
		/// Fixed tooltips set in InitializeComponent, which stay across disconnects.
		/// </summary>
		private ToolTip toolTipStatic;
		private ExtendedToolStrip tsPanels;
		private ToolStripButton tsbToggleOtherStats;
		private Label lblHeaderResistances;
		private ToolStripButton tsbToggleEquipment;
		private ToolStripButton tsbToggleResistances;
		private ToolStripButton tsbToggleSpellStats;
		/// <summary>
		/// The only list that uses groups, one per StatTypes member.
		/// </summary>
		private ListView lvOtherStats;
		private ColumnHeader columnHeader3;
		private ColumnHeader columnHeader4;
		private Label lblHeaderOtherStats;
		private Label lblHeaderSpellStats;
		private ListView lvSpellStats;
		private ColumnHeader columnHeader5;
		private ColumnHeader columnHeader6;
		private Panel panelHeaderResistances;
		private Label lblHeaderResistancesExpand;
		private Panel panelHeaderSpellStats;
		private Label lblHeaderSpellStatsExpand;
		private Panel panelHeaderOtherStats;
		private Label lblHeaderOtherStatsExpand;
		private Panel panelHeaderEquipment;
		private Label lblHeaderEquipmentExpand;
		/// <summary>
		/// The one-column table holding the four collapsible sections.
		/// </summary>
		private TableLayoutPanel tlpInfo;
		/// <summary>
		/// Shows the damage per second computed from Damage and WeaponSpeed.
		/// </summary>
		private Label lblDPS;
		private Label lblDescDamagePerSec;
		/// <summary>
		/// Row size menu. Its Tag carries the target row between the two handlers.
		/// </summary>
		private ContextMenuStrip cmsRowOptions;
		private ToolStripMenuItem tsmiPercent25;
		private ToolStripMenuItem tsmiPercent50;
		private ToolStripMenuItem tsmiPercent75;
		private ToolStripMenuItem tsmiPercent100;
		private ToolStripMenuItem tsmiPercent10;
		/// <summary>
		/// Drag source for the equipment set commands.
		/// </summary>
		private Label lblSaveEquipment;
		#endregion
	}
}
