using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Common.Settings;
using Common.WinForms;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Core.GameDialog;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using TheBlackRoom.WinForms.Extensions;

namespace RenmeFen.DockClient.GameDialogs
{
    /// <summary>
    /// Lists the account's characters (accountplayers) to play one, or creates a new character
    /// from the race, class, starting map and stat choices the server offers (InfoManager's, and
    /// race_info/class_info asked here), filled in from the Character Creation Presets. OK once
    /// the server sends the player; Cancel disconnects.
    /// </summary>
    public class GameDialogChoosePlayer : GameDialogBase
    {
        /// <summary>
        /// A race, class or starting map (arch name and the name shown), with the choices it
        /// offers (race_info/class_info "choice").
        /// </summary>
        private class CreateOption
        {
            public string Arch;
            public string Name;
            public string ChoiceName;
            public List<CreateOption> ChoiceOptions = new List<CreateOption>();
            public override string ToString() => Name;
        }

        private static readonly string[] StatNames = { "Str", "Dex", "Con", "Wis", "Cha", "Int", "Pow" };

        #region Account characters
        // The list is kept from the login on, since the chooser opens on the first character's
        // event and would miss that one.
        private static readonly List<AccountPlayerEventArgs> accountPlayers = new List<AccountPlayerEventArgs>();
        private static GameInstance trackedInstance;
        private static event EventHandler AccountPlayersChanged;

        /// <summary>
        /// Keeps the last character list the server sent to gameInstance (called before login).
        /// </summary>
        public static void TrackAccountPlayers(GameInstance gameInstance)
        {
            if (trackedInstance == gameInstance)
                return;

            trackedInstance = gameInstance;
            gameInstance.ServerToClient.AccountPlayer += (s, e) =>
            {
                lock (accountPlayers)
                {
                    if (e.PlayerNumber == 0)
                        accountPlayers.Clear();
                    if (!string.IsNullOrEmpty(e.PlayerName))
                        accountPlayers.Add(e);
                }
                AccountPlayersChanged?.Invoke(null, EventArgs.Empty);
            };
        }
        #endregion

        private Label lblTitle = new Label();
        private ListView lvPlayers = new ListView();
        private Button btnPlay = new Button();
        private Button btnDisconnect = new Button();
        private Label lblCreate = new Label();
        private ComboBox cbPreset = new ComboBox();
        private TextBox tbName = new TextBox();
        private TextBox tbPassword = new TextBox();
        private TextBox tbConfirm = new TextBox();
        private ComboBox cbRace = new ComboBox();
        private ComboBox cbRaceChoice = new ComboBox();
        private ComboBox cbClass = new ComboBox();
        private ComboBox cbClassChoice = new ComboBox();
        private ComboBox cbStart = new ComboBox();
        private NumericUpDown[] udStats = new NumericUpDown[StatNames.Length];
        private Label lblPoints = new Label();
        private Button btnCreate = new Button();
        private Label lblError = new Label();

        private int statPoints;
        private string[] preset;

        public GameDialogChoosePlayer()
        {
            BackColor = Color.White;
            ClientSize = new Size(620, 440);
            EscapeKeyDialogResult = DialogResult.Cancel;

            lblTitle.Text = "Choose Character";
            lblTitle.Font = new Font("Calibri", 21.75F);
            lblTitle.SetBounds(6, 9, 600, 40);
            lblTitle.EnableMoveFormOnMouseDown();

            lvPlayers.SetBounds(12, 56, 300, 330);
            lvPlayers.View = View.Details;
            lvPlayers.FullRowSelect = true;
            lvPlayers.MultiSelect = false;
            lvPlayers.HideSelection = false;
            lvPlayers.Columns.Add("Name", 110);
            lvPlayers.Columns.Add("Level", 45);
            lvPlayers.Columns.Add("Race", 65);
            lvPlayers.Columns.Add("Class", 75);
            lvPlayers.DoubleClick += (s, e) => Play();

            btnPlay.Text = "Play";
            btnPlay.SetBounds(12, 400, 75, 25);
            btnPlay.Click += (s, e) => Play();
            btnDisconnect.Text = "Disconnect";
            btnDisconnect.SetBounds(93, 400, 75, 25);
            btnDisconnect.Click += (s, e) => DialogResult = DialogResult.Cancel;
            Controls.AddRange(new Control[] { lblTitle, lvPlayers, btnPlay, btnDisconnect });

            lblCreate.Text = "New Character";
            lblCreate.Font = new Font(Font, FontStyle.Bold);
            lblCreate.SetBounds(325, 56, 280, 18);
            Controls.Add(lblCreate);

            int y = 78;
            AddRow("Preset:", cbPreset, ref y);
            AddRow("Name:", tbName, ref y);
            AddRow("Password:", tbPassword, ref y);
            AddRow("Confirm:", tbConfirm, ref y);
            AddRow("Race:", cbRace, ref y);
            AddRow("", cbRaceChoice, ref y);
            AddRow("Class:", cbClass, ref y);
            AddRow("", cbClassChoice, ref y);
            AddRow("Start:", cbStart, ref y);
            tbPassword.UseSystemPasswordChar = true;
            tbConfirm.UseSystemPasswordChar = true;
            foreach (var cb in new[] { cbPreset, cbRace, cbRaceChoice, cbClass, cbClassChoice, cbStart })
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
            cbRaceChoice.Visible = cbClassChoice.Visible = false;
            cbPreset.SelectedIndexChanged += (s, e) => { preset = ((string)cbPreset.SelectedItem)?.Split(','); ApplyPreset(); };
            cbRace.SelectedIndexChanged += (s, e) => FillChoices(cbRace, cbRaceChoice, 3);
            cbClass.SelectedIndexChanged += (s, e) => FillChoices(cbClass, cbClassChoice, 5);

            for (int i = 0; i < StatNames.Length; i++)
            {
                var label = new Label() { Text = StatNames[i] };
                label.SetBounds(325 + (i % 4) * 72, y + 3 + (i / 4) * 26, 28, 20);
                udStats[i] = new NumericUpDown() { Minimum = 1, Maximum = 30 };
                udStats[i].SetBounds(353 + (i % 4) * 72, y + (i / 4) * 26, 40, 20);
                udStats[i].ValueChanged += (s, e) => UpdatePoints();
                Controls.Add(label);
                Controls.Add(udStats[i]);
            }
            lblPoints.SetBounds(541, y + 29, 70, 20);
            btnCreate.Text = "Create";
            btnCreate.SetBounds(530, 400, 75, 25);
            btnCreate.Click += (s, e) => Create();

            lblError.ForeColor = Color.DarkRed;
            lblError.SetBounds(175, 400, 350, 34);
            Controls.AddRange(new Control[] { lblPoints, btnCreate, lblError });
            AcceptButton = btnPlay;
        }

        private void AddRow(string text, Control control, ref int y)
        {
            var label = new Label() { Text = text };
            label.SetBounds(325, y + 3, 65, 20);
            control.SetBounds(390, y, 215, 21);
            Controls.Add(label);
            Controls.Add(control);
            y += 26;
        }

        protected override void LoadSettings(SettingsManager settingsManager)
        {
            base.LoadSettings(settingsManager);

            var gsCreatePlayer = settingsManager.RequestSettingsPage<GameSettingsCreatePlayer>(GameSettingsCreatePlayer.ID);
            foreach (var p in new[] { gsCreatePlayer.CharacterPreset1, gsCreatePlayer.CharacterPreset2, gsCreatePlayer.CharacterPreset3 })
            {
                if (!string.IsNullOrWhiteSpace(p))
                    cbPreset.Items.Add(p);
            }
            cbPreset.FormattingEnabled = true;
            cbPreset.Format += (s, e) => e.Value = ((string)e.ListItem).Split(',')[0];
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            TrackAccountPlayers(gameInstance);
            AccountPlayersChanged += GameDialogChoosePlayer_AccountPlayersChanged;
            gameInstance.ServerToClient.ReplyInfo += ServerToClient_ReplyInfo;
            gameInstance.ServerToClient.Failure += ServerToClient_Failure;
            gameInstance.ServerToClient.Player += ServerToClient_Player;

            lblTitle.Text = $"Choose Character - {gameInstance.AccountUsername}";
            FillPlayers();
            FillCreateChoices();
            if (cbPreset.Items.Count > 0)
                cbPreset.SelectedIndex = 0;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            AccountPlayersChanged -= GameDialogChoosePlayer_AccountPlayersChanged;
            gameInstance.ServerToClient.ReplyInfo -= ServerToClient_ReplyInfo;
            gameInstance.ServerToClient.Failure -= ServerToClient_Failure;
            gameInstance.ServerToClient.Player -= ServerToClient_Player;
            base.OnFormClosed(e);
        }

        private void GameDialogChoosePlayer_AccountPlayersChanged(object sender, EventArgs e)
        {
            this.UIThread(FillPlayers);
        }

        private void FillPlayers()
        {
            lvPlayers.BeginUpdate();
            lvPlayers.Items.Clear();
            lock (accountPlayers)
            {
                foreach (var p in accountPlayers)
                {
                    lvPlayers.Items.Add(new ListViewItem(new[] { p.PlayerName, p.PlayerLevel.ToString(), p.PlayerRace, p.PlayerClass }) { Tag = p.PlayerName });
                }
            }
            if (lvPlayers.Items.Count > 0)
                lvPlayers.Items[0].Selected = true;
            lvPlayers.EndUpdate();
        }

        private void Play()
        {
            if (lvPlayers.SelectedItems.Count == 0)
            {
                lblError.Text = "Choose a character to play, or create one.";
                return;
            }

            lblError.Text = string.Empty;
            Enabled = false;
            gameInstance.ClientToServer.SendProtocolAccountPlay((string)lvPlayers.SelectedItems[0].Tag);
        }

        private void Create()
        {
            var name = tbName.Text.Trim();
            if (name.Length == 0 || tbPassword.Text.Length == 0)
            {
                lblError.Text = "Enter a name and a password for the new character.";
                return;
            }
            if (tbPassword.Text != tbConfirm.Text)
            {
                lblError.Text = "The password and its confirmation differ.";
                return;
            }

            var options = new List<string>();
            AddOption(options, "race", cbRace, cbRaceChoice);
            AddOption(options, "class", cbClass, cbClassChoice);
            for (int i = 0; i < StatNames.Length; i++)
                options.Add($"{StatNames[i]} {udStats[i].Value}");
            if (cbStart.SelectedItem is CreateOption start)
                options.Add("starting_map " + start.Arch);

            lblError.Text = string.Empty;
            Enabled = false;
            gameInstance.ClientToServer.SendProtocolCreatePlayer(name, tbPassword.Text, options);
        }

        private static void AddOption(List<string> options, string key, ComboBox cb, ComboBox cbChoice)
        {
            if (!(cb.SelectedItem is CreateOption option))
                return;

            options.Add($"{key} {option.Arch}");
            if (cbChoice.SelectedItem is CreateOption choice)
                options.Add($"choice {option.ChoiceName} {choice.Arch}");
        }

        private void ServerToClient_Failure(object sender, FailureEventArgs e)
        {
            if (e.ProtocolCommand != "accountplay" && e.ProtocolCommand != "createplayer")
                return;

            this.UIThread(() =>
            {
                lblError.Text = e.FailureString;
                Enabled = true;
            });
        }

        private void ServerToClient_Player(object sender, PlayerEventArgs e)
        {
            if (e.tag != 0)
                this.UIThread(() =>
                {
                    // A disabled form does not close under Mono.
                    Enabled = true;
                    DialogResult = DialogResult.OK;
                });
        }

        #region Character creation choices
        /// <summary>
        /// Points, stat range and starting maps from what InfoManager got at login; each race and
        /// class is asked for its name and choices.
        /// </summary>
        private void FillCreateChoices()
        {
            var info = gameInstance.InfoManager;
            foreach (var line in info.NewCharInfo)
            {
                var words = line.Split(' ');
                if (words.Length >= 3 && words[1] == "points")
                    statPoints = int.Parse(words[2]);
                else if (words.Length >= 4 && words[1] == "statrange")
                {
                    foreach (var ud in udStats)
                    {
                        ud.Minimum = int.Parse(words[2]);
                        ud.Maximum = int.Parse(words[3]);
                    }
                }
            }
            UpdatePoints();

            cbStart.Items.AddRange(info.StartingMaps.Select(x => new CreateOption() { Arch = x.Arch, Name = x.Name }).ToArray());
            foreach (var arch in info.Races)
                gameInstance.ClientToServer.SendProtocolRequestInfo("race_info " + arch.Trim());
            foreach (var arch in info.Classes)
                gameInstance.ClientToServer.SendProtocolRequestInfo("class_info " + arch.Trim());
        }

        private void ServerToClient_ReplyInfo(object sender, ReplyInfoEventArgs e)
        {
            switch (e.InfoType)
            {
                case "race_info":
                case "class_info":
                    var option = ParseCreateInfo(e.Data);
                    this.UIThread(() => AddOption(e.InfoType == "race_info" ? cbRace : cbClass, option));
                    break;
            }
        }

        /// <summary>
        /// race_info/class_info: "arch\n" then "name" (8-bit length), "msg" (16-bit length),
        /// "stats" (stat, 16-bit value pairs to 0) and "choice" (name, description, then arch and
        /// description pairs to a 0 length) in any order.
        /// </summary>
        private static CreateOption ParseCreateInfo(byte[] data)
        {
            int p = Array.IndexOf(data, (byte)'\n');
            var option = new CreateOption() { Arch = Encoding.UTF8.GetString(data, 0, p) };
            option.Name = option.Arch;
            p++;
            while (p < data.Length)
            {
                int space = Array.IndexOf(data, (byte)' ', p);
                if (space < 0)
                    break;
                var key = Encoding.ASCII.GetString(data, p, space - p);
                p = space + 1;
                switch (key)
                {
                    case "name":
                        option.Name = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(ReadString(data, ref p, data[p++]));
                        break;
                    case "msg":
                        p += 2 + (data[p] << 8 | data[p + 1]);
                        break;
                    case "stats":
                        while (data[p] != 0)
                            p += 3;
                        p++;
                        break;
                    case "choice":
                        option.ChoiceName = ReadString(data, ref p, data[p++]);
                        ReadString(data, ref p, data[p++]);
                        while (data[p] != 0)
                        {
                            var arch = ReadString(data, ref p, data[p++]);
                            option.ChoiceOptions.Add(new CreateOption() { Arch = arch, Name = ReadString(data, ref p, data[p++]) });
                        }
                        p++;
                        break;
                    default:
                        return option;
                }
            }
            return option;
        }

        private static string ReadString(byte[] data, ref int p, int len)
        {
            len = Math.Min(len, data.Length - p);
            var text = Encoding.UTF8.GetString(data, p, len);
            p += len;
            return text;
        }

        private void AddOption(ComboBox cb, CreateOption option)
        {
            if (cb.Items.OfType<CreateOption>().Any(x => x.Arch == option.Arch))
                return;

            int i = 0;
            while (i < cb.Items.Count && string.Compare(cb.Items[i].ToString(), option.Name, true) < 0)
                i++;
            cb.Items.Insert(i, option);
            ApplyPreset();
        }

        private void FillChoices(ComboBox cb, ComboBox cbChoice, int presetIndex)
        {
            cbChoice.Items.Clear();
            var option = cb.SelectedItem as CreateOption;
            cbChoice.Visible = option != null && option.ChoiceOptions.Count > 0;
            if (!cbChoice.Visible)
                return;

            cbChoice.Items.AddRange(option.ChoiceOptions.ToArray());
            cbChoice.SelectedIndex = 0;
            SelectOption(cbChoice, PresetField(presetIndex));
        }

        private string PresetField(int index)
        {
            return preset != null && index < preset.Length ? preset[index].Trim() : string.Empty;
        }

        private static void SelectOption(ComboBox cb, string name)
        {
            var option = cb.Items.OfType<CreateOption>().FirstOrDefault(x =>
                string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(x.Arch, name, StringComparison.OrdinalIgnoreCase));
            if (option != null)
                cb.SelectedItem = option;
            else if (cb.SelectedIndex < 0 && cb.Items.Count > 0)
                cb.SelectedIndex = 0;
        }

        /// <summary>
        /// Preset fields: title, name, race, race choice, class, class choice, start, then the
        /// stats in StatNames order.
        /// </summary>
        private void ApplyPreset()
        {
            if (preset == null)
                return;

            if (PresetField(1).Length > 0)
                tbName.Text = PresetField(1);
            SelectOption(cbRace, PresetField(2));
            SelectOption(cbClass, PresetField(4));
            SelectOption(cbStart, PresetField(6));
            for (int i = 0; i < StatNames.Length; i++)
            {
                if (int.TryParse(PresetField(7 + i), out int value))
                    udStats[i].Value = Math.Max(udStats[i].Minimum, Math.Min(udStats[i].Maximum, value));
            }
        }

        private void UpdatePoints()
        {
            if (statPoints > 0)
                lblPoints.Text = $"Left: {statPoints - udStats.Sum(x => (int)x.Value)}";
        }
        #endregion
    }
}
