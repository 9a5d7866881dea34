namespace RenmeFen.DockClient.GamePanels.DebugPanels
{
    partial class DebugPanelImages
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbImages = new TheBlackRoom.WinForms.Controls.ExtendedListBox();
            this.gwContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // gwContent
            // 
            this.gwContent.Controls.Add(this.lbImages);
            this.gwContent.Size = new System.Drawing.Size(225, 398);
            // 
            // lbImages
            // 
            this.lbImages.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lbImages.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lbImages.FormattingEnabled = true;
            this.lbImages.ItemHeight = 60;
            this.lbImages.Location = new System.Drawing.Point(0, 0);
            this.lbImages.Name = "lbImages";
            this.lbImages.Size = new System.Drawing.Size(225, 398);
            this.lbImages.TabIndex = 19;
            this.lbImages.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbImages_DrawItem);
            // 
            // DebugPanelImages
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(225, 398);
            this.HideOnClose = true;
            this.InitialState = RenmeFen.DockClient.Core.GamePanels.GamePanelBase.InitialStates.Visible;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "DebugPanelImages";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
            this.Text = "Debug Images";
            this.gwContent.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        #endregion

        private TheBlackRoom.WinForms.Controls.ExtendedListBox lbImages;
    }
}
