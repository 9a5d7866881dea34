using System;
using System.Drawing;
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

        private Label lblTitle = new Label();
        private ListBox lbServers = new ListBox();
        private Label lblHost = new Label();
        private TextBox tbHost = new TextBox();
        private NumericUpDown udPort = new NumericUpDown();
        private Label lblError = new Label();
        private Button btnConnect = new Button();
        private Button btnRemove = new Button();
        private Button btnExit = new Button();

        private RecentServerList recentServers = RecentServerList.LoadRecents();
        private GameDialogStatus gdStatus;
        private bool connecting;
        private string lastError;

        public GameDialogChooseServer()
        {
            BackColor = Color.White;
            ClientSize = new Size(420, 330);
            EscapeKeyDialogResult = DialogResult.Abort;

            lblTitle.Text = "Connect to Server";
            lblTitle.Font = new Font("Calibri", 21.75F);
            lblTitle.SetBounds(6, 9, 400, 40);
            lblTitle.EnableMoveFormOnMouseDown();

            lbServers.SetBounds(12, 56, 396, 160);
            lbServers.IntegralHeight = false;
            lbServers.FormattingEnabled = true;
            lbServers.Format += (s, e) => e.Value = ServerText((RecentServerInfo)e.ListItem);
            lbServers.SelectedIndexChanged += lbServers_SelectedIndexChanged;
            lbServers.DoubleClick += (s, e) => Connect();

            lblHost.Text = "Host / Port:";
            lblHost.SetBounds(12, 227, 70, 20);
            tbHost.SetBounds(85, 224, 230, 20);
            udPort.SetBounds(321, 224, 87, 20);
            udPort.Minimum = 1;
            udPort.Maximum = 65535;
            udPort.Value = DefaultPort;

            lblError.ForeColor = Color.DarkRed;
            lblError.SetBounds(12, 252, 396, 36);

            btnConnect.Text = "Connect";
            btnConnect.SetBounds(172, 295, 75, 25);
            btnConnect.Click += (s, e) => Connect();
            btnRemove.Text = "Remove";
            btnRemove.SetBounds(253, 295, 75, 25);
            btnRemove.Click += btnRemove_Click;
            btnExit.Text = "Exit";
            btnExit.SetBounds(334, 295, 75, 25);
            btnExit.Click += (s, e) => DialogResult = DialogResult.Cancel;

            AcceptButton = btnConnect;
            Controls.AddRange(new Control[] { lblTitle, lbServers, lblHost, tbHost, udPort, lblError, btnConnect, btnRemove, btnExit });
        }

        private static string ServerText(RecentServerInfo server)
        {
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
            gameInstance.Connection.OnStatusChanged += Connection_OnStatusChanged;
            gameInstance.Connection.OnError += Connection_OnError;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            gameInstance.Connection.OnStatusChanged -= Connection_OnStatusChanged;
            gameInstance.Connection.OnError -= Connection_OnError;
            base.OnFormClosed(e);
        }

        private void lbServers_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!(lbServers.SelectedItem is RecentServerInfo server))
                return;

            tbHost.Text = server.Host;
            udPort.Value = Math.Max(udPort.Minimum, Math.Min(udPort.Maximum, server.Port));
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            if (!(lbServers.SelectedItem is RecentServerInfo server) || !recentServers.Servers.Contains(server))
                return;

            recentServers.RemoveRecent(server);
            lbServers.Items.Remove(server);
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
                ConnectFailed(ex.Message);
            }
        }

        private void ConnectFailed(string message)
        {
            connecting = false;
            if (gdStatus != null)
                gdStatus.DialogResult = DialogResult.Abort;
            lblError.Text = "Could not connect: " + (message ?? lastError ?? "the server closed the connection.");
            Enabled = true;
            tbHost.Focus();
        }

        private void Connection_OnError(object sender, ConnectionErrorEventArgs e)
        {
            lastError = e.ErrorMessage;
        }

        private void Connection_OnStatusChanged(object sender, ConnectionStatusEventArgs e)
        {
            this.UIThread(() =>
            {
                if (!connecting)
                    return;

                if (e.Status == ConnectionStatuses.Connected)
                {
                    connecting = false;
                    if (gdStatus != null)
                        gdStatus.DialogResult = DialogResult.OK;

                    var host = gameInstance.Connection.Host;
                    var port = (int)udPort.Value;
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
    }
}
