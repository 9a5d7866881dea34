using System;
using System.Drawing;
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
        private Label lblTitle = new Label();
        private Label lblHost = new Label();
        private Label lblUserName = new Label();
        private TextBox tbUserName = new TextBox();
        private Label lblPassword = new Label();
        private TextBox tbPassword = new TextBox();
        private Label lblConfirm = new Label();
        private TextBox tbConfirm = new TextBox();
        private CheckBox chkSavePassword = new CheckBox();
        private Label lblError = new Label();
        private Button btnLogin = new Button();
        private Button btnCreate = new Button();
        private Button btnDisconnect = new Button();

        private RecentServerList recentServers = RecentServerList.LoadRecents();
        private RecentServerInfo recentServer;

        public GameDialogAccountLogin()
        {
            BackColor = Color.White;
            ClientSize = new Size(376, 250);
            EscapeKeyDialogResult = DialogResult.Cancel;

            lblTitle.Text = "Account Login";
            lblTitle.Font = new Font("Calibri", 21.75F);
            lblTitle.SetBounds(6, 9, 360, 40);
            lblTitle.EnableMoveFormOnMouseDown();
            lblHost.SetBounds(9, 50, 355, 20);
            lblHost.EnableMoveFormOnMouseDown();

            AddRow(lblUserName, "User name:", tbUserName, 80);
            AddRow(lblPassword, "Password:", tbPassword, 106);
            AddRow(lblConfirm, "Confirm (new):", tbConfirm, 132);
            tbPassword.UseSystemPasswordChar = true;
            tbConfirm.UseSystemPasswordChar = true;

            chkSavePassword.Text = "Save password";
            chkSavePassword.SetBounds(110, 156, 200, 20);

            lblError.ForeColor = Color.DarkRed;
            lblError.SetBounds(9, 180, 355, 34);

            btnLogin.Text = "Login";
            btnLogin.SetBounds(97, 217, 85, 25);
            btnLogin.Click += (s, e) => SendAccount(false);
            btnCreate.Text = "Create Account";
            btnCreate.SetBounds(188, 217, 95, 25);
            btnCreate.Click += (s, e) => SendAccount(true);
            btnDisconnect.Text = "Disconnect";
            btnDisconnect.SetBounds(289, 217, 75, 25);
            btnDisconnect.Click += (s, e) => DialogResult = DialogResult.Cancel;

            AcceptButton = btnLogin;
            Controls.AddRange(new Control[] { lblTitle, lblHost, chkSavePassword, lblError, btnLogin, btnCreate, btnDisconnect });
        }

        private void AddRow(Label label, string text, TextBox textBox, int top)
        {
            label.Text = text;
            label.SetBounds(9, top + 3, 98, 20);
            textBox.SetBounds(110, top, 254, 20);
            Controls.Add(label);
            Controls.Add(textBox);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            var host = gameInstance.Connection.Host;
            lblHost.Text = host;
            recentServer = recentServers.Servers.FirstOrDefault(x => x.Host == host);
            if (recentServer != null)
            {
                tbUserName.Text = recentServer.UserName;
                chkSavePassword.Checked = recentServer.SavePassword;
                tbPassword.Text = recentServer.Password;
            }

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
            gameInstance.ServerToClient.Failure -= ServerToClient_Failure;
            gameInstance.ServerToClient.AccountPlayer -= ServerToClient_AccountPlayer;
            base.OnFormClosed(e);
        }

        private void SendAccount(bool create)
        {
            var user = tbUserName.Text.Trim();
            if (user.Length == 0 || tbPassword.Text.Length == 0)
            {
                lblError.Text = "Enter a user name and a password.";
                return;
            }
            if (create && tbPassword.Text != tbConfirm.Text)
            {
                lblError.Text = "The password and its confirmation differ.";
                return;
            }

            lblError.Text = string.Empty;
            Enabled = false;
            gameInstance.AccountUsername = user;
            gameInstance.AccountPassword = tbPassword.Text;
            if (create)
                gameInstance.ClientToServer.SendProtocolAccountNew(user, tbPassword.Text);
            else
                gameInstance.ClientToServer.SendProtocolAccountLogin(user, tbPassword.Text);
        }

        private void ServerToClient_Failure(object sender, FailureEventArgs e)
        {
            if (e.ProtocolCommand != "accountlogin" && e.ProtocolCommand != "accountnew")
                return;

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
                    recentServer.Password = chkSavePassword.Checked ? tbPassword.Text : string.Empty;
                    recentServers.SaveRecents();
                }
                // A disabled form does not close under Mono.
                Enabled = true;
                DialogResult = DialogResult.OK;
            });
        }
    }
}
