namespace RenmeFen.DockClient.GamePanels.DebugPanels
{
	partial class DebugPanelStatsList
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
			this.lvStatSkill = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.gwContent.SuspendLayout();
			this.SuspendLayout();
			// 
			// gwContent
			// 
			this.gwContent.Controls.Add(this.lvStatSkill);
			this.gwContent.Size = new System.Drawing.Size(225, 398);
			// 
			// lvStatSkill
			// 
			this.lvStatSkill.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
			this.lvStatSkill.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvStatSkill.FullRowSelect = true;
			this.lvStatSkill.HideSelection = false;
			this.lvStatSkill.Location = new System.Drawing.Point(0, 0);
			this.lvStatSkill.MultiSelect = false;
			this.lvStatSkill.Name = "lvStatSkill";
			this.lvStatSkill.Size = new System.Drawing.Size(225, 398);
			this.lvStatSkill.TabIndex = 4;
			this.lvStatSkill.UseCompatibleStateImageBehavior = false;
			this.lvStatSkill.View = System.Windows.Forms.View.Details;
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Stat";
			this.columnHeader1.Width = 93;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Value";
			this.columnHeader2.Width = 141;
			// 
			// DebugPanelStatsList
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(225, 398);
			this.HideOnClose = true;
			this.InitialState = RenmeFen.DockClient.Core.GamePanels.GamePanelBase.InitialStates.Visible;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "DebugPanelStatsList";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
			this.Text = "Stats List";
			this.SizeChanged += new System.EventHandler(this.DebugPanelStats_SizeChanged);
			this.gwContent.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.ListView lvStatSkill;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
	}
}
