namespace RenmeFen.DockClient.Forms
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMain));
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.slblConnection = new System.Windows.Forms.ToolStripStatusLabel();
            this.slblPlayer = new System.Windows.Forms.ToolStripStatusLabel();
            this.slblRunFire = new System.Windows.Forms.ToolStripStatusLabel();
            this.slblMessages = new System.Windows.Forms.ToolStripStatusLabel();
            this.dpMain = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.vS2015LightTheme1 = new WeifenLuo.WinFormsUI.Docking.VS2015LightTheme();
            this.vS2015DarkTheme1 = new WeifenLuo.WinFormsUI.Docking.VS2015DarkTheme();
            this.mainMenuStrip = new System.Windows.Forms.MenuStrip();
            this.tsmFile = new System.Windows.Forms.ToolStripMenuItem();
            this.connectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.saveCurrentLayoutAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveLayoutAsDefaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveLayoutToCharacterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.loadLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reloadDefaultLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reloadCharacterLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importLayoutFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeExistingLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetDefaultLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetCharacterLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.lockDockingToolStripMenuItem = new TheBlackRoom.WinForms.Controls.BindableToolStripMenuItem();
            this.tsmExtra = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmOptions = new System.Windows.Forms.ToolStripMenuItem();
            this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playerSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.themeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.exportOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportPlayerSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.exportThemeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importOptionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importPlayerSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importThemeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.playersHandbookToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.crossfireWebsiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.crossfireWikiToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.crossfireAtlasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vS2015BlueTheme1 = new WeifenLuo.WinFormsUI.Docking.VS2015BlueTheme();
            this.cmsQuickKey = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiEditQuickKey = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiClearQuickKey = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripQuickKeys = new TheBlackRoom.WinForms.Controls.ExtendedToolStrip();
            this.toolStripMain = new TheBlackRoom.WinForms.Controls.ExtendedToolStrip();
            this.welcomeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.statusStrip1.SuspendLayout();
            this.mainMenuStrip.SuspendLayout();
            this.cmsQuickKey.SuspendLayout();
            this.SuspendLayout();
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.slblConnection,
            this.slblPlayer,
            this.slblRunFire,
            this.slblMessages});
            this.statusStrip1.Location = new System.Drawing.Point(0, 707);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 9, 0);
            this.statusStrip1.Size = new System.Drawing.Size(1008, 22);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // slblConnection
            // 
            this.slblConnection.AutoSize = false;
            this.slblConnection.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.slblConnection.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.slblConnection.Name = "slblConnection";
            this.slblConnection.Size = new System.Drawing.Size(200, 17);
            this.slblConnection.Text = "Disconnected";
            this.slblConnection.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // slblPlayer
            // 
            this.slblPlayer.AutoSize = false;
            this.slblPlayer.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.slblPlayer.BorderStyle = System.Windows.Forms.Border3DStyle.Bump;
            this.slblPlayer.Name = "slblPlayer";
            this.slblPlayer.Size = new System.Drawing.Size(200, 17);
            this.slblPlayer.Text = "<Unknown Character>";
            // 
            // slblRunFire
            // 
            this.slblRunFire.AutoSize = false;
            this.slblRunFire.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.slblRunFire.BorderStyle = System.Windows.Forms.Border3DStyle.Bump;
            this.slblRunFire.Name = "slblRunFire";
            this.slblRunFire.Size = new System.Drawing.Size(200, 17);
            // 
            // slblMessages
            // 
            this.slblMessages.Name = "slblMessages";
            this.slblMessages.Size = new System.Drawing.Size(0, 17);
            this.slblMessages.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dpMain
            // 
            this.dpMain.DefaultFloatWindowSize = new System.Drawing.Size(400, 600);
            this.dpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dpMain.DockBackColor = System.Drawing.Color.FromArgb(238, 238, 242);
            this.dpMain.DockTopPortion = 0.1D;
            this.dpMain.DocumentStyle = WeifenLuo.WinFormsUI.Docking.DocumentStyle.DockingSdi;
            this.dpMain.Location = new System.Drawing.Point(0, 49);
            this.dpMain.Name = "dpMain";
            this.dpMain.Padding = new System.Windows.Forms.Padding(6);
            this.dpMain.ShowAutoHideContentOnHover = false;
            this.dpMain.Size = new System.Drawing.Size(1008, 618);
            this.dpMain.TabIndex = 27;
            this.dpMain.Theme = this.vS2015LightTheme1;
            // 
            // mainMenuStrip
            // 
            this.mainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmFile,
            this.tsmLayout,
            this.tsmExtra,
            this.tsmOptions,
            this.helpToolStripMenuItem});
            this.mainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this.mainMenuStrip.Name = "mainMenuStrip";
            this.mainMenuStrip.Size = new System.Drawing.Size(1008, 24);
            this.mainMenuStrip.TabIndex = 31;
            this.mainMenuStrip.Text = "menuStrip1";
            // 
            // tsmFile
            // 
            this.tsmFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.connectToolStripMenuItem,
            this.disconnectToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
            this.tsmFile.Name = "tsmFile";
            this.tsmFile.Size = new System.Drawing.Size(37, 20);
            this.tsmFile.Text = "&File";
            // 
            // connectToolStripMenuItem
            // 
            this.connectToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.Connect_16x;
            this.connectToolStripMenuItem.Name = "connectToolStripMenuItem";
            this.connectToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.connectToolStripMenuItem.Text = "&Connect";
            this.connectToolStripMenuItem.Click += new System.EventHandler(this.connectToolStripMenuItem_Click);
            // 
            // disconnectToolStripMenuItem
            // 
            this.disconnectToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.Disconnect_16x;
            this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
            this.disconnectToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.disconnectToolStripMenuItem.Text = "&Disconnect";
            this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(130, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.Cancel_16x;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(133, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // tsmLayout
            // 
            this.tsmLayout.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveCurrentLayoutAsToolStripMenuItem,
            this.toolStripMenuItem2,
            this.loadLayoutToolStripMenuItem,
            this.removeExistingLayoutToolStripMenuItem,
            this.toolStripMenuItem8,
            this.lockDockingToolStripMenuItem});
            this.tsmLayout.Name = "tsmLayout";
            this.tsmLayout.Size = new System.Drawing.Size(87, 20);
            this.tsmLayout.Text = "Panel &Layout";
            // 
            // saveCurrentLayoutAsToolStripMenuItem
            // 
            this.saveCurrentLayoutAsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveLayoutAsDefaultToolStripMenuItem,
            this.saveLayoutToCharacterToolStripMenuItem,
            this.exportLayoutToolStripMenuItem});
            this.saveCurrentLayoutAsToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.SaveStatusBar1_16x;
            this.saveCurrentLayoutAsToolStripMenuItem.Name = "saveCurrentLayoutAsToolStripMenuItem";
            this.saveCurrentLayoutAsToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.saveCurrentLayoutAsToolStripMenuItem.Text = "Save Current Layout";
            // 
            // saveLayoutAsDefaultToolStripMenuItem
            // 
            this.saveLayoutAsDefaultToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.JSWeb_16x;
            this.saveLayoutAsDefaultToolStripMenuItem.Name = "saveLayoutAsDefaultToolStripMenuItem";
            this.saveLayoutAsDefaultToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.saveLayoutAsDefaultToolStripMenuItem.Text = "As Global &Default Layout";
            this.saveLayoutAsDefaultToolStripMenuItem.Click += new System.EventHandler(this.saveLayoutAsDefaultToolStripMenuItem_Click);
            // 
            // saveLayoutToCharacterToolStripMenuItem
            // 
            this.saveLayoutToCharacterToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.UseCaseDiagram_16x;
            this.saveLayoutToCharacterToolStripMenuItem.Name = "saveLayoutToCharacterToolStripMenuItem";
            this.saveLayoutToCharacterToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.saveLayoutToCharacterToolStripMenuItem.Text = "As Default Layout for Current &Character";
            this.saveLayoutToCharacterToolStripMenuItem.Click += new System.EventHandler(this.saveLayoutToCharacterToolStripMenuItem_Click);
            // 
            // exportLayoutToolStripMenuItem
            // 
            this.exportLayoutToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.SaveFileDialog;
            this.exportLayoutToolStripMenuItem.Name = "exportLayoutToolStripMenuItem";
            this.exportLayoutToolStripMenuItem.Size = new System.Drawing.Size(282, 22);
            this.exportLayoutToolStripMenuItem.Text = "To &File...";
            this.exportLayoutToolStripMenuItem.Click += new System.EventHandler(this.exportLayoutToolStripMenuItem_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(197, 6);
            // 
            // loadLayoutToolStripMenuItem
            // 
            this.loadLayoutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reloadDefaultLayoutToolStripMenuItem,
            this.reloadCharacterLayoutToolStripMenuItem,
            this.importLayoutFileToolStripMenuItem});
            this.loadLayoutToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.OpenFile_16x;
            this.loadLayoutToolStripMenuItem.Name = "loadLayoutToolStripMenuItem";
            this.loadLayoutToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.loadLayoutToolStripMenuItem.Text = "Load Existing Layout";
            // 
            // reloadDefaultLayoutToolStripMenuItem
            // 
            this.reloadDefaultLayoutToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.JSWeb_16x;
            this.reloadDefaultLayoutToolStripMenuItem.Name = "reloadDefaultLayoutToolStripMenuItem";
            this.reloadDefaultLayoutToolStripMenuItem.Size = new System.Drawing.Size(297, 22);
            this.reloadDefaultLayoutToolStripMenuItem.Text = "From Global &Default Layout";
            this.reloadDefaultLayoutToolStripMenuItem.Click += new System.EventHandler(this.reloadDefaultLayoutToolStripMenuItem_Click);
            // 
            // reloadCharacterLayoutToolStripMenuItem
            // 
            this.reloadCharacterLayoutToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.UseCaseDiagram_16x;
            this.reloadCharacterLayoutToolStripMenuItem.Name = "reloadCharacterLayoutToolStripMenuItem";
            this.reloadCharacterLayoutToolStripMenuItem.Size = new System.Drawing.Size(297, 22);
            this.reloadCharacterLayoutToolStripMenuItem.Text = "From Default Layout for Current &Character";
            this.reloadCharacterLayoutToolStripMenuItem.Click += new System.EventHandler(this.reloadCharacterLayoutToolStripMenuItem_Click);
            // 
            // importLayoutFileToolStripMenuItem
            // 
            this.importLayoutFileToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.OpenProjectFolder;
            this.importLayoutFileToolStripMenuItem.Name = "importLayoutFileToolStripMenuItem";
            this.importLayoutFileToolStripMenuItem.Size = new System.Drawing.Size(297, 22);
            this.importLayoutFileToolStripMenuItem.Text = "From &File...";
            this.importLayoutFileToolStripMenuItem.Click += new System.EventHandler(this.importLayoutFileToolStripMenuItem_Click);
            // 
            // removeExistingLayoutToolStripMenuItem
            // 
            this.removeExistingLayoutToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.resetDefaultLayoutToolStripMenuItem,
            this.resetCharacterLayoutToolStripMenuItem});
            this.removeExistingLayoutToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.Cancel_16x;
            this.removeExistingLayoutToolStripMenuItem.Name = "removeExistingLayoutToolStripMenuItem";
            this.removeExistingLayoutToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.removeExistingLayoutToolStripMenuItem.Text = "Remove Existing Layout";
            // 
            // resetDefaultLayoutToolStripMenuItem
            // 
            this.resetDefaultLayoutToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.JSWeb_16x;
            this.resetDefaultLayoutToolStripMenuItem.Name = "resetDefaultLayoutToolStripMenuItem";
            this.resetDefaultLayoutToolStripMenuItem.Size = new System.Drawing.Size(297, 22);
            this.resetDefaultLayoutToolStripMenuItem.Text = "From Global &Default Layout";
            this.resetDefaultLayoutToolStripMenuItem.Click += new System.EventHandler(this.resetDefaultLayoutToolStripMenuItem_Click);
            // 
            // resetCharacterLayoutToolStripMenuItem
            // 
            this.resetCharacterLayoutToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.UseCaseDiagram_16x;
            this.resetCharacterLayoutToolStripMenuItem.Name = "resetCharacterLayoutToolStripMenuItem";
            this.resetCharacterLayoutToolStripMenuItem.Size = new System.Drawing.Size(297, 22);
            this.resetCharacterLayoutToolStripMenuItem.Text = "From Default Layout for Current &Character";
            this.resetCharacterLayoutToolStripMenuItem.Click += new System.EventHandler(this.resetCharacterLayoutToolStripMenuItem_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(197, 6);
            // 
            // lockDockingToolStripMenuItem
            // 
            this.lockDockingToolStripMenuItem.CheckOnClick = true;
            this.lockDockingToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.Lock_16x;
            this.lockDockingToolStripMenuItem.Name = "lockDockingToolStripMenuItem";
            this.lockDockingToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.lockDockingToolStripMenuItem.Text = "Lock Panel Layout";
            this.lockDockingToolStripMenuItem.CheckedChanged += new System.EventHandler(this.lockDockingToolStripMenuItem_CheckedChanged);
            // 
            // tsmExtra
            // 
            this.tsmExtra.Name = "tsmExtra";
            this.tsmExtra.Size = new System.Drawing.Size(45, 20);
            this.tsmExtra.Text = "E&xtra";
            // 
            // tsmOptions
            // 
            this.tsmOptions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.settingsToolStripMenuItem,
            this.playerSettingsToolStripMenuItem,
            this.themeToolStripMenuItem,
            this.toolStripMenuItem6,
            this.exportOptionsToolStripMenuItem,
            this.importOptionsToolStripMenuItem});
            this.tsmOptions.Name = "tsmOptions";
            this.tsmOptions.Size = new System.Drawing.Size(61, 20);
            this.tsmOptions.Text = "&Options";
            // 
            // settingsToolStripMenuItem
            // 
            this.settingsToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.SettingsOutline_16x;
            this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
            this.settingsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.settingsToolStripMenuItem.Text = "Settings";
            this.settingsToolStripMenuItem.Click += new System.EventHandler(this.settingsToolStripMenuItem_Click);
            // 
            // playerSettingsToolStripMenuItem
            // 
            this.playerSettingsToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.UseCaseDiagram_16x;
            this.playerSettingsToolStripMenuItem.Name = "playerSettingsToolStripMenuItem";
            this.playerSettingsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.playerSettingsToolStripMenuItem.Text = "&Player Settings";
            this.playerSettingsToolStripMenuItem.Click += new System.EventHandler(this.playerSettingsToolStripMenuItem_Click);
            // 
            // themeToolStripMenuItem
            // 
            this.themeToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.ColorPalette;
            this.themeToolStripMenuItem.Name = "themeToolStripMenuItem";
            this.themeToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.themeToolStripMenuItem.Text = "&Theme";
            this.themeToolStripMenuItem.Click += new System.EventHandler(this.themeToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(177, 6);
            // 
            // exportOptionsToolStripMenuItem
            // 
            this.exportOptionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.exportSettingsToolStripMenuItem,
            this.exportPlayerSettingsToolStripMenuItem,
            this.exportThemeToolStripMenuItem});
            this.exportOptionsToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.SaveFileDialog;
            this.exportOptionsToolStripMenuItem.Name = "exportOptionsToolStripMenuItem";
            this.exportOptionsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.exportOptionsToolStripMenuItem.Text = "&Export Options";
            // 
            // exportSettingsToolStripMenuItem
            // 
            this.exportSettingsToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.SettingsOutline_16x;
            this.exportSettingsToolStripMenuItem.Name = "exportSettingsToolStripMenuItem";
            this.exportSettingsToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.exportSettingsToolStripMenuItem.Text = "&Settings";
            this.exportSettingsToolStripMenuItem.Click += new System.EventHandler(this.exportSettingsToolStripMenuItem_Click);
            // 
            // exportPlayerSettingsToolStripMenuItem
            // 
            this.exportPlayerSettingsToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.UseCaseDiagram_16x;
            this.exportPlayerSettingsToolStripMenuItem.Name = "exportPlayerSettingsToolStripMenuItem";
            this.exportPlayerSettingsToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.exportPlayerSettingsToolStripMenuItem.Text = "&Player Settings";
            this.exportPlayerSettingsToolStripMenuItem.Click += new System.EventHandler(this.exportPlayerSettingsToolStripMenuItem_Click);
            // 
            // exportThemeToolStripMenuItem
            // 
            this.exportThemeToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.ColorPalette;
            this.exportThemeToolStripMenuItem.Name = "exportThemeToolStripMenuItem";
            this.exportThemeToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.exportThemeToolStripMenuItem.Text = "Theme";
            this.exportThemeToolStripMenuItem.Click += new System.EventHandler(this.exportThemeToolStripMenuItem_Click);
            // 
            // importOptionsToolStripMenuItem
            // 
            this.importOptionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.importSettingsToolStripMenuItem,
            this.importPlayerSettingsToolStripMenuItem,
            this.importThemeToolStripMenuItem});
            this.importOptionsToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.OpenfileDialog;
            this.importOptionsToolStripMenuItem.Name = "importOptionsToolStripMenuItem";
            this.importOptionsToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.importOptionsToolStripMenuItem.Text = "&Import Options";
            // 
            // importSettingsToolStripMenuItem
            // 
            this.importSettingsToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.SettingsOutline_16x;
            this.importSettingsToolStripMenuItem.Name = "importSettingsToolStripMenuItem";
            this.importSettingsToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.importSettingsToolStripMenuItem.Text = "&Settings";
            this.importSettingsToolStripMenuItem.Click += new System.EventHandler(this.importSettingsToolStripMenuItem_Click);
            // 
            // importPlayerSettingsToolStripMenuItem
            // 
            this.importPlayerSettingsToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.UseCaseDiagram_16x;
            this.importPlayerSettingsToolStripMenuItem.Name = "importPlayerSettingsToolStripMenuItem";
            this.importPlayerSettingsToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.importPlayerSettingsToolStripMenuItem.Text = "&Player Settings";
            this.importPlayerSettingsToolStripMenuItem.Click += new System.EventHandler(this.importPlayerSettingsToolStripMenuItem_Click);
            // 
            // importThemeToolStripMenuItem
            // 
            this.importThemeToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.ColorPalette;
            this.importThemeToolStripMenuItem.Name = "importThemeToolStripMenuItem";
            this.importThemeToolStripMenuItem.Size = new System.Drawing.Size(151, 22);
            this.importThemeToolStripMenuItem.Text = "&Theme";
            this.importThemeToolStripMenuItem.Click += new System.EventHandler(this.importThemeToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.welcomeToolStripMenuItem,
            this.toolStripMenuItem7,
            this.playersHandbookToolStripMenuItem,
            this.toolStripMenuItem5,
            this.crossfireWebsiteToolStripMenuItem,
            this.crossfireWikiToolStripMenuItem,
            this.crossfireAtlasToolStripMenuItem,
            this.toolStripMenuItem4,
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // playersHandbookToolStripMenuItem
            // 
            this.playersHandbookToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.Web_blue_16x;
            this.playersHandbookToolStripMenuItem.Name = "playersHandbookToolStripMenuItem";
            this.playersHandbookToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.playersHandbookToolStripMenuItem.Text = "Player's Handbook";
            this.playersHandbookToolStripMenuItem.Click += new System.EventHandler(this.playersHandbookToolStripMenuItem_Click);
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(177, 6);
            // 
            // crossfireWebsiteToolStripMenuItem
            // 
            this.crossfireWebsiteToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.Web_blue_16x;
            this.crossfireWebsiteToolStripMenuItem.Name = "crossfireWebsiteToolStripMenuItem";
            this.crossfireWebsiteToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.crossfireWebsiteToolStripMenuItem.Text = "Crossfire Website";
            this.crossfireWebsiteToolStripMenuItem.Click += new System.EventHandler(this.crossfireWebsiteToolStripMenuItem_Click);
            // 
            // crossfireWikiToolStripMenuItem
            // 
            this.crossfireWikiToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.Web_blue_16x;
            this.crossfireWikiToolStripMenuItem.Name = "crossfireWikiToolStripMenuItem";
            this.crossfireWikiToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.crossfireWikiToolStripMenuItem.Text = "Crossfire Wiki";
            this.crossfireWikiToolStripMenuItem.Click += new System.EventHandler(this.crossfireWikiToolStripMenuItem_Click);
            // 
            // crossfireAtlasToolStripMenuItem
            // 
            this.crossfireAtlasToolStripMenuItem.Image = global::RenmeFen.DockClient.Properties.Resources.Web_blue_16x;
            this.crossfireAtlasToolStripMenuItem.Name = "crossfireAtlasToolStripMenuItem";
            this.crossfireAtlasToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.crossfireAtlasToolStripMenuItem.Text = "Crossfire Atlas";
            this.crossfireAtlasToolStripMenuItem.Click += new System.EventHandler(this.crossfireAtlasToolStripMenuItem_Click);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(177, 6);
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.aboutToolStripMenuItem.Text = "&About";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // cmsQuickKey
            // 
            this.cmsQuickKey.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiEditQuickKey,
            this.toolStripMenuItem3,
            this.tsmiClearQuickKey});
            this.cmsQuickKey.Name = "cmsQuickBar";
            this.cmsQuickKey.Size = new System.Drawing.Size(158, 54);
            this.cmsQuickKey.Opening += new System.ComponentModel.CancelEventHandler(this.cmsQuickKey_Opening);
            // 
            // tsmiEditQuickKey
            // 
            this.tsmiEditQuickKey.Image = global::RenmeFen.DockClient.Properties.Resources.Edit_16x;
            this.tsmiEditQuickKey.Name = "tsmiEditQuickKey";
            this.tsmiEditQuickKey.Size = new System.Drawing.Size(157, 22);
            this.tsmiEditQuickKey.Text = "&Edit Quick Key";
            this.tsmiEditQuickKey.Click += new System.EventHandler(this.tsmiEditQuickKey_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(154, 6);
            // 
            // tsmiClearQuickKey
            // 
            this.tsmiClearQuickKey.Image = global::RenmeFen.DockClient.Properties.Resources.Cancel_16x;
            this.tsmiClearQuickKey.Name = "tsmiClearQuickKey";
            this.tsmiClearQuickKey.Size = new System.Drawing.Size(157, 22);
            this.tsmiClearQuickKey.Text = "Clear Quick Key";
            this.tsmiClearQuickKey.Click += new System.EventHandler(this.tsmiClearQuickKey_Click);
            // 
            // toolStripQuickKeys
            // 
            this.toolStripQuickKeys.AllowDrop = true;
            this.toolStripQuickKeys.AutoSize = false;
            this.toolStripQuickKeys.ContextMenuStrip = this.cmsQuickKey;
            this.toolStripQuickKeys.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.toolStripQuickKeys.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripQuickKeys.ImageScalingSize = new System.Drawing.Size(32, 32);
            this.toolStripQuickKeys.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.Table;
            this.toolStripQuickKeys.Location = new System.Drawing.Point(0, 667);
            this.toolStripQuickKeys.Name = "toolStripQuickKeys";
            this.toolStripQuickKeys.Size = new System.Drawing.Size(1008, 40);
            this.toolStripQuickKeys.TabIndex = 35;
            this.toolStripQuickKeys.Text = "QuickKey Toolbar";
            // 
            // toolStripMain
            // 
            this.toolStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMain.Location = new System.Drawing.Point(0, 24);
            this.toolStripMain.Name = "toolStripMain";
            this.toolStripMain.Size = new System.Drawing.Size(1008, 25);
            this.toolStripMain.TabIndex = 33;
            this.toolStripMain.Text = "toolStripMain";
            // 
            // welcomeToolStripMenuItem
            // 
            this.welcomeToolStripMenuItem.Name = "welcomeToolStripMenuItem";
            this.welcomeToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.welcomeToolStripMenuItem.Text = "&Welcome";
            this.welcomeToolStripMenuItem.Click += new System.EventHandler(this.welcomeToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(177, 6);
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 729);
            this.Controls.Add(this.dpMain);
            this.Controls.Add(this.toolStripQuickKeys);
            this.Controls.Add(this.toolStripMain);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.mainMenuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.mainMenuStrip;
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Crossfire";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormMain_FormClosed);
            this.Load += new System.EventHandler(this.FormMain_Load);
            this.Shown += new System.EventHandler(this.FormMain_Shown);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.mainMenuStrip.ResumeLayout(false);
            this.mainMenuStrip.PerformLayout();
            this.cmsQuickKey.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel slblConnection;
        private WeifenLuo.WinFormsUI.Docking.DockPanel dpMain;
        private System.Windows.Forms.MenuStrip mainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem tsmFile;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private WeifenLuo.WinFormsUI.Docking.VS2015LightTheme vS2015LightTheme1;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel slblPlayer;
        private TheBlackRoom.WinForms.Controls.ExtendedToolStrip toolStripMain;
        private System.Windows.Forms.ToolStripMenuItem tsmOptions;
        private System.Windows.Forms.ToolStripMenuItem connectToolStripMenuItem;
        private WeifenLuo.WinFormsUI.Docking.VS2015DarkTheme vS2015DarkTheme1;
        private WeifenLuo.WinFormsUI.Docking.VS2015BlueTheme vS2015BlueTheme1;
        private System.Windows.Forms.ToolStripMenuItem tsmLayout;
        private System.Windows.Forms.ToolStripStatusLabel slblMessages;
        private TheBlackRoom.WinForms.Controls.BindableToolStripMenuItem lockDockingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem crossfireWebsiteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem playersHandbookToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem crossfireAtlasToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripStatusLabel slblRunFire;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private TheBlackRoom.WinForms.Controls.ExtendedToolStrip toolStripQuickKeys;
        private System.Windows.Forms.ContextMenuStrip cmsQuickKey;
        private System.Windows.Forms.ToolStripMenuItem tsmiEditQuickKey;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem tsmiClearQuickKey;
        private System.Windows.Forms.ToolStripMenuItem saveCurrentLayoutAsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveLayoutToCharacterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem saveLayoutAsDefaultToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem loadLayoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reloadCharacterLayoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reloadDefaultLayoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeExistingLayoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetCharacterLayoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem resetDefaultLayoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportLayoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importLayoutFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem themeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem playerSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importOptionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportPlayerSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exportThemeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importPlayerSettingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importThemeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmExtra;
        private System.Windows.Forms.ToolStripMenuItem crossfireWikiToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem welcomeToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
    }
}
