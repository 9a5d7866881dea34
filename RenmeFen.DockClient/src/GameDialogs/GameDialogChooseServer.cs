using System;
using System.Linq;
using System.Windows.Forms;

using Common.Settings;
using Common.WinForms;
using RenmeFen.DockClient.Core.GameDialog;
using RenmeFen.ServerInterface.Network;
using TheBlackRoom.WinForms.Extensions;

namespace RenmeFen.DockClient.GameDialogs
{
    /// <summary>
    /// Asks for a server (official servers first, then the recent ones) and connects to it. OK once
    /// connected, Abort (Escape) stays offline, Cancel (Exit) closes the client. A failed connection
    /// shows why and leaves the dialog open.
    /// </summary>
    public class GameDialogChooseServer : GameDialogBase
    {
        public const int DefaultPort = 13327;

        private Label lblTitle;
        private ListBox lbServers;
        private Label lblHost;
        private TextBox tbHost;
        private NumericUpDown udPort;
        private Label lblError;
        private Button btnConnect;
        private Button btnRemove;
        private Button btnExit;

        private RecentServerList recentServers = RecentServerList.LoadRecents();
        private GameDialogStatus gdStatus;
        private bool connecting;
        private string lastError;

        public GameDialogChooseServer()
        {
            InitializeComponent();

            lblTitle.EnableMoveFormOnMouseDown();
        }

        private static string ServerText(RecentServerInfo server)
        {
            // The default port is left out of the text: a server on 13327 shows as its host alone,
            // one on 4000 as "host:4000".
            var text = server.Port == DefaultPort ? server.Host : $"{server.Host}:{server.Port}";
            if (!string.IsNullOrEmpty(server.Description))
                text += " - " + server.Description;
            if (!string.IsNullOrEmpty(server.UserName))
                text += $" ({server.UserName})";
            return text;
        }

        protected override void LoadSettings(SettingsManager settingsManager)
        {
            base.LoadSettings(settingsManager);

            var gsMetaServers = settingsManager.RequestSettingsPage<GameSettingsMetaServers>(GameSettingsMetaServers.ID);
            // The official servers setting is a comma-separated list; a null setting counts as
            // empty, and blank entries are dropped, so "a, ,b" adds two servers.
            foreach (var host in (gsMetaServers.OfficialServer ?? "").Split(',').Select(x => x.Trim()).Where(x => x.Length > 0))
            {
                lbServers.Items.Add(new RecentServerInfo() { Host = host, Port = DefaultPort, Description = "Official Server" });
            }
            foreach (var server in recentServers.Servers)
            {
                lbServers.Items.Add(server);
            }

            // The most recent server is the one offered first.
            var first = recentServers.Servers.FirstOrDefault() ?? lbServers.Items.OfType<RecentServerInfo>().FirstOrDefault();
            if (first != null)
                lbServers.SelectedItem = first;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // These handlers are attached on load and detached in OnFormClosed, so a closed dialog
            // no longer reacts to the shared connection.
            gameInstance.Connection.OnStatusChanged += Connection_OnStatusChanged;
            gameInstance.Connection.OnError += Connection_OnError;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            gameInstance.Connection.OnStatusChanged -= Connection_OnStatusChanged;
            gameInstance.Connection.OnError -= Connection_OnError;
            base.OnFormClosed(e);
        }

        private void lbServers_Format(object sender, ListControlConvertEventArgs e)
        {
            e.Value = ServerText((RecentServerInfo)e.ListItem);
        }

        private void lbServers_DoubleClick(object sender, EventArgs e)
        {
            Connect();
        }

        private void lbServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(lbServers.SelectedItem is RecentServerInfo server))
                return;

            tbHost.Text = server.Host;
            // NumericUpDown.Value throws outside Minimum..Maximum (1..65535), so a saved port is
            // clamped first.
            udPort.Value = Math.Max(udPort.Minimum, Math.Min(udPort.Maximum, server.Port));
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Only recent servers can be removed; the official entries are not in recentServers,
            // so Remove does nothing for them.
            if (!(lbServers.SelectedItem is RecentServerInfo server) || !recentServers.Servers.Contains(server))
                return;

            recentServers.RemoveRecent(server);
            lbServers.Items.Remove(server);
        }

        private void btnConnect_Click(object sender, EventArgs e)
        {
            Connect();
        }

        private void btnExit_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void Connect()
        {
            var host = tbHost.Text.Trim();
            var port = (int)udPort.Value;
            if (host.Length == 0)
            {
                lblError.Text = "Enter the host name of a server.";
                return;
            }

            lblError.Text = string.Empty;
            lastError = null;
            // connecting is set before Connect so the status events it raises are handled, and the
            // disabled form blocks a second attempt meanwhile.
            connecting = true;
            Enabled = false;

            gdStatus = new GameDialogStatus()
            {
                gameInstance = gameInstance,
                SubTitle = $"{host}:{port}",
                Description = "Connecting to the server...",
            };
            gdStatus.ShowDialog(this, rc =>
            {
                gdStatus = null;
                // Only a Cancel while still connecting disconnects. The OK and Abort set by this
                // dialog come after connecting is cleared.
                if (rc == DialogResult.Cancel && connecting)
                {
                    lastError = "Connection cancelled.";
                    gameInstance.Connection.Disconnect();
                }
            });

            try
            {
                gameInstance.Connection.Connect(host, port);
            }
            catch (Exception ex)
            {
                // A Connect that throws is reported like a dropped connection, with the
                // exception's message.
                ConnectFailed(ex.Message);
            }
        }

        private void ConnectFailed(string message)
        {
            connecting = false;
            if (gdStatus != null)
                gdStatus.DialogResult = DialogResult.Abort;
            // The exception's message comes first, then the last OnError message, then a generic
            // reason.
            lblError.Text = "Could not connect: " + (message ?? lastError ?? "the server closed the connection.");
            Enabled = true;
            tbHost.Focus();
        }

        private void Connection_OnError(object sender, ConnectionErrorEventArgs e)
        {
            // The error is only kept here; it is shown when the Disconnected status arrives.
            lastError = e.ErrorMessage;
        }

        private void Connection_OnStatusChanged(object sender, ConnectionStatusEventArgs e)
        {
            this.UIThread(() =>
            {
                // Statuses outside a connection attempt (after success, after a failure, before
                // any Connect) are ignored.
                if (!connecting)
                    return;

                if (e.Status == ConnectionStatuses.Connected)
                {
                    connecting = false;
                    if (gdStatus != null)
                        gdStatus.DialogResult = DialogResult.OK;

                    var host = gameInstance.Connection.Host;
                    var port = (int)udPort.Value;
                    // A recent entry matches on host and port both, so the same host on another
                    // port is kept as a separate entry.
                    var server = recentServers.Servers.FirstOrDefault(x => x.Host == host && x.Port == port);
                    if (server != null)
                        recentServers.MoveRecentToTop(server);
                    else
                        recentServers.AddRecent(new RecentServerInfo() { Host = host, Port = port });

                    // A disabled form does not close under Mono.
                    Enabled = true;
                    DialogResult = DialogResult.OK;
                }
                else if (e.Status == ConnectionStatuses.Disconnected)
                {
                    ConnectFailed(null);
                }
            });
        }

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lbServers = new ListBox();
            this.lblHost = new Label();
            this.tbHost = new TextBox();
            this.udPort = new NumericUpDown();
            this.lblError = new Label();
            this.btnConnect = new Button();
            this.btnRemove = new Button();
            this.btnExit = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.udPort)).BeginInit();
            this.SuspendLayout();
            //
            // lblTitle
            //
            this.lblTitle.Font = new System.Drawing.Font("Calibri", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(6, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(400, 40);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Connect to Server";
            //
            // lbServers
            //
            this.lbServers.FormattingEnabled = true;
            this.lbServers.IntegralHeight = false;
            this.lbServers.Location = new System.Drawing.Point(12, 56);
            this.lbServers.Name = "lbServers";
            this.lbServers.Size = new System.Drawing.Size(396, 160);
            this.lbServers.TabIndex = 1;
            this.lbServers.Format += new ListControlConvertEventHandler(this.lbServers_Format);
            this.lbServers.SelectedIndexChanged += new EventHandler(this.lbServers_SelectedIndexChanged);
            this.lbServers.DoubleClick += new EventHandler(this.lbServers_DoubleClick);
            //
            // lblHost
            //
            this.lblHost.Location = new System.Drawing.Point(12, 227);
            this.lblHost.Name = "lblHost";
            this.lblHost.Size = new System.Drawing.Size(70, 20);
            this.lblHost.TabIndex = 2;
            this.lblHost.Text = "Host / Port:";
            //
            // tbHost
            //
            this.tbHost.Location = new System.Drawing.Point(85, 224);
            this.tbHost.Name = "tbHost";
            this.tbHost.Size = new System.Drawing.Size(230, 20);
            this.tbHost.TabIndex = 3;
            //
            // udPort
            //
            this.udPort.Location = new System.Drawing.Point(321, 224);
            this.udPort.Maximum = new decimal(new int[] { 65535, 0, 0, 0 });
            this.udPort.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.udPort.Name = "udPort";
            this.udPort.Size = new System.Drawing.Size(87, 20);
            this.udPort.TabIndex = 4;
            this.udPort.Value = new decimal(new int[] { DefaultPort, 0, 0, 0 });
            //
            // lblError
            //
            this.lblError.ForeColor = System.Drawing.Color.DarkRed;
            this.lblError.Location = new System.Drawing.Point(12, 252);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(396, 36);
            this.lblError.TabIndex = 5;
            //
            // btnConnect
            //
            this.btnConnect.Location = new System.Drawing.Point(172, 295);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new System.Drawing.Size(75, 25);
            this.btnConnect.TabIndex = 6;
            this.btnConnect.Text = "Connect";
            this.btnConnect.Click += new EventHandler(this.btnConnect_Click);
            //
            // btnRemove
            //
            this.btnRemove.Location = new System.Drawing.Point(253, 295);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 25);
            this.btnRemove.TabIndex = 7;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            //
            // btnExit
            //
            this.btnExit.Location = new System.Drawing.Point(334, 295);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 25);
            this.btnExit.TabIndex = 8;
            this.btnExit.Text = "Exit";
            this.btnExit.Click += new EventHandler(this.btnExit_Click);
            //
            // GameDialogChooseServer
            //
            this.AcceptButton = this.btnConnect;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(420, 330);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lbServers);
            this.Controls.Add(this.lblHost);
            this.Controls.Add(this.tbHost);
            this.Controls.Add(this.udPort);
            this.Controls.Add(this.lblError);
            this.Controls.Add(this.btnConnect);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnExit);
            this.EscapeKeyDialogResult = DialogResult.Abort;
            this.Name = "GameDialogChooseServer";
            ((System.ComponentModel.ISupportInitialize)(this.udPort)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
