/*
 * Turns data dropped onto a control into game commands and offers them in a context menu. During
 * drag-over, CheckDragOverCommand sets the effect to Link for recognized formats. On drop,
 * ConvertDragDropToCommands reads that same effect, so it yields nothing unless Link is still set
 * when it runs. Its list feeds BuildDragDropCommandMenu, whose click handler reports the chosen
 * command and whether the Append copy was picked. Spell, skill, knowledge and item data expand
 * into several DragDropCommandChoice entries with descriptive menu text, command objects pass
 * through as they are, and plain text becomes a command verbatim.
 */
using RenmeFen.DockClient.Data;
using RenmeFen.ServerInterface.Managers.ItemManagement;
using RenmeFen.ServerInterface.Managers.KnowledgeManagement;
using RenmeFen.ServerInterface.Managers.SkillManagement;
using RenmeFen.ServerInterface.Managers.SpellManagement;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TheBlackRoom.Core.Extensions;
using static RenmeFen.DockClient.Core.DragDrop.DragDropHelper;

namespace RenmeFen.DockClient.Core.DragDrop
{
	public static class DragDropHelper
	{
		/// <summary>
		/// Reported with each chosen menu command: Append marks an entry from the "[Append]" block
		/// and None marks a plain entry.
		/// </summary>
		[Flags]
		public enum DragDropCommandFlags
		{
			None = 0,
			Append = 1
		}
		/// <summary>
		/// Accepts a drop only as a Link, and only for the data types that
		/// ConvertDragDropToCommands understands.
		/// </summary>
		public static bool CheckDragOverCommand(DragEventArgs e)
		{
			// Every recognized format leads to the same result, so any of them plus an allowed
			// Link gives Link and true. A recognized format whose source does not allow Link falls
			// through the later checks and ends at None.
			if (e.Data.GetDataPresent(typeof(DragDropCommand))
					|| e.Data.GetDataPresent(typeof(DragDropCommand[])))
			{
				if (e.AllowedEffect.HasFlag(DragDropEffects.Link))
				{
					e.Effect = DragDropEffects.Link;
					return true;
				}
			}

			if (e.Data.GetDataPresent(typeof(Spell))
				|| e.Data.GetDataPresent(typeof(Skill))
				|| e.Data.GetDataPresent(typeof(Knowledge))
				|| e.Data.GetDataPresent(typeof(Item)))
			{
				if (e.AllowedEffect.HasFlag(DragDropEffects.Link))
				{
					e.Effect = DragDropEffects.Link;
					return true;
				}
			}

			if (e.Data.GetDataPresent(typeof(GameCommand)))
			{
				if (e.AllowedEffect.HasFlag(DragDropEffects.Link))
				{
					e.Effect = DragDropEffects.Link;
					return true;
				}
			}

			// Plain text also counts, so any dragged string is accepted and later becomes a
			// command with that exact text.
			if (e.Data.GetDataPresent(DataFormats.StringFormat))
			{
				if (e.AllowedEffect.HasFlag(DragDropEffects.Link))
				{
					e.Effect = DragDropEffects.Link;
					return true;
				}
			}

			// Clearing the effect refuses the drop, and it also makes ConvertDragDropToCommands
			// return an empty list for this event.
			e.Effect = DragDropEffects.None;
			return false;
		}

		/// <summary>
		/// Collects every command offered by the dropped data. Several formats can be present, so
		/// the list can mix sources, and it is empty when the effect is not Link.
		/// </summary>
		public static List<DragDropCommand> ConvertDragDropToCommands(GameInstance gameInstance, DragEventArgs e)
		{
			// Entries are appended block by block in the order below: command, command array,
			// spell, skill, knowledge, item, game command, text. The menu shows them in that same
			// order.
			var commands = new List<DragDropCommand>();
			if (e.Effect == DragDropEffects.Link
				&& e.Data.GetDataPresent(typeof(DragDropCommand)))
			{
				if (e.Data.GetData(typeof(DragDropCommand)) is DragDropCommand gc)
				{
					commands.Add(gc);
				}
			}

			if (e.Effect == DragDropEffects.Link
				&& e.Data.GetDataPresent(typeof(DragDropCommand[])))
			{
				if (e.Data.GetData(typeof(DragDropCommand[])) is DragDropCommand[] gc)
				{
					commands.AddRange(gc);
				}
			}

			if (e.Effect == DragDropEffects.Link
				&& e.Data.GetDataPresent(typeof(Spell)))
			{
				if (e.Data.GetData(typeof(Spell)) is Spell spell)
				{
					// The title-cased name is used only in display text, while both command
					// strings use the spell's raw Name.
					var name = spell.Name.ToTitleCase();
					commands.Add(new DragDropCommandChoice()
					{
						ChoiceText = $"Cast {name} (Readies spell in ranged weapon slot)",
						Title = $"Cast {name}",
						Command = $"cast {spell.Name}",
						Face = spell.Face
					});

					commands.Add(new DragDropCommandChoice()
					{
						ChoiceText = $"Invoke {name} (Casts spell immediately)",
						Title = $"Invoke {name}",
						Command = $"invoke {spell.Name}",
						Face = spell.Face
					});

				}
			}

			if (e.Effect == DragDropEffects.Link
				&& e.Data.GetDataPresent(typeof(Skill)))
			{
				if (e.Data.GetData(typeof(Skill)) is Skill skill)
				{
					// A skill with no entry in the info manager produces no choices.
					RenmeFen.ServerInterface.Managers.InfoManagement.InfoManager.SkillInfo skillInfo;
					// The name and face come from the info manager's entry for SkillID, not from
					// the dragged Skill object.
					if (gameInstance?.InfoManager?.Skills != null
						&& gameInstance.InfoManager.Skills.TryGetValue(skill.SkillID, out skillInfo))
					{
						var name = skillInfo.Name.ToTitleCase();
						commands.Add(new DragDropCommandChoice()
						{
							ChoiceText = $"Use Skill {name} (Uses skill on all items)",
							Title = $"Use Skill {name}",
							Command = $"use_skill {skillInfo.Name}",
							Face = skillInfo.Face
						});

						commands.Add(new DragDropCommandChoice()
						{
							ChoiceText = $"Ready Skill {name} (Sets skill as active skill)",
							Title = $"Ready Skill {name}",
							Command = $"ready_skill {skillInfo.Name}",
							Face = skillInfo.Face
						});


						commands.Add(new DragDropCommandChoice()
						{
							ChoiceText = $"Unarmed Skill {name} (Sets skill as unarmed skill)",
							Title = $"Unarmed Skill {name}",
							Command = $"unarmed_skill {skillInfo.Name}",
							Face = skillInfo.Face
						});

					}
				}
			}


			if (e.Effect == DragDropEffects.Link
				&& e.Data.GetDataPresent(typeof(Knowledge)))
			{
				if (e.Data.GetData(typeof(Knowledge)) is Knowledge knowledge)
				{
					var name = knowledge.Title.ToTitleCase();
					// Unlike the skill branch, this dereferences gameInstance and InfoManager
					// without null checks. Only knowledge types with CanAttempt above zero offer
					// an attempt.
					var kInfo = gameInstance.InfoManager.KnowledgeInfos.FirstOrDefault(x => x.Type == knowledge.Type);
					if (kInfo?.CanAttempt > 0)
					{
						// The command names the knowledge by its KnowledgeID, so the title affects
						// only the menu text.
						commands.Add(new DragDropCommandChoice()
						{
							ChoiceText = $"Attempt {name} (Attempts recipe)",
							Title = $"Attempt {name}",
							Command = $"knowledge attempt {knowledge.KnowledgeID}",
							Face = knowledge.Face
						});
					}
				}
			}

			if (e.Effect == DragDropEffects.Link
				&& e.Data.GetDataPresent(typeof(Item)))
			{
				if (e.Data.GetData(typeof(Item)) is Item i)
				{
					// Only items carried directly by the player, not inside a container, get apply
					// choices.
					if (i.Location == ItemLocations.Player && !i.IsInContainer)
					{
						// Each of the four variants uses NameCase for display and the item's Name
						// in the command, and the -a, -u and -o switches select the apply mode.
						// Title is the short label, and ChoiceText is what the menu shows.
						commands.Add(new DragDropCommandChoice()
						{
							ChoiceText = $"Apply {i.NameCase} (Or unapply when applied)",
							Title = $"Apply {i.NameCase}",
							Command = $"apply {i.Name}",
							Face = i.Face
						});
						commands.Add(new DragDropCommandChoice()
						{
							ChoiceText = $"Apply {i.NameCase} (Only ever apply, don't unapply)",
							Title = $"Apply+ {i.NameCase}",
							Command = $"apply -a {i.Name}",
							Face = i.Face
						});
						commands.Add(new DragDropCommandChoice()
						{
							ChoiceText = $"Unapply {i.NameCase} (Only ever unapply, don't apply)",
							Title = $"Unapply {i.NameCase}",
							Command = $"apply -u {i.Name}",
							Face = i.Face
						});
						commands.Add(new DragDropCommandChoice()
						{
							ChoiceText = $"Open {i.NameCase} (Only ever open if container, otherwise apply)",
							Title = $"Open {i.NameCase}",
							Command = $"apply -o {i.Name}",
							Face = i.Face
						});
					}
				}
			}

			if (e.Effect == DragDropEffects.Link
				&& e.Data.GetDataPresent(typeof(GameCommand)))
			{
				if (e.Data.GetData(typeof(GameCommand)) is GameCommand gc)
				{
					// No ChoiceText is set here, so the menu shows Title, or the command string
					// when Title is blank. The tooltip comes from Description.
					commands.Add(new DragDropCommandChoice()
					{
						Title = gc.Title,
						Command = gc.CommandString,
						Description = gc.ToolTip
					});
				}
			}

			if (e.Effect == DragDropEffects.Link
				&& e.Data.GetDataPresent(DataFormats.StringFormat))
			{
				if (e.Data.GetData(DataFormats.StringFormat) is string str)
				{
					// The text becomes a plain DragDropCommand rather than a choice, so its title
					// and command are the same string.
					commands.Add(new DragDropCommand()
					{
						Title = str,
						Command = str
					});
				}
			}

			return commands;
		}

		/// <summary>
		/// Adds each command as a menu item, then an optional block of append copies, then Cancel.
		/// The click handler passes on the command together with the Append flag.
		/// </summary>
		public static ContextMenuStrip BuildDragDropCommandMenu(IEnumerable<DragDropCommand> dragDropCommands, bool showAppend, Action<DragDropCommand, DragDropCommandFlags> selectCommand)
		{
			// The image margin is off because none of these menu items carry an image.
			var contextMenu = new ContextMenuStrip() { ShowImageMargin = false };

			var appendTools = new List<ToolStripMenuItem>();
			foreach (var command in dragDropCommands)
			{
				var title = command.Title;
				// An empty title falls back to the raw command string.
				if (String.IsNullOrWhiteSpace(title))
					title = command.Command;

				// Every entry is tagged with its command and the None flag. The click handler
				// recognizes selectable items only by this tuple tag.
				var tool = new ToolStripMenuItem(title)
				{
					Tag = Tuple.Create(command, DragDropCommandFlags.None)
				};

				if (command is DragDropCommandChoice ddc)
				{
					if (!String.IsNullOrWhiteSpace(ddc.ChoiceText))
						tool.Text = ddc.ChoiceText;
					if (!String.IsNullOrWhiteSpace(ddc.Description))
						tool.ToolTipText = ddc.Description;
				}

				contextMenu.Items.Add(tool);

				if (showAppend)
				{
					// Append copies are collected apart and added after all plain entries. Each
					// copies the plain item's final text and tooltip with an "[Append] " prefix
					// and carries the Append flag.
					appendTools.Add(new ToolStripMenuItem()
					{
						Text = $"[Append] {tool.Text}",
						ToolTipText = tool.ToolTipText,
						Tag = Tuple.Create(command, DragDropCommandFlags.Append)
					});
				}
			}

			// With no commands the menu has no items at all, not even Cancel.
			if (contextMenu.Items.Count == 0)
				return contextMenu;

			// Worked layout: two commands with showAppend true give two entries, a separator, two
			// append entries, a separator and Cancel, seven items in all. With showAppend false
			// they give four items.
			if (appendTools.Count > 0)
			{
				contextMenu.Items.Add(new ToolStripSeparator());
				foreach (var tool in appendTools)
				{
					contextMenu.Items.Add(tool);
				}
			}

			contextMenu.Items.Add(new ToolStripSeparator());
			contextMenu.Items.Add(new ToolStripMenuItem("Cancel"));

			// Without a callback the menu still shows its items, but clicking one has no effect.
			if (selectCommand != null)
			{
				contextMenu.ItemClicked += (sender, e) =>
				{
					// Cancel and the separators have no tuple tag, so clicking them selects
					// nothing.
					if (e.ClickedItem.Tag is Tuple<DragDropCommand, DragDropCommandFlags> command)
					{
						selectCommand?.Invoke(command.Item1, command.Item2);
					}
				};
			}

			return contextMenu;
		}

	}
}
