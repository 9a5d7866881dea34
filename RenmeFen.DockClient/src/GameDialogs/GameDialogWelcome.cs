/*
 * Shows a welcome dialog with the client name and version, formatted information text, and links
 * that either call into the main form or open guide pages through Process.Start. A checkbox is
 * bound to the ShowWelcomeOnStartup setting. The settings page is held in gsMainDisplay from
 * LoadSettings until UnloadSettings, which unbinds the checkbox and clears the field.
 * UnloadSettings therefore depends on LoadSettings having run first. The caller supplies
 * mainFormInstance for the theme and layout links.
 */
using Common.WinForms;
using RenmeFen.DockClient.Core.GameDialog;
using RenmeFen.DockClient.Core.Utility;
using RenmeFen.DockClient.Forms;
using RenmeFen.DockClient.Properties;
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace RenmeFen.DockClient.GameDialogs
{
    public class GameDialogWelcome : GameDialogBase
    {
        /// <summary>
        /// The caller sets this. While it is null, the theme and layout handlers do nothing,
        /// because each one calls through the ?. operator.
        /// </summary>
        public FormMain mainFormInstance { get; set; } = null;

        /// <summary>
        /// Holds the page fetched in LoadSettings so that UnloadSettings can unbind the same
        /// object. It is null before loading and after unloading.
        /// </summary>
        GameSettingsMainDisplay gsMainDisplay;

        private System.ComponentModel.IContainer components = null;
        private Label lblSubtitle1;
        private PictureBox pbLogo;
        private Core.Utility.Controls.DescriptionButton btnClose;
        private Label lblSubtitle2;
        private Label lblSubtitle3;
        private CheckBox chkShowWelcomeOnStartup;
        private RichTextBox rtbInformation;
        /// <summary>
        /// This text uses [i] and [b] tags. The constructor converts it to RTF with
        /// TextFormat.FormatToRtf rather than assigning it to the control as is.
        /// </summary>
        private string informationText =
@"The [i]Crossfire DockWindow Client[/i] is [b]not supported[/b] by the [i]official[/i] Crossfire developers. Support requests, bug reports, general questions and comments should be directed to [b]@ClientMaintainer[/b] on the Crossfire Discord or IRC channel.

Additional Crossfire clients can be found at:
http://crossfire.real-time.com/clients/index.html

More information about Crossfire:
http://crossfire.real-time.com
https://sourceforge.net/projects/crossfire/

Contact:
Discord - https://discord.gg/CCQqbqu
IRC - https://crossfire.real-time.com/irc/index.html

Latest [i]Crossfire DockWindow Client[/i] Release:
https://github.com/example-maintainer/crossfire-dockclient-releases/releases";
        private LinkLabel llThemeImport;
        private LinkLabel llThemeCustomize;
        private Label lblTitle;
        private LinkLabel llLayoutImport;
        private LinkLabel llPlayersHandbook;
        private LinkLabel llCharacterCreation;

        public GameDialogWelcome()
        {
            InitializeComponent();

            lblTitle.EnableMoveFormOnMouseDown();
            lblSubtitle1.EnableMoveFormOnMouseDown();
            lblSubtitle2.EnableMoveFormOnMouseDown();
            lblSubtitle3.EnableMoveFormOnMouseDown();
            pbLogo.EnableMoveFormOnMouseDown();

            // Replaces the designer placeholder text with the assembly name and version at run
            // time.
            lblSubtitle1.Text = CrossfireProjectInfo.AssemblyLongNameWithVersion;
            // Passes the text box's own colour, font name and point size, so the converted text
            // matches the control's designer styling. This must run after InitializeComponent has
            // created rtbInformation.
            rtbInformation.Rtf = TextFormat.FormatToRtf(informationText, rtbInformation.ForeColor,
                   rtbInformation.Font.Name, rtbInformation.Font.SizeInPoints);
        }

        protected override void LoadSettings(Common.Settings.SettingsManager settingsManager)
        {
            base.LoadSettings(settingsManager);

            // The base method runs first. The page is then requested by its ID, and the checkbox's
            // Checked property is bound to ShowWelcomeOnStartup.
            gsMainDisplay = settingsManager.RequestSettingsPage<GameSettingsMainDisplay>(GameSettingsMainDisplay.ID);

            gsMainDisplay.BindSetting(chkShowWelcomeOnStartup, nameof(chkShowWelcomeOnStartup.Checked),
                        nameof(gsMainDisplay.ShowWelcomeOnStartup));
        }

        protected override void UnloadSettings(Common.Settings.SettingsManager settingsManager)
        {
            // Uses the same control and property names as the bind in LoadSettings. It runs before
            // the base call, which reverses the order used in LoadSettings.
            gsMainDisplay.UnbindSetting(chkShowWelcomeOnStartup, nameof(chkShowWelcomeOnStartup.Checked),
                        nameof(gsMainDisplay.ShowWelcomeOnStartup));
            gsMainDisplay = null;

            base.UnloadSettings(settingsManager);
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void rtbInfo_LinkClicked(object sender, LinkClickedEventArgs e)
        {
            // LinkText is the link the RichTextBox detected in the information text. It is passed
            // unchanged to Process.Start.
            Process.Start(e.LinkText);
        }

        private void llThemeImport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            mainFormInstance?.WelcomeImportTheme();
        }

        private void llThemeCustomize_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            mainFormInstance?.WelcomeSetupTheme();
        }

        private void llLayoutImport_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            mainFormInstance?.WelcomeImportDefaultLayout();
        }

        private void llCharacterCreation_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens a fixed guide page the same way the handbook link does.
            Process.Start("https://crossfire.real-time.com/guides/character/index.html");
        }

        private void llPlayersHandbook_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start("http://crossfire.real-time.com/guides/handbook/index.html");
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GameDialogWelcome));
            this.lblSubtitle1 = new Label();
            this.pbLogo = new PictureBox();
            this.btnClose = new Core.Utility.Controls.DescriptionButton();
            this.lblSubtitle2 = new Label();
            this.lblSubtitle3 = new Label();
            this.chkShowWelcomeOnStartup = new CheckBox();
            this.rtbInformation = new RichTextBox();
            this.llThemeImport = new LinkLabel();
            this.llThemeCustomize = new LinkLabel();
            this.lblTitle = new Label();
            this.llLayoutImport = new LinkLabel();
            this.llPlayersHandbook = new LinkLabel();
            this.llCharacterCreation = new LinkLabel();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).BeginInit();
            this.SuspendLayout();
            //
            // lblSubtitle1
            //
            this.lblSubtitle1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblSubtitle1.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubtitle1.Location = new System.Drawing.Point(12, 80);
            this.lblSubtitle1.Name = "lblSubtitle1";
            this.lblSubtitle1.Size = new System.Drawing.Size(426, 26);
            this.lblSubtitle1.TabIndex = 0;
            this.lblSubtitle1.Text = "Client Name";
            //
            // pbLogo
            //
            this.pbLogo.Image = Resources.crossfirebanner;
            this.pbLogo.Location = new System.Drawing.Point(12, 0);
            this.pbLogo.Name = "pbLogo";
            this.pbLogo.Size = new System.Drawing.Size(426, 74);
            this.pbLogo.SizeMode = PictureBoxSizeMode.Zoom;
            this.pbLogo.TabIndex = 40;
            this.pbLogo.TabStop = false;
            //
            // btnClose
            //
            this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnClose.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(235)))), ((int)(((byte)(235)))));
            this.btnClose.Description = "Close the window";
            this.btnClose.DescriptionFont = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.DescriptionTextColour = System.Drawing.Color.DimGray;
            this.btnClose.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(502, 425);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(144, 64);
            this.btnClose.TabIndex = 41;
            this.btnClose.Text = "Close";
            this.btnClose.TextAlign = System.Drawing.ContentAlignment.TopLeft;
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new EventHandler(this.btnClose_Click);
            //
            // lblSubtitle2
            //
            this.lblSubtitle2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblSubtitle2.AutoSize = true;
            this.lblSubtitle2.Font = new System.Drawing.Font("Calibri", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSubtitle2.Location = new System.Drawing.Point(448, 80);
            this.lblSubtitle2.Name = "lblSubtitle2";
            this.lblSubtitle2.Size = new System.Drawing.Size(116, 26);
            this.lblSubtitle2.TabIndex = 44;
            this.lblSubtitle2.Text = "How To Play";
            //
            // lblSubtitle3
            //
            this.lblSubtitle3.BorderStyle = BorderStyle.FixedSingle;
            this.lblSubtitle3.Location = new System.Drawing.Point(12, 220);
            this.lblSubtitle3.Name = "lblSubtitle3";
            this.lblSubtitle3.Size = new System.Drawing.Size(634, 1);
            this.lblSubtitle3.TabIndex = 43;
            //
            // chkShowWelcomeOnStartup
            //
            this.chkShowWelcomeOnStartup.AutoSize = true;
            this.chkShowWelcomeOnStartup.Location = new System.Drawing.Point(17, 472);
            this.chkShowWelcomeOnStartup.Name = "chkShowWelcomeOnStartup";
            this.chkShowWelcomeOnStartup.Size = new System.Drawing.Size(175, 17);
            this.chkShowWelcomeOnStartup.TabIndex = 45;
            this.chkShowWelcomeOnStartup.Text = "Show welcome page on startup";
            this.chkShowWelcomeOnStartup.UseVisualStyleBackColor = true;
            //
            // rtbInformation
            //
            this.rtbInformation.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.rtbInformation.BackColor = System.Drawing.Color.White;
            this.rtbInformation.BorderStyle = BorderStyle.None;
            this.rtbInformation.Font = new System.Drawing.Font("Calibri", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rtbInformation.Location = new System.Drawing.Point(17, 237);
            this.rtbInformation.Name = "rtbInformation";
            this.rtbInformation.ReadOnly = true;
            this.rtbInformation.Size = new System.Drawing.Size(629, 171);
            this.rtbInformation.TabIndex = 47;
            this.rtbInformation.Text = "";
            this.rtbInformation.LinkClicked += new LinkClickedEventHandler(this.rtbInfo_LinkClicked);
            //
            // llThemeImport
            //
            this.llThemeImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.llThemeImport.AutoSize = true;
            this.llThemeImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llThemeImport.Image = Resources.ColorPalette;
            this.llThemeImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llThemeImport.LinkBehavior = LinkBehavior.HoverUnderline;
            this.llThemeImport.Location = new System.Drawing.Point(14, 122);
            this.llThemeImport.Name = "llThemeImport";
            this.llThemeImport.Padding = new Padding(18, 0, 0, 0);
            this.llThemeImport.Size = new System.Drawing.Size(117, 16);
            this.llThemeImport.TabIndex = 48;
            this.llThemeImport.TabStop = true;
            this.llThemeImport.Text = "Import Theme...";
            this.llThemeImport.VisitedLinkColor = System.Drawing.Color.Blue;
            this.llThemeImport.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llThemeImport_LinkClicked);
            //
            // llThemeCustomize
            //
            this.llThemeCustomize.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.llThemeCustomize.AutoSize = true;
            this.llThemeCustomize.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llThemeCustomize.Image = Resources.SettingsOutline_16x;
            this.llThemeCustomize.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llThemeCustomize.LinkBehavior = LinkBehavior.HoverUnderline;
            this.llThemeCustomize.Location = new System.Drawing.Point(14, 147);
            this.llThemeCustomize.Name = "llThemeCustomize";
            this.llThemeCustomize.Padding = new Padding(18, 0, 0, 0);
            this.llThemeCustomize.Size = new System.Drawing.Size(142, 16);
            this.llThemeCustomize.TabIndex = 51;
            this.llThemeCustomize.TabStop = true;
            this.llThemeCustomize.Text = "Customize Theme...";
            this.llThemeCustomize.VisitedLinkColor = System.Drawing.Color.Blue;
            this.llThemeCustomize.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llThemeCustomize_LinkClicked);
            //
            // lblTitle
            //
            this.lblTitle.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            this.lblTitle.AutoSize = true;
            this.lblTitle.Font = new System.Drawing.Font("Calibri", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(447, 18);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(125, 36);
            this.lblTitle.TabIndex = 52;
            this.lblTitle.Text = "Welcome";
            //
            // llLayoutImport
            //
            this.llLayoutImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.llLayoutImport.AutoSize = true;
            this.llLayoutImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llLayoutImport.Image = Resources.OpenFile_16x;
            this.llLayoutImport.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llLayoutImport.LinkBehavior = LinkBehavior.HoverUnderline;
            this.llLayoutImport.Location = new System.Drawing.Point(14, 172);
            this.llLayoutImport.Name = "llLayoutImport";
            this.llLayoutImport.Padding = new Padding(18, 0, 0, 0);
            this.llLayoutImport.Size = new System.Drawing.Size(159, 16);
            this.llLayoutImport.TabIndex = 53;
            this.llLayoutImport.TabStop = true;
            this.llLayoutImport.Text = "Import Default Layout...";
            this.llLayoutImport.VisitedLinkColor = System.Drawing.Color.Blue;
            this.llLayoutImport.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llLayoutImport_LinkClicked);
            //
            // llPlayersHandbook
            //
            this.llPlayersHandbook.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.llPlayersHandbook.AutoSize = true;
            this.llPlayersHandbook.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llPlayersHandbook.Image = Resources.Web_blue_16x;
            this.llPlayersHandbook.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llPlayersHandbook.LinkBehavior = LinkBehavior.HoverUnderline;
            this.llPlayersHandbook.Location = new System.Drawing.Point(450, 147);
            this.llPlayersHandbook.Name = "llPlayersHandbook";
            this.llPlayersHandbook.Padding = new Padding(18, 0, 0, 0);
            this.llPlayersHandbook.Size = new System.Drawing.Size(141, 16);
            this.llPlayersHandbook.TabIndex = 54;
            this.llPlayersHandbook.TabStop = true;
            this.llPlayersHandbook.Text = "Player's Handbook";
            this.llPlayersHandbook.VisitedLinkColor = System.Drawing.Color.Blue;
            this.llPlayersHandbook.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llPlayersHandbook_LinkClicked);
            //
            // llCharacterCreation
            //
            this.llCharacterCreation.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.llCharacterCreation.AutoSize = true;
            this.llCharacterCreation.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.llCharacterCreation.Image = Resources.Web_blue_16x;
            this.llCharacterCreation.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.llCharacterCreation.LinkBehavior = LinkBehavior.HoverUnderline;
            this.llCharacterCreation.Location = new System.Drawing.Point(450, 122);
            this.llCharacterCreation.Name = "llCharacterCreation";
            this.llCharacterCreation.Padding = new Padding(18, 0, 0, 0);
            this.llCharacterCreation.Size = new System.Drawing.Size(136, 16);
            this.llCharacterCreation.TabIndex = 55;
            this.llCharacterCreation.TabStop = true;
            this.llCharacterCreation.Text = "Character Creation";
            this.llCharacterCreation.VisitedLinkColor = System.Drawing.Color.Blue;
            this.llCharacterCreation.LinkClicked += new LinkLabelLinkClickedEventHandler(this.llCharacterCreation_LinkClicked);
            //
            // GameDialogWelcome
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(658, 498);
            this.Controls.Add(this.llCharacterCreation);
            this.Controls.Add(this.llPlayersHandbook);
            this.Controls.Add(this.llLayoutImport);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.llThemeCustomize);
            this.Controls.Add(this.llThemeImport);
            this.Controls.Add(this.rtbInformation);
            this.Controls.Add(this.chkShowWelcomeOnStartup);
            this.Controls.Add(this.lblSubtitle2);
            this.Controls.Add(this.lblSubtitle3);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.pbLogo);
            this.Controls.Add(this.lblSubtitle1);
            this.EscapeKeyDialogResult = DialogResult.Cancel;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "GameDialogWelcome";
            ((System.ComponentModel.ISupportInitialize)(this.pbLogo)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
