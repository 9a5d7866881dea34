namespace RenmeFen.DockClient.GamePanels.KeybindPanel
{
    partial class GamePanelKeybinds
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
			this.lvKeybinds = new Common.WinForms.ListViewExHeaderClick();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.cmsActions = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.sendToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnDelete = new System.Windows.Forms.Button();
			this.btnAddGlobal = new System.Windows.Forms.Button();
			this.btnAddCharacter = new System.Windows.Forms.Button();
			this.btnEdit = new System.Windows.Forms.Button();
			this.gwContent.SuspendLayout();
			this.cmsActions.SuspendLayout();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// gwContent
			// 
			this.gwContent.Controls.Add(this.lvKeybinds);
			this.gwContent.Controls.Add(this.panel1);
			this.gwContent.Size = new System.Drawing.Size(484, 411);
			// 
			// lvKeybinds
			// 
			this.lvKeybinds.AllowDrop = true;
			this.lvKeybinds.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4,
            this.columnHeader5});
			this.lvKeybinds.ContextMenuStrip = this.cmsActions;
			this.lvKeybinds.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvKeybinds.FullRowSelect = true;
			this.lvKeybinds.Location = new System.Drawing.Point(0, 0);
			this.lvKeybinds.MultiSelect = false;
			this.lvKeybinds.Name = "lvKeybinds";
			this.lvKeybinds.Size = new System.Drawing.Size(484, 379);
			this.lvKeybinds.TabIndex = 0;
			this.lvKeybinds.UseCompatibleStateImageBehavior = false;
			this.lvKeybinds.View = System.Windows.Forms.View.Details;
			this.lvKeybinds.DragDrop += new System.Windows.Forms.DragEventHandler(this.lvKeybinds_DragDrop);
			this.lvKeybinds.DragOver += new System.Windows.Forms.DragEventHandler(this.lvKeybinds_DragOver);
			this.lvKeybinds.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvKeybinds_MouseDoubleClick);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Key";
			this.columnHeader1.Width = 80;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Modifier";
			this.columnHeader2.Width = 80;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "Location";
			this.columnHeader3.Width = 80;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Category";
			this.columnHeader4.Width = 80;
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Command";
			this.columnHeader5.Width = 165;
			// 
			// cmsActions
			// 
			this.cmsActions.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editToolStripMenuItem,
            this.deleteToolStripMenuItem,
            this.toolStripMenuItem1,
            this.sendToolStripMenuItem});
			this.cmsActions.Name = "contextMenuStrip1";
			this.cmsActions.Size = new System.Drawing.Size(161, 76);
			this.cmsActions.Opening += new System.ComponentModel.CancelEventHandler(this.cmsActions_Opening);
			// 
			// editToolStripMenuItem
			// 
			this.editToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.Edit_16x;
			this.editToolStripMenuItem.Name = "editToolStripMenuItem";
			this.editToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.editToolStripMenuItem.Text = "&Edit Keybind";
			this.editToolStripMenuItem.Click += new System.EventHandler(this.editToolStripMenuItem_Click);
			// 
			// deleteToolStripMenuItem
			// 
			this.deleteToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.Cancel_16x;
			this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
			this.deleteToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.deleteToolStripMenuItem.Text = "&Delete Keybind";
			this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(157, 6);
			// 
			// sendToolStripMenuItem
			// 
			this.sendToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.Next_16x;
			this.sendToolStripMenuItem.Name = "sendToolStripMenuItem";
			this.sendToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
			this.sendToolStripMenuItem.Text = "Send Command";
			this.sendToolStripMenuItem.Click += new System.EventHandler(this.sendToolStripMenuItem_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.btnAddCharacter);
			this.panel1.Controls.Add(this.btnDelete);
			this.panel1.Controls.Add(this.btnAddGlobal);
			this.panel1.Controls.Add(this.btnEdit);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.Location = new System.Drawing.Point(0, 379);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(484, 32);
			this.panel1.TabIndex = 1;
			// 
			// btnDelete
			// 
			this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDelete.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnDelete.Location = new System.Drawing.Point(406, 5);
			this.btnDelete.Name = "btnDelete";
			this.btnDelete.Size = new System.Drawing.Size(75, 23);
			this.btnDelete.TabIndex = 7;
			this.btnDelete.Text = "Delete";
			this.btnDelete.UseVisualStyleBackColor = true;
			this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
			// 
			// btnAddGlobal
			// 
			this.btnAddGlobal.AllowDrop = true;
			this.btnAddGlobal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAddGlobal.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAddGlobal.Location = new System.Drawing.Point(3, 5);
			this.btnAddGlobal.Name = "btnAddGlobal";
			this.btnAddGlobal.Size = new System.Drawing.Size(75, 23);
			this.btnAddGlobal.TabIndex = 6;
			this.btnAddGlobal.Text = "Add Global";
			this.btnAddGlobal.UseVisualStyleBackColor = true;
			this.btnAddGlobal.Click += new System.EventHandler(this.btnAddGlobal_Click);
			this.btnAddGlobal.DragDrop += new System.Windows.Forms.DragEventHandler(this.btnAdd_DragDrop);
			this.btnAddGlobal.DragOver += new System.Windows.Forms.DragEventHandler(this.btnAdd_DragOver);
			// 
			// btnAddCharacter
			// 
			this.btnAddCharacter.AllowDrop = true;
			this.btnAddCharacter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnAddCharacter.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAddCharacter.Location = new System.Drawing.Point(84, 5);
			this.btnAddCharacter.Name = "btnAddCharacter";
			this.btnAddCharacter.Size = new System.Drawing.Size(75, 23);
			this.btnAddCharacter.TabIndex = 8;
			this.btnAddCharacter.Text = "Add Char";
			this.btnAddCharacter.UseVisualStyleBackColor = true;
			this.btnAddCharacter.Click += new System.EventHandler(this.btnAddCharacter_Click);
			this.btnAddCharacter.DragDrop += new System.Windows.Forms.DragEventHandler(this.btnAdd_DragDrop);
			this.btnAddCharacter.DragOver += new System.Windows.Forms.DragEventHandler(this.btnAdd_DragOver);
			// 
			// btnEdit
			// 
			this.btnEdit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnEdit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnEdit.Location = new System.Drawing.Point(325, 5);
			this.btnEdit.Name = "btnEdit";
			this.btnEdit.Size = new System.Drawing.Size(75, 23);
			this.btnEdit.TabIndex = 5;
			this.btnEdit.Text = "Edit";
			this.btnEdit.UseVisualStyleBackColor = true;
			this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
			// 
			// GamePanelKeybinds
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(484, 411);
			this.HideOnClose = true;
			this.InitialState = RenmeFen.DockClient.Core.GamePanels.GamePanelBase.InitialStates.Hidden;
			this.Margin = new System.Windows.Forms.Padding(2);
			this.Name = "GamePanelKeybinds";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.Float;
			this.Text = "Keybinds";
			this.Load += new System.EventHandler(this.GamePanelKeybinds_Load);
			this.SizeChanged += new System.EventHandler(this.GamePanelKeybinds_SizeChanged);
			this.Controls.SetChildIndex(this.gwContent, 0);
			this.gwContent.ResumeLayout(false);
			this.cmsActions.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

        }

		#endregion

		private Common.WinForms.ListViewExHeaderClick lvKeybinds;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.Button btnDelete;
		private System.Windows.Forms.Button btnAddGlobal;
		private System.Windows.Forms.Button btnEdit;
		private System.Windows.Forms.ContextMenuStrip cmsActions;
		private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem sendToolStripMenuItem;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.Button btnAddCharacter;
	}
}
