namespace RenmeFen.DockClient.GamePanels.DebugPanels
{
	partial class DebugPanelPerformanceMonitor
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
			this.components = new System.ComponentModel.Container();
			this.lvPerfMon = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.timerInverval = new System.Windows.Forms.Timer(this.components);
			this.gwContent.SuspendLayout();
			this.SuspendLayout();
			// 
			// gwContent
			// 
			this.gwContent.Controls.Add(this.lvPerfMon);
			this.gwContent.Size = new System.Drawing.Size(417, 251);
			// 
			// lvPerfMon
			// 
			this.lvPerfMon.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
			this.lvPerfMon.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvPerfMon.FullRowSelect = true;
			this.lvPerfMon.HideSelection = false;
			this.lvPerfMon.Location = new System.Drawing.Point(0, 0);
			this.lvPerfMon.MultiSelect = false;
			this.lvPerfMon.Name = "lvPerfMon";
			this.lvPerfMon.Size = new System.Drawing.Size(417, 251);
			this.lvPerfMon.TabIndex = 4;
			this.lvPerfMon.UseCompatibleStateImageBehavior = false;
			this.lvPerfMon.View = System.Windows.Forms.View.Details;
			this.lvPerfMon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvPerfMon_MouseDoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Name";
			this.columnHeader1.Width = 93;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Count";
			this.columnHeader2.Width = 80;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Elapsed (ms)";
			this.columnHeader3.Width = 100;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Average (ms)";
			this.columnHeader4.Width = 100;
			// 
			// timerInverval
			// 
			this.timerInverval.Enabled = true;
			this.timerInverval.Interval = 1000;
			this.timerInverval.Tick += new System.EventHandler(this.timerInverval_Tick);
			// 
			// DebugPanelPerformanceMonitor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(417, 251);
			this.HideOnClose = true;
			this.InitialState = RenmeFen.DockClient.Core.GamePanels.GamePanelBase.InitialStates.Visible;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "DebugPanelPerformanceMonitor";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
			this.Text = "Performance Monitor";
			this.gwContent.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ListView lvPerfMon;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Timer timerInverval;
	}
}
