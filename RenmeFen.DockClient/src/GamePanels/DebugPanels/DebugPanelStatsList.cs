using Common.WinForms;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.GameSettings;
using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Managers.InfoManagement;
using RenmeFen.ServerInterface.Protocol;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Forms;
using TheBlackRoom.Core.Extensions;
using TheBlackRoom.WinForms.Extensions;

namespace RenmeFen.DockClient.GamePanels.DebugPanels
{
	[Export(typeof(GamePanelBase))]
	public partial class  DebugPanelStatsList : GamePanelBase
	{
		#region [CTor]
		public DebugPanelStatsList()
		{
			InitializeComponent();
			base.GameInstanceChanged += GamePanel_GameInstanceChanged;
		}
		#endregion

		#region [Base Class Overrides]
		public override GamePanelTypeFlags GamePanelType => GamePanelTypeFlags.Utility;

		public override ToolStripItemDisplayStyle ToolBarDisplayStyle => ToolStripItemDisplayStyle.None;
		#endregion

		#region [GamePanel]
		private void GamePanel_GameInstanceChanged(object sender, InstanceChangedEventArgs<GameInstance> e)
		{
			switch (e.Type)
			{
				case ChangeTypes.Adding:
					e.Instance.ServerToClient.Stats += ServerToClient_Stats;
					break;
				case ChangeTypes.Removing:
					e.Instance.ServerToClient.Stats -= ServerToClient_Stats;
					break;
			}
		}
		#endregion

		#region [UI Methods]
		protected override void ClearGamePanel(ClearTypeFlags ClearTypes)
		{
			// Clearing can be called from a non-UI thread, so it is marshalled like the updates.
			lvStatSkill.UIThread(() =>
			{
				lvStatSkill.Items.Clear();
			});
		}
		#endregion

		#region [DebugPanelStats]
		private void DebugPanelStats_SizeChanged(object sender, EventArgs e)
		{
			lvStatSkill.AutoResizeLastColumn();
		}
		#endregion

		#region [ServerToClient]
		private void ServerToClient_Stats(object sender, StatEventArgs e)
		{
			string StatName = e.Stat.GetDescription();
			string StatValue = e.ValueAsString;
			string Group = "Unknown";
			switch (e.Stat)
			{
				case CharacterStats.Hp:
				case CharacterStats.MaxHp:
				case CharacterStats.Sp:
				case CharacterStats.MaxSp:
				case CharacterStats.Speed:
				case CharacterStats.Food:
				case CharacterStats.Title:
				case CharacterStats.Grace:
				case CharacterStats.MaxGrace:
				case CharacterStats.WeightLim:
				case CharacterStats.Exp64:
					Group = "Character";
					break;
				case CharacterStats.Level:
					Group = "Character";
					StatValue = e.ValueAsString;
					// Without an experience table the level shows bare.
					if (gameInstance.InfoManager?.ExperienceTable != null)
					{
						// The table is indexed by level, so the entry one past the current level
						// is the total experience needed for the next one; at level 5 it reads
						// index 6. The bounds check skips the top level, which has no next entry.
						int levEndIdx = int.Parse(e.ValueAsString) + 1;
						if (levEndIdx >= 0 && levEndIdx < gameInstance.InfoManager.ExperienceTable.Length)
							StatValue = $"{e.ValueAsString} ({gameInstance.InfoManager.ExperienceTable[levEndIdx]}xp)";
					}
					break;
				case CharacterStats.Str:
				case CharacterStats.Int:
				case CharacterStats.Wis:
				case CharacterStats.Dex:
				case CharacterStats.Con:
				case CharacterStats.Cha:
				case CharacterStats.Pow:
					Group = "Ability Scores";
					break;
				case CharacterStats.Wc:
				case CharacterStats.Ac:
				case CharacterStats.Dam:
				case CharacterStats.Armour:
				case CharacterStats.WeapSp:
				case CharacterStats.Range:
					Group = "Equipment";
					break;
				case CharacterStats.SpellAttune:
				case CharacterStats.SpellRepel:
				case CharacterStats.SpellDeny:
					Group = "Spellcasting";
					// The value is a number naming a spell path, shown by its name; with no info
					// manager the value is null.
					StatValue = gameInstance.InfoManager?.GetSpellPath(uint.Parse(e.ValueAsString));
					break;
				default:
					// Resistances fill a range of stat codes rather than named cases, so they are
					// matched by range; anything outside stays "Unknown".
					if (e.Stat >= CharacterStats.ResistStart && e.Stat <= CharacterStats.ResistEnd)
						Group = "Resistances";
					break;
			}
			lvStatSkill.UIThread(() =>
			{
				// Rows are keyed by the stat's display name, so a repeated stat updates its value
				// in place instead of adding a second row.
				var Stat = lvStatSkill.Items.OfType<ListViewItem>().FirstOrDefault(x => x.Text == StatName);
				if (Stat == null)
				{
					Stat = lvStatSkill.Items.Add(StatName);
					Stat.SubItems.Add(StatValue);
					// The group is made on first use, so a group appears only once a stat in it
					// arrives.
					Stat.Group = lvStatSkill.Groups.OfType<ListViewGroup>().FirstOrDefault(x => x.Name == Group) ?? lvStatSkill.Groups.Add(Group, Group);
				}
				else
				{
					Stat.SubItems[1].Text = StatValue;
				}
			});
		}
		#endregion
	}
}
