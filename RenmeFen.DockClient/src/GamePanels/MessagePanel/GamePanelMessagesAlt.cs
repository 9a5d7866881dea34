/*
 * A dock panel, exported to MEF as a GamePanelBase, that keeps the message panel base behaviour
 * but starts hidden and is flagged as optional. Its toolbar item shows neither text nor image. It
 * asks the settings manager for its own filter page, using the key "messagefilteralt" and the
 * title "Message Filters (Alt)".
 */
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Properties;
using Common.Settings;

namespace RenmeFen.DockClient.GamePanels.MessagePanel
{
	using System.ComponentModel.Composition;
	using System.Drawing;
	using System.Windows.Forms;
	
	[Export(typeof(GamePanelBase))]
	public class GamePanelMessagesAlt : GamePanelMessageBase
	{
		public GamePanelMessagesAlt()
		{
			this.Name = "GamePanelMessagesAlt";
			this.Text = "Messages (Alt)";
			this.InitialState = InitialStates.Hidden;
		}

		public override ToolStripItemDisplayStyle ToolBarDisplayStyle
		{
			get { return ToolStripItemDisplayStyle.None; }
		}
		
		public override GamePanelTypeFlags GamePanelType
		{
			get { return GamePanelTypeFlags.Optional; }
		}

		public override Image ToolMenuImage
		{
			get { return Resources.MessageType; }
		}

		/// <summary>
		/// The settings manager builds a GameSettingsMessageFilter page, which is returned as the
		/// base filter type. The second argument is passed as null.
		/// </summary>
		protected override GameSettingsMessageFilterBase RequestMessageFilterSettingsPage(SettingsManager sm)
		{
			return sm.RequestSettingsPage<GameSettingsMessageFilter>("messagefilteralt", null, "Message Filters (Alt)");
		}
	}
}
