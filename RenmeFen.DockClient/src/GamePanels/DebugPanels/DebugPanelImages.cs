/*
 * Shows each image the server sends for the current game instance as a row in an owner-drawn list.
 * Each Image2 message adds a pair of the face id and the image from the instance's FaceManager,
 * and a disconnect clears the list. lbImages_DrawItem paints each pair as a thumbnail on the left
 * of the row, with the id and image size centred in the rest.
 */
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GamePanels;
using RenmeFen.DockClient.Core.GameSettings;
using RenmeFen.ServerInterface.Definitions.NewClient;
using RenmeFen.ServerInterface.Managers.FaceManagement;
using RenmeFen.ServerInterface.Managers.InfoManagement;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Windows.Forms;
using TheBlackRoom.Core.Extensions;
using TheBlackRoom.Gfx.Extensions;
using TheBlackRoom.WinForms.Extensions;

namespace RenmeFen.DockClient.GamePanels.DebugPanels
{
	[Export(typeof(GamePanelBase))]
	public partial class  DebugPanelImages : GamePanelBase
	{
		#region [CTor]
		public DebugPanelImages()
		{
			InitializeComponent();
			// Hooking GameInstanceChanged is what attaches the message and connection handlers;
			// without it the list never fills.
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
					// Handlers are attached on Adding and detached on Removing, so each instance
					// is hooked only while current.
					e.Instance.ServerToClient.Image2 += ServerToClient_Image2;
					e.Instance.Connection.OnStatusChanged += Connection_OnStatusChanged;
					break;
				case ChangeTypes.Removing:
					e.Instance.ServerToClient.Image2 -= ServerToClient_Image2;
					e.Instance.Connection.OnStatusChanged -= Connection_OnStatusChanged;
					break;
			}
		}
		private void Connection_OnStatusChanged(object sender, ConnectionStatusEventArgs e)
		{
			// Only a full disconnect empties the list; other status changes keep the collected
			// images.
			if (e.Status == ConnectionStatuses.Disconnected)
				lbImages.UIThread(() => lbImages.Items.Clear());
		}
		#endregion

		#region [ServerToClient]
		private void ServerToClient_Image2(object sender, Image2EventArgs e)
		{
			// The face id is stored beside the image so the row can print it; UIThread routes the
			// change to the list box's thread.
			lbImages.UIThread(() => lbImages.Items.Add(Tuple.Create(e.ImageFace, gameInstance.FaceManager.GetFace(e.ImageFace, null, true))));
		}
		#endregion

		private void lbImages_DrawItem(object sender, DrawItemEventArgs e)
		{
			// A list box raises DrawItem with index -1 when there is no item to draw, so there is
			// nothing to cast.
			if (e.Index == -1)
				return;
			var item = (sender as ListBox).Items[e.Index] as Tuple<uint, Image>;

			// The thumbnail area is twice the row height wide: with the designer's ItemHeight of
			// 60 it is 120 by 60, leaving 105 for text at the designer width of 225.
			int dim = e.Bounds.Height * 2;

			Rectangle displayOuter = new Rectangle(e.Bounds.X, e.Bounds.Y, dim, e.Bounds.Height);
			Rectangle textArea = new Rectangle(e.Bounds.X + displayOuter.Width, e.Bounds.Y, e.Bounds.Width - displayOuter.Width, e.Bounds.Height);

			Rectangle imageArea = new Rectangle(Point.Empty, item.Item2.Size);
			imageArea = imageArea.ScaleAspect(displayOuter);
			// The image is fitted to displayOuter by ScaleAspect, then placed middle-left so
			// thumbnails line up on the left edge.
			imageArea = imageArea.Align(displayOuter, ContentAlignment.MiddleLeft);

			e.DrawBackground();
			e.Graphics.DrawImage(item.Item2, imageArea);

			StringFormat sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
			String result = String.Format("{0} {1}", item.Item1, item.Item2.Size);
			// The system highlight brush is shared and is not disposed; other rows get their own
			// brush, freed by the using block.
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				e.Graphics.DrawString(result, e.Font, System.Drawing.SystemBrushes.HighlightText, textArea, sf);
			}
			else
			{
				using (SolidBrush brush = new SolidBrush(e.ForeColor))
					e.Graphics.DrawString(result, e.Font, brush, textArea, sf);
			}
			sf.Dispose();
			e.DrawFocusRectangle();
		}
	}
}
