using TheBlackRoom.WinForms.Controls;

namespace RenmeFen.DockClient.GamePanels.CommandPanel
{
    partial class GamePanelCommand
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            tvCommands = new ExtendedTreeView();
            gwContent.SuspendLayout();
            SuspendLayout();
            // 
            // gwContent
            // 
            gwContent.Controls.Add(tvCommands);
            gwContent.Size = new System.Drawing.Size(247, 357);
            // 
            // tvCommands
            // 
            tvCommands.Dock = System.Windows.Forms.DockStyle.Fill;
            tvCommands.DrawMode = System.Windows.Forms.TreeViewDrawMode.OwnerDrawAll;
            tvCommands.ItemHeight = 40;
            tvCommands.Location = new System.Drawing.Point(0, 0);
            tvCommands.Name = "tvCommands";
            tvCommands.ShowLines = false;
            tvCommands.ShowNodeToolTips = true;
            tvCommands.ShowPlusMinus = false;
            tvCommands.ShowRootLines = false;
            tvCommands.Size = new System.Drawing.Size(247, 357);
            tvCommands.TabIndex = 31;
            tvCommands.DrawNode += tvCommands_DrawNode;
            tvCommands.ItemDrag += tvCommands_ItemDrag;
            // 
            // GamePanelCommand
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(247, 357);
            HideOnClose = true;
            InitialState = RenmeFen.DockClient.Core.GamePanels.GamePanelBase.InitialStates.Hidden;
            Margin = new System.Windows.Forms.Padding(2);
            Name = "GamePanelCommand";
            ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
            Text = "Commands";
            gwContent.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion

        private ExtendedTreeView tvCommands;
    }
}
