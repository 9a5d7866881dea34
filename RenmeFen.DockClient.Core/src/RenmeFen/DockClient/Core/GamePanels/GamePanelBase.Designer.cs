using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace RenmeFen.DockClient.Core.GamePanels
{
    partial class GamePanelBase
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gwContent = new System.Windows.Forms.Panel();
            this.controlUpdateTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // gwContent
            // 
            this.gwContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gwContent.Location = new System.Drawing.Point(0, 0);
            this.gwContent.Margin = new System.Windows.Forms.Padding(0);
            this.gwContent.Name = "gwContent";
            this.gwContent.Size = new System.Drawing.Size(284, 261);
            this.gwContent.TabIndex = 1;
            // 
            // controlUpdateTimer
            // 
            this.controlUpdateTimer.Enabled = true;
            this.controlUpdateTimer.Interval = 33;
            this.controlUpdateTimer.Tick += new System.EventHandler(this.controlUpdateTimer_Tick);
            // 
            // GamePanelBase
            // 
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Controls.Add(this.gwContent);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)(((((WeifenLuo.WinFormsUI.Docking.DockAreas.Float | WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop)
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.Name = "GamePanelBase";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Timer controlUpdateTimer;
    }
}
