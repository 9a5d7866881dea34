namespace RenmeFen.DockClient.GamePanels.NotesPanel
{
    partial class GamePanelNotes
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
            this.tsNotes = new TheBlackRoom.WinForms.Controls.ExtendedToolStrip();
            this.saveToolStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tsbZoomOut = new System.Windows.Forms.ToolStripButton();
            this.rtbNotes = new TheBlackRoom.WinForms.Controls.ExtendedRichTextBox();
            this.gwContent.SuspendLayout();
            this.tsNotes.SuspendLayout();
            this.SuspendLayout();
            // 
            // gwContent
            // 
            this.gwContent.Controls.Add(this.rtbNotes);
            this.gwContent.Controls.Add(this.tsNotes);
            this.gwContent.Size = new System.Drawing.Size(545, 373);
            // 
            // tsNotes
            // 
            this.tsNotes.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsNotes.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripButton,
            this.toolStripSeparator1,
            this.tsbZoomIn,
            this.tsbZoomOut});
            this.tsNotes.Location = new System.Drawing.Point(0, 0);
            this.tsNotes.Name = "tsNotes";
            this.tsNotes.Padding = new System.Windows.Forms.Padding(1);
            this.tsNotes.Size = new System.Drawing.Size(545, 25);
            this.tsNotes.TabIndex = 6;
            this.tsNotes.Text = "tsNotes";
            // 
            // saveToolStripButton
            // 
            this.saveToolStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.saveToolStripButton.Image = global::RenmeFen.DockClient.Properties.Resources.SaveStatusBar1_16x;
            this.saveToolStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.saveToolStripButton.Name = "saveToolStripButton";
            this.saveToolStripButton.Size = new System.Drawing.Size(23, 20);
            this.saveToolStripButton.Text = "&Save";
            this.saveToolStripButton.Click += new System.EventHandler(this.saveToolStripButton_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 23);
            // 
            // tsbZoomIn
            // 
            this.tsbZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZoomIn.Image = global::RenmeFen.DockClient.Properties.Resources.IncreaseFontSize_16x;
            this.tsbZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomIn.Name = "tsbZoomIn";
            this.tsbZoomIn.Size = new System.Drawing.Size(23, 20);
            this.tsbZoomIn.Text = "Increase Font Size";
            this.tsbZoomIn.Click += new System.EventHandler(this.tsbZoomIn_Click);
            // 
            // tsbZoomOut
            // 
            this.tsbZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbZoomOut.Image = global::RenmeFen.DockClient.Properties.Resources.DecreaseFontSize_16x;
            this.tsbZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbZoomOut.Name = "tsbZoomOut";
            this.tsbZoomOut.Size = new System.Drawing.Size(23, 20);
            this.tsbZoomOut.Text = "Decrease Font Size";
            this.tsbZoomOut.Click += new System.EventHandler(this.tsbZoomOut_Click);
            // 
            // rtbNotes
            // 
            this.rtbNotes.AcceptsTab = true;
            this.rtbNotes.AutoWordSelection = true;
            this.rtbNotes.BackColor = System.Drawing.Color.White;
            this.rtbNotes.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.rtbNotes.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rtbNotes.Location = new System.Drawing.Point(0, 25);
            this.rtbNotes.Name = "rtbNotes";
            this.rtbNotes.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
            this.rtbNotes.Size = new System.Drawing.Size(545, 348);
            this.rtbNotes.TabIndex = 34;
            this.rtbNotes.Text = "";
            this.rtbNotes.ContentsResized += new System.Windows.Forms.ContentsResizedEventHandler(this.rtbNotes_ContentsResized);
            // 
            // GamePanelNotes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(545, 398);
            this.HideOnClose = true;
            this.InitialState = RenmeFen.DockClient.Core.GamePanels.GamePanelBase.InitialStates.Visible;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "GamePanelNotes";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
            this.Text = "Notes";
            this.gwContent.ResumeLayout(false);
            this.gwContent.PerformLayout();
            this.tsNotes.ResumeLayout(false);
            this.tsNotes.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private TheBlackRoom.WinForms.Controls.ExtendedToolStrip tsNotes;
        private System.Windows.Forms.ToolStripButton saveToolStripButton;
        private TheBlackRoom.WinForms.Controls.ExtendedRichTextBox rtbNotes;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbZoomIn;
        private System.Windows.Forms.ToolStripButton tsbZoomOut;
    }
}
