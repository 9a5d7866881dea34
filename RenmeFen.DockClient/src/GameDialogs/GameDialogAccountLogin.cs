using System;
using System.Linq;
using System.Windows.Forms;

using Common.WinForms;
using RenmeFen.DockClient.Core.GameDialog;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using TheBlackRoom.WinForms.Extensions;

namespace RenmeFen.DockClient.GameDialogs
{
    /// <summary>
    /// Logs in to (or creates) an account on the connected server. OK once the server sends the
    /// account's characters; the server's failure message shows in the dialog. Cancel (Escape)
    /// disconnects.
    /// </summary>
    public class GameDialogAccountLogin : GameDialogBase
    {
        private Label lblTitle;
        private Label lblHost;
        private Label lblUserName;
        private TextBox tbUserName;
        private Label lblPassword;
        private TextBox tbPassword;
        private Label lblConfirm;
        private TextBox tbConfirm;
        private CheckBox chkSavePassword;
        private Label lblError;
        private Button btnLogin;
        private Button btnCreate;
        private Button btnDisconnect;

        /// <summary>
        /// Loaded once per dialog. It is saved back only after a successful login.
        /// </summary>
        private RecentServerList recentServers = RecentServerList.LoadRecents();
        private RecentServerInfo recentServer;

        public GameDialogAccountLogin()
        {
            InitializeComponent();

            lblTitle.EnableMoveFormOnMouseDown();
            lblHost.EnableMoveFormOnMouseDown();
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            var host = gameInstance.Connection.Host;
            lblHost.Text = host;
            // Only an existing entry with exactly this host is filled in and later updated. An
            // unknown host is never added here.
            recentServer = recentServers.Servers.FirstOrDefault(x => x.Host == host);
            if (recentServer != null)
            {
                tbUserName.Text = recentServer.UserName;
                chkSavePassword.Checked = recentServer.SavePassword;
                tbPassword.Text = recentServer.Password;
            }

            // Tracking starts before either button can send, so the character list that answers
            // the login is caught.
            GameDialogChoosePlayer.TrackAccountPlayers(gameInstance);
            gameInstance.ServerToClient.Failure += ServerToClient_Failure;
            gameInstance.ServerToClient.AccountPlayer += ServerToClient_AccountPlayer;
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            (tbUserName.Text.Length == 0 ? tbUserName : tbPassword).Focus();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Unhooked so later server events do not touch a closed form.
            gameInstance.ServerToClient.Failure -= ServerToClient_Failure;
            gameInstance.ServerToClient.AccountPlayer -= ServerToClient_AccountPlayer;
            base.OnFormClosed(e);
        }

        private void btnLogin_Click(object sender, EventArgs e)
        {
            SendAccount(false);
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            SendAccount(true);
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            // Same result as Escape through EscapeKeyDialogResult.
            DialogResult = DialogResult.Cancel;
        }

        private void SendAccount(bool create)
        {
            // The user name is trimmed but the password is sent exactly as typed.
            var user = tbUserName.Text.Trim();
            if (user.Length == 0 || tbPassword.Text.Length == 0)
            {
                lblError.Text = "Enter a user name and a password.";
                return;
            }
            // Confirmation is checked only when creating an account.
            if (create && tbPassword.Text != tbConfirm.Text)
            {
                lblError.Text = "The password and its confirmation differ.";
                return;
            }

            lblError.Text = string.Empty;
            // Disabled until the server answers, to stop a second send. The failure and
            // character-list handlers enable it again.
            Enabled = false;
            // Stored before sending so the credentials are on the instance when the reply arrives.
            gameInstance.AccountUsername = user;
            gameInstance.AccountPassword = tbPassword.Text;
            if (create)
                gameInstance.ClientToServer.SendProtocolAccountNew(user, tbPassword.Text);
            else
                gameInstance.ClientToServer.SendProtocolAccountLogin(user, tbPassword.Text);
        }

        private void ServerToClient_Failure(object sender, FailureEventArgs e)
        {
            // Failures for other commands are left to their own handlers.
            if (e.ProtocolCommand != "accountlogin" && e.ProtocolCommand != "accountnew")
                return;

            // Server events may arrive off the UI thread. UIThread runs the update on the form's
            // thread.
            this.UIThread(() =>
            {
                lblError.Text = e.FailureString;
                Enabled = true;
                tbPassword.Focus();
            });
        }

        /// <summary>
        /// The character list follows a successful login or account creation.
        /// </summary>
        private void ServerToClient_AccountPlayer(object sender, AccountPlayerEventArgs e)
        {
            this.UIThread(() =>
            {
                if (recentServer != null)
                {
                    recentServer.UserName = tbUserName.Text.Trim();
                    recentServer.SavePassword = chkSavePassword.Checked;
                    // Unticking the box also clears a password saved earlier.
                    recentServer.Password = chkSavePassword.Checked ? tbPassword.Text : string.Empty;
                    recentServers.SaveRecents();
                }
                // A disabled form does not close under Mono.
                Enabled = true;
                DialogResult = DialogResult.OK;
            });
        }

        private void InitializeComponent()
        {
            this.lblUserName = new Label();
            this.tbUserName = new TextBox();
            this.lblPassword = new Label();
            this.tbPassword = new TextBox();
            this.lblConfirm = new Label();
            this.tbConfirm = new TextBox();
            this.lblTitle = new Label();
            this.lblHost = new Label();
            this.chkSavePassword = new CheckBox();
            this.lblError = new Label();
            this.btnLogin = new Button();
            this.btnCreate = new Button();
            this.btnDisconnect = new Button();
            this.SuspendLayout();
            //
            // lblUserName
            //
            this.lblUserName.Location = new System.Drawing.Point(9, 83);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(98, 20);
            this.lblUserName.TabIndex = 0;
            this.lblUserName.Text = "User name:";
            //
            // tbUserName
            //
            this.tbUserName.Location = new System.Drawing.Point(110, 80);
            this.tbUserName.Name = "tbUserName";
            this.tbUserName.Size = new System.Drawing.Size(254, 20);
            this.tbUserName.TabIndex = 1;
            //
            // lblPassword
            //
            this.lblPassword.Location = new System.Drawing.Point(9, 109);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(98, 20);
            this.lblPassword.TabIndex = 2;
            this.lblPassword.Text = "Password:";
            //
            // tbPassword
            //
            this.tbPassword.Location = new System.Drawing.Point(110, 106);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(254, 20);
            this.tbPassword.TabIndex = 3;
            this.tbPassword.UseSystemPasswordChar = true;
            //
            // lblConfirm
            //
            this.lblConfirm.Location = new System.Drawing.Point(9, 135);
            this.lblConfirm.Name = "lblConfirm";
            this.lblConfirm.Size = new System.Drawing.Size(98, 20);
            this.lblConfirm.TabIndex = 4;
            this.lblConfirm.Text = "Confirm (new):";
            //
            // tbConfirm
            //
            this.tbConfirm.Location = new System.Drawing.Point(110, 132);
            this.tbConfirm.Name = "tbConfirm";
            this.tbConfirm.Size = new System.Drawing.Size(254, 20);
            this.tbConfirm.TabIndex = 5;
            this.tbConfirm.UseSystemPasswordChar = true;
            //
            // lblTitle
            //
            this.lblTitle.Font = new System.Drawing.Font("Calibri", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(6, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(360, 40);
            this.lblTitle.TabIndex = 6;
            this.lblTitle.Text = "Account Login";
            //
            // lblHost
            //
            this.lblHost.Location = new System.Drawing.Point(9, 50);
            this.lblHost.Name = "lblHost";
            this.lblHost.Size = new System.Drawing.Size(355, 20);
            this.lblHost.TabIndex = 7;
            //
            // chkSavePassword
            //
            this.chkSavePassword.Location = new System.Drawing.Point(110, 156);
            this.chkSavePassword.Name = "chkSavePassword";
            this.chkSavePassword.Size = new System.Drawing.Size(200, 20);
            this.chkSavePassword.TabIndex = 8;
            this.chkSavePassword.Text = "Save password";
            //
            // lblError
            //
            this.lblError.ForeColor = System.Drawing.Color.DarkRed;
            this.lblError.Location = new System.Drawing.Point(9, 180);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(355, 34);
            this.lblError.TabIndex = 9;
            //
            // btnLogin
            //
            this.btnLogin.Location = new System.Drawing.Point(97, 217);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(85, 25);
            this.btnLogin.TabIndex = 10;
            this.btnLogin.Text = "Login";
            this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
            //
            // btnCreate
            //
            this.btnCreate.Location = new System.Drawing.Point(188, 217);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(95, 25);
            this.btnCreate.TabIndex = 11;
            this.btnCreate.Text = "Create Account";
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            //
            // btnDisconnect
            //
            this.btnDisconnect.Location = new System.Drawing.Point(289, 217);
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Size = new System.Drawing.Size(75, 25);
            this.btnDisconnect.TabIndex = 12;
            this.btnDisconnect.Text = "Disconnect";
            this.btnDisconnect.Click += new EventHandler(this.btnDisconnect_Click);
            //
            // GameDialogAccountLogin
            //
            this.AcceptButton = this.btnLogin;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(376, 250);
            this.Controls.Add(this.lblUserName);
            this.Controls.Add(this.tbUserName);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.lblConfirm);
            this.Controls.Add(this.tbConfirm);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lblHost);
            this.Controls.Add(this.chkSavePassword);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.btnDisconnect);
            this.EscapeKeyDialogResult = DialogResult.Cancel;
            this.Name = "GameDialogAccountLogin";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
