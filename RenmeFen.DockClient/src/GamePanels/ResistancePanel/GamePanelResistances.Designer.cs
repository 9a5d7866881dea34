namespace RenmeFen.DockClient.GamePanels.ResistancePanel
{
    partial class GamePanelResistances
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
            this.lvResistances = new Common.WinForms.ListViewExHeaderClick();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.ilLarge = new System.Windows.Forms.ImageList(this.components);
            this.ilSmall = new System.Windows.Forms.ImageList(this.components);
            this.tsView = new TheBlackRoom.WinForms.Controls.ExtendedToolStrip();
            this.tssbView = new System.Windows.Forms.ToolStripSplitButton();
            this.tsddbSort = new System.Windows.Forms.ToolStripDropDownButton();
            this.tsddbGroup = new System.Windows.Forms.ToolStripDropDownButton();
            this.gwContent.SuspendLayout();
            this.tsView.SuspendLayout();
            this.SuspendLayout();
            // 
            // gwContent
            // 
            this.gwContent.Controls.Add(this.lvResistances);
            this.gwContent.Controls.Add(this.tsView);
            this.gwContent.Size = new System.Drawing.Size(434, 436);
            // 
            // lvResistances
            // 
            this.lvResistances.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvResistances.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvResistances.FullRowSelect = true;
            this.lvResistances.Location = new System.Drawing.Point(0, 25);
            this.lvResistances.MultiSelect = false;
            this.lvResistances.Name = "lvResistances";
            this.lvResistances.ShowItemToolTips = true;
            this.lvResistances.Size = new System.Drawing.Size(434, 411);
            this.lvResistances.TabIndex = 4;
            this.lvResistances.TileSize = new System.Drawing.Size(150, 40);
            this.lvResistances.UseCompatibleStateImageBehavior = false;
            this.lvResistances.View = System.Windows.Forms.View.Details;
            this.lvResistances.ViewChanged += new System.EventHandler<TheBlackRoom.WinForms.Controls.ViewEventArgs>(this.LvResistances_ViewChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Resistance";
            this.columnHeader1.Width = 150;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Percent";
            this.columnHeader2.Width = 50;
            // 
            // ilLarge
            // 
            this.ilLarge.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilLarge.ImageSize = new System.Drawing.Size(48, 48);
            this.ilLarge.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // ilSmall
            // 
            this.ilSmall.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.ilSmall.ImageSize = new System.Drawing.Size(24, 24);
            this.ilSmall.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // tsView
            // 
            this.tsView.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssbView,
            this.tsddbSort,
            this.tsddbGroup});
            this.tsView.Location = new System.Drawing.Point(0, 0);
            this.tsView.Name = "tsView";
            this.tsView.Padding = new System.Windows.Forms.Padding(1);
            this.tsView.Size = new System.Drawing.Size(434, 25);
            this.tsView.TabIndex = 7;
            this.tsView.Text = "tsView";
            // 
            // tssbView
            // 
            this.tssbView.Image = global::RenmeFen.DockClient.Properties.Resources.ColumnOption_16x;
            this.tssbView.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tssbView.Name = "tssbView";
            this.tssbView.Size = new System.Drawing.Size(64, 20);
            this.tssbView.Text = "View";
            this.tssbView.ButtonClick += new System.EventHandler(this.tssbView_ButtonClick);
            this.tssbView.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.tssbView_DropDownItemClicked);
            // 
            // tsddbSort
            // 
            this.tsddbSort.Image = global::RenmeFen.DockClient.Properties.Resources.Sort;
            this.tsddbSort.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbSort.Name = "tsddbSort";
            this.tsddbSort.Size = new System.Drawing.Size(57, 20);
            this.tsddbSort.Text = "Sort";
            this.tsddbSort.ToolTipText = "Sort By";
            // 
            // tsddbGroup
            // 
            this.tsddbGroup.Image = global::RenmeFen.DockClient.Properties.Resources.Group;
            this.tsddbGroup.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsddbGroup.Name = "tsddbGroup";
            this.tsddbGroup.Size = new System.Drawing.Size(69, 20);
            this.tsddbGroup.Text = "Group";
            this.tsddbGroup.ToolTipText = "Group By";
            // 
            // GamePanelResistances
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 461);
            this.HideOnClose = true;
            this.InitialState = RenmeFen.DockClient.Core.GamePanels.GamePanelBase.InitialStates.Hidden;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "GamePanelResistances";
            this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
            this.Text = "Resistances";
            this.gwContent.ResumeLayout(false);
            this.gwContent.PerformLayout();
            this.tsView.ResumeLayout(false);
            this.tsView.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Common.WinForms.ListViewExHeaderClick lvResistances;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ImageList ilLarge;
        private System.Windows.Forms.ImageList ilSmall;
        private TheBlackRoom.WinForms.Controls.ExtendedToolStrip tsView;
        private System.Windows.Forms.ToolStripSplitButton tssbView;
        private System.Windows.Forms.ToolStripDropDownButton tsddbSort;
        private System.Windows.Forms.ToolStripDropDownButton tsddbGroup;
    }
}
