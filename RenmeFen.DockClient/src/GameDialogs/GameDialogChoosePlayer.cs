using System;
using System.Collections.Generic;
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

        /// <summary>
        /// Preset fields 7 to 13 follow this order.
        /// </summary>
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
            // Only one handler is added per instance. The static list outlives each dialog and is
            // kept until a new list starts.
            if (trackedInstance == gameInstance)
                return;

            trackedInstance = gameInstance;
            gameInstance.ServerToClient.AccountPlayer += (s, e) =>
            {
                lock (accountPlayers)
                {
                    // Number 0 starts a fresh list. Entries with an empty name are not listed, but
                    // they still raise the change event.
                    if (e.PlayerNumber == 0)
                        accountPlayers.Clear();
                    if (!string.IsNullOrEmpty(e.PlayerName))
                        accountPlayers.Add(e);
                }
                // This is raised outside the lock on the thread that delivered the message, so
                // handlers must marshal to the UI thread themselves.
                AccountPlayersChanged?.Invoke(null, EventArgs.Empty);
            };
        }
        #endregion

        private Label lblTitle;
        private ListView lvPlayers;
        private ColumnHeader chName;
        private ColumnHeader chLevel;
        private ColumnHeader chRace;
        private ColumnHeader chClass;
        private Button btnPlay;
        private Button btnDisconnect;
        private Label lblCreate;
        private Label lblPreset;
        private ComboBox cbPreset;
        private Label lblName;
        private TextBox tbName;
        private Label lblPassword;
        private TextBox tbPassword;
        private Label lblConfirm;
        private TextBox tbConfirm;
        private Label lblRace;
        private ComboBox cbRace;
        private Label lblRaceChoice;
        private ComboBox cbRaceChoice;
        private Label lblClass;
        private ComboBox cbClass;
        private Label lblClassChoice;
        private ComboBox cbClassChoice;
        private Label lblStart;
        private ComboBox cbStart;
        private Label lblStr;
        private NumericUpDown udStr;
        private Label lblDex;
        private NumericUpDown udDex;
        private Label lblCon;
        private NumericUpDown udCon;
        private Label lblWis;
        private NumericUpDown udWis;
        private Label lblCha;
        private NumericUpDown udCha;
        private Label lblInt;
        private NumericUpDown udInt;
        private Label lblPow;
        private NumericUpDown udPow;
        private Label lblPoints;
        private Button btnCreate;
        private Label lblError;
        private NumericUpDown[] udStats;

        private int statPoints;
        private string[] preset;

        public GameDialogChoosePlayer()
        {
            InitializeComponent();

            // This order must match StatNames, since Create and ApplyPreset pair the two by index.
            udStats = new[] { udStr, udDex, udCon, udWis, udCha, udInt, udPow };
            lblTitle.EnableMoveFormOnMouseDown();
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
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            TrackAccountPlayers(gameInstance);
            // The event is static, so this handler has to be removed in OnFormClosed, or the
            // closed form stays referenced.
            AccountPlayersChanged += GameDialogChoosePlayer_AccountPlayersChanged;
            gameInstance.ServerToClient.ReplyInfo += ServerToClient_ReplyInfo;
            gameInstance.ServerToClient.Failure += ServerToClient_Failure;
            gameInstance.ServerToClient.Player += ServerToClient_Player;

            lblTitle.Text = $"Choose Character - {gameInstance.AccountUsername}";
            // FillCreateChoices sends the info requests before the preset is chosen. Replies
            // arriving later call ApplyPreset again through AddOption.
            FillPlayers();
            FillCreateChoices();
            // Selecting an index raises SelectedIndexChanged, which sets preset and applies it.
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

        private void lvPlayers_DoubleClick(object sender, EventArgs e)
        {
            Play();
        }

        private void btnPlay_Click(object sender, EventArgs e)
        {
            Play();
        }

        private void btnDisconnect_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void btnCreate_Click(object sender, EventArgs e)
        {
            Create();
        }

        private void FillPlayers()
        {
            lvPlayers.BeginUpdate();
            lvPlayers.Items.Clear();
            lock (accountPlayers)
            {
                foreach (var p in accountPlayers)
                {
                    // The name in Tag is what Play sends to the server.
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
            // The form stays disabled until a Failure for this command re-enables it or the Player
            // event closes it.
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

            // Each option is sent as "key arch", and the choice as "choice choicename arch".
            options.Add($"{key} {option.Arch}");
            if (cbChoice.SelectedItem is CreateOption choice)
                options.Add($"choice {option.ChoiceName} {choice.Arch}");
        }

        private void ServerToClient_Failure(object sender, FailureEventArgs e)
        {
            // Failures for other commands belong to other dialogs and must not re-enable this one.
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
                // Each line is split on spaces, with the key as the second word. int.Parse throws
                // if a value is not a number.
                if (words.Length >= 3 && words[1] == "points")
                    statPoints = int.Parse(words[2]);
                else if (words.Length >= 4 && words[1] == "statrange")
                {
                    foreach (var ud in udStats)
                    {
                        // Minimum is set before Maximum. NumericUpDown raises Maximum when Minimum
                        // passes it, and it clamps Value into the new range.
                        ud.Minimum = int.Parse(words[2]);
                        ud.Maximum = int.Parse(words[3]);
                    }
                }
            }
            // This runs after the loop, so the label reflects the final points and range.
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
                    // Parsing happens on the receiving thread, and only the combo box change is
                    // marshalled to the UI thread.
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
            // The arch is everything before the first newline, and key/value parsing starts right
            // after it.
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
                        // The length byte is read with data[p++] after ref p is bound, so
                        // ReadString starts just past it. For example, "name " then 0x05 and five
                        // bytes of text moves p on by 6.
                        option.Name = CultureInfo.CurrentCulture.TextInfo.ToTitleCase(ReadString(data, ref p, data[p++]));
                        break;
                    case "msg":
                        // "msg" has a 16-bit big-endian length and is skipped. For example, 0x01
                        // 0x02 gives 258 bytes of text, so p moves on by 260.
                        p += 2 + (data[p] << 8 | data[p + 1]);
                        break;
                    case "stats":
                        // Each stat entry is 3 bytes (a stat byte and a 16-bit value), and the
                        // list ends with a 0 byte, which p++ steps over.
                        while (data[p] != 0)
                            p += 3;
                        p++;
                        break;
                    case "choice":
                        // The choice name goes with the "choice" option in Create, and the
                        // description read next is discarded. Each entry's description becomes the
                        // name shown in the list.
                        option.ChoiceName = ReadString(data, ref p, data[p++]);
                        ReadString(data, ref p, data[p++]);
                        while (data[p] != 0)
                        {
                            var arch = ReadString(data, ref p, data[p++]);
                            option.ChoiceOptions.Add(new CreateOption() { Arch = arch, Name = ReadString(data, ref p, data[p++]) });
                        }
                        p++;
                        break;
                    // The length of an unknown key can't be known, so parsing stops and keeps what
                    // was read so far.
                    default:
                        return option;
                }
            }
            return option;
        }

        private static string ReadString(byte[] data, ref int p, int len)
        {
            // A length running past the end of the data is cut to the bytes left, so the text
            // comes back shorter instead of the read overrunning.
            len = Math.Min(len, data.Length - p);
            var text = Encoding.UTF8.GetString(data, p, len);
            p += len;
            return text;
        }

        private void AddOption(ComboBox cb, CreateOption option)
        {
            // Options are keyed by Arch, so a repeated reply for the same race or class is
            // ignored.
            if (cb.Items.OfType<CreateOption>().Any(x => x.Arch == option.Arch))
                return;

            int i = 0;
            // Options are inserted in case-insensitive order of the shown name, so the list stays
            // sorted however the replies arrive.
            while (i < cb.Items.Count && string.Compare(cb.Items[i].ToString(), option.Name, true) < 0)
                i++;
            cb.Items.Insert(i, option);
            // This is applied again after each arrival, so a preset naming a race or class that
            // comes in late still gets selected.
            ApplyPreset();
        }

        private void cbPreset_Format(object sender, ListControlConvertEventArgs e)
        {
            // A preset is one comma-separated string, and its first field is the title shown in
            // the list.
            e.Value = ((string)e.ListItem).Split(',')[0];
        }

        private void cbPreset_SelectedIndexChanged(object sender, EventArgs e)
        {
            preset = ((string)cbPreset.SelectedItem)?.Split(',');
            ApplyPreset();
        }

        private void cbRace_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 3 and 5 are the preset fields for the race choice and class choice. See ApplyPreset.
            FillChoices(cbRace, cbRaceChoice, 3);
        }

        private void cbClass_SelectedIndexChanged(object sender, EventArgs e)
        {
            FillChoices(cbClass, cbClassChoice, 5);
        }

        private void udStats_ValueChanged(object sender, EventArgs e)
        {
            UpdatePoints();
        }

        private void FillChoices(ComboBox cb, ComboBox cbChoice, int presetIndex)
        {
            cbChoice.Items.Clear();
            var option = cb.SelectedItem as CreateOption;
            cbChoice.Visible = option != null && option.ChoiceOptions.Count > 0;
            if (!cbChoice.Visible)
                return;

            cbChoice.Items.AddRange(option.ChoiceOptions.ToArray());
            // The first entry is the default, and the preset overrides it only when one of its
            // entries matches.
            cbChoice.SelectedIndex = 0;
            SelectOption(cbChoice, PresetField(presetIndex));
        }

        private string PresetField(int index)
        {
            // A missing field gives an empty string, so short presets leave the later fields
            // alone.
            return preset != null && index < preset.Length ? preset[index].Trim() : string.Empty;
        }

        private static void SelectOption(ComboBox cb, string name)
        {
            var option = cb.Items.OfType<CreateOption>().FirstOrDefault(x =>
                string.Equals(x.Name, name, StringComparison.OrdinalIgnoreCase) || string.Equals(x.Arch, name, StringComparison.OrdinalIgnoreCase));
            // A name or an arch may match, and neither match is case-sensitive. With no match and
            // nothing selected, the first item becomes the default.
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

            // A preset without a name keeps whatever name was typed.
            if (PresetField(1).Length > 0)
                tbName.Text = PresetField(1);
            SelectOption(cbRace, PresetField(2));
            SelectOption(cbClass, PresetField(4));
            SelectOption(cbStart, PresetField(6));
            for (int i = 0; i < StatNames.Length; i++)
            {
                // Non-numeric fields are skipped. Values are clamped to the current range, so with
                // 1..30 a preset value of 40 becomes 30. Setting Value also refreshes the points
                // label.
                if (int.TryParse(PresetField(7 + i), out int value))
                    udStats[i].Value = Math.Max(udStats[i].Minimum, Math.Min(udStats[i].Maximum, value));
            }
        }

        private void UpdatePoints()
        {
            // This shows the points left. For example, 115 points with seven stats at 15 (105)
            // shows "Left: 10".
            if (statPoints > 0)
                lblPoints.Text = $"Left: {statPoints - udStats.Sum(x => (int)x.Value)}";
        }
        #endregion

        private void InitializeComponent()
        {
            this.lblTitle = new Label();
            this.lvPlayers = new ListView();
            this.chName = new ColumnHeader();
            this.chLevel = new ColumnHeader();
            this.chRace = new ColumnHeader();
            this.chClass = new ColumnHeader();
            this.btnPlay = new Button();
            this.btnDisconnect = new Button();
            this.lblCreate = new Label();
            this.lblPreset = new Label();
            this.cbPreset = new ComboBox();
            this.lblName = new Label();
            this.tbName = new TextBox();
            this.lblPassword = new Label();
            this.tbPassword = new TextBox();
            this.lblConfirm = new Label();
            this.tbConfirm = new TextBox();
            this.lblRace = new Label();
            this.cbRace = new ComboBox();
            this.lblRaceChoice = new Label();
            this.cbRaceChoice = new ComboBox();
            this.lblClass = new Label();
            this.cbClass = new ComboBox();
            this.lblClassChoice = new Label();
            this.cbClassChoice = new ComboBox();
            this.lblStart = new Label();
            this.cbStart = new ComboBox();
            this.lblStr = new Label();
            this.udStr = new NumericUpDown();
            this.lblDex = new Label();
            this.udDex = new NumericUpDown();
            this.lblCon = new Label();
            this.udCon = new NumericUpDown();
            this.lblWis = new Label();
            this.udWis = new NumericUpDown();
            this.lblCha = new Label();
            this.udCha = new NumericUpDown();
            this.lblInt = new Label();
            this.udInt = new NumericUpDown();
            this.lblPow = new Label();
            this.udPow = new NumericUpDown();
            this.lblPoints = new Label();
            this.btnCreate = new Button();
            this.lblError = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.udStr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udDex)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udCon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udWis)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udCha)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udInt)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udPow)).BeginInit();
            this.SuspendLayout();
            //
            // lblTitle
            //
            this.lblTitle.Font = new System.Drawing.Font("Calibri", 21.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitle.Location = new System.Drawing.Point(6, 9);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(600, 40);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "Choose Character";
            //
            // lvPlayers
            //
            this.lvPlayers.Columns.AddRange(new ColumnHeader[] {
            this.chName,
            this.chLevel,
            this.chRace,
            this.chClass});
            this.lvPlayers.FullRowSelect = true;
            this.lvPlayers.HideSelection = false;
            this.lvPlayers.Location = new System.Drawing.Point(12, 56);
            this.lvPlayers.MultiSelect = false;
            this.lvPlayers.Name = "lvPlayers";
            this.lvPlayers.Size = new System.Drawing.Size(300, 330);
            this.lvPlayers.TabIndex = 1;
            this.lvPlayers.View = View.Details;
            this.lvPlayers.DoubleClick += new EventHandler(this.lvPlayers_DoubleClick);
            //
            // chName
            //
            this.chName.Text = "Name";
            this.chName.Width = 110;
            //
            // chLevel
            //
            this.chLevel.Text = "Level";
            this.chLevel.Width = 45;
            //
            // chRace
            //
            this.chRace.Text = "Race";
            this.chRace.Width = 65;
            //
            // chClass
            //
            this.chClass.Text = "Class";
            this.chClass.Width = 75;
            //
            // btnPlay
            //
            this.btnPlay.Location = new System.Drawing.Point(12, 400);
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.Size = new System.Drawing.Size(75, 25);
            this.btnPlay.TabIndex = 2;
            this.btnPlay.Text = "Play";
            this.btnPlay.Click += new EventHandler(this.btnPlay_Click);
            //
            // btnDisconnect
            //
            this.btnDisconnect.Location = new System.Drawing.Point(93, 400);
            this.btnDisconnect.Name = "btnDisconnect";
            this.btnDisconnect.Size = new System.Drawing.Size(75, 25);
            this.btnDisconnect.TabIndex = 3;
            this.btnDisconnect.Text = "Disconnect";
            this.btnDisconnect.Click += new EventHandler(this.btnDisconnect_Click);
            //
            // lblCreate
            //
            this.lblCreate.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.lblCreate.Location = new System.Drawing.Point(325, 56);
            this.lblCreate.Name = "lblCreate";
            this.lblCreate.Size = new System.Drawing.Size(280, 18);
            this.lblCreate.TabIndex = 4;
            this.lblCreate.Text = "New Character";
            //
            // lblPreset
            //
            this.lblPreset.Location = new System.Drawing.Point(325, 81);
            this.lblPreset.Name = "lblPreset";
            this.lblPreset.Size = new System.Drawing.Size(65, 20);
            this.lblPreset.TabIndex = 5;
            this.lblPreset.Text = "Preset:";
            //
            // cbPreset
            //
            this.cbPreset.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbPreset.FormattingEnabled = true;
            this.cbPreset.Location = new System.Drawing.Point(390, 78);
            this.cbPreset.Name = "cbPreset";
            this.cbPreset.Size = new System.Drawing.Size(215, 21);
            this.cbPreset.TabIndex = 6;
            this.cbPreset.SelectedIndexChanged += new EventHandler(this.cbPreset_SelectedIndexChanged);
            this.cbPreset.Format += new ListControlConvertEventHandler(this.cbPreset_Format);
            //
            // lblName
            //
            this.lblName.Location = new System.Drawing.Point(325, 107);
            this.lblName.Name = "lblName";
            this.lblName.Size = new System.Drawing.Size(65, 20);
            this.lblName.TabIndex = 7;
            this.lblName.Text = "Name:";
            //
            // tbName
            //
            this.tbName.Location = new System.Drawing.Point(390, 104);
            this.tbName.Name = "tbName";
            this.tbName.Size = new System.Drawing.Size(215, 21);
            this.tbName.TabIndex = 8;
            //
            // lblPassword
            //
            this.lblPassword.Location = new System.Drawing.Point(325, 133);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(65, 20);
            this.lblPassword.TabIndex = 9;
            this.lblPassword.Text = "Password:";
            //
            // tbPassword
            //
            this.tbPassword.Location = new System.Drawing.Point(390, 130);
            this.tbPassword.Name = "tbPassword";
            this.tbPassword.Size = new System.Drawing.Size(215, 21);
            this.tbPassword.TabIndex = 10;
            this.tbPassword.UseSystemPasswordChar = true;
            //
            // lblConfirm
            //
            this.lblConfirm.Location = new System.Drawing.Point(325, 159);
            this.lblConfirm.Name = "lblConfirm";
            this.lblConfirm.Size = new System.Drawing.Size(65, 20);
            this.lblConfirm.TabIndex = 11;
            this.lblConfirm.Text = "Confirm:";
            //
            // tbConfirm
            //
            this.tbConfirm.Location = new System.Drawing.Point(390, 156);
            this.tbConfirm.Name = "tbConfirm";
            this.tbConfirm.Size = new System.Drawing.Size(215, 21);
            this.tbConfirm.TabIndex = 12;
            this.tbConfirm.UseSystemPasswordChar = true;
            //
            // lblRace
            //
            this.lblRace.Location = new System.Drawing.Point(325, 185);
            this.lblRace.Name = "lblRace";
            this.lblRace.Size = new System.Drawing.Size(65, 20);
            this.lblRace.TabIndex = 13;
            this.lblRace.Text = "Race:";
            //
            // cbRace
            //
            this.cbRace.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbRace.Location = new System.Drawing.Point(390, 182);
            this.cbRace.Name = "cbRace";
            this.cbRace.Size = new System.Drawing.Size(215, 21);
            this.cbRace.TabIndex = 14;
            this.cbRace.SelectedIndexChanged += new EventHandler(this.cbRace_SelectedIndexChanged);
            //
            // lblRaceChoice
            //
            this.lblRaceChoice.Location = new System.Drawing.Point(325, 211);
            this.lblRaceChoice.Name = "lblRaceChoice";
            this.lblRaceChoice.Size = new System.Drawing.Size(65, 20);
            this.lblRaceChoice.TabIndex = 15;
            this.lblRaceChoice.Text = "";
            //
            // cbRaceChoice
            //
            this.cbRaceChoice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbRaceChoice.Location = new System.Drawing.Point(390, 208);
            this.cbRaceChoice.Name = "cbRaceChoice";
            this.cbRaceChoice.Size = new System.Drawing.Size(215, 21);
            this.cbRaceChoice.TabIndex = 16;
            this.cbRaceChoice.Visible = false;
            //
            // lblClass
            //
            this.lblClass.Location = new System.Drawing.Point(325, 237);
            this.lblClass.Name = "lblClass";
            this.lblClass.Size = new System.Drawing.Size(65, 20);
            this.lblClass.TabIndex = 17;
            this.lblClass.Text = "Class:";
            //
            // cbClass
            //
            this.cbClass.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbClass.Location = new System.Drawing.Point(390, 234);
            this.cbClass.Name = "cbClass";
            this.cbClass.Size = new System.Drawing.Size(215, 21);
            this.cbClass.TabIndex = 18;
            this.cbClass.SelectedIndexChanged += new EventHandler(this.cbClass_SelectedIndexChanged);
            //
            // lblClassChoice
            //
            this.lblClassChoice.Location = new System.Drawing.Point(325, 263);
            this.lblClassChoice.Name = "lblClassChoice";
            this.lblClassChoice.Size = new System.Drawing.Size(65, 20);
            this.lblClassChoice.TabIndex = 19;
            this.lblClassChoice.Text = "";
            //
            // cbClassChoice
            //
            this.cbClassChoice.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbClassChoice.Location = new System.Drawing.Point(390, 260);
            this.cbClassChoice.Name = "cbClassChoice";
            this.cbClassChoice.Size = new System.Drawing.Size(215, 21);
            this.cbClassChoice.TabIndex = 20;
            this.cbClassChoice.Visible = false;
            //
            // lblStart
            //
            this.lblStart.Location = new System.Drawing.Point(325, 289);
            this.lblStart.Name = "lblStart";
            this.lblStart.Size = new System.Drawing.Size(65, 20);
            this.lblStart.TabIndex = 21;
            this.lblStart.Text = "Start:";
            //
            // cbStart
            //
            this.cbStart.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbStart.Location = new System.Drawing.Point(390, 286);
            this.cbStart.Name = "cbStart";
            this.cbStart.Size = new System.Drawing.Size(215, 21);
            this.cbStart.TabIndex = 22;
            //
            // lblStr
            //
            this.lblStr.Location = new System.Drawing.Point(325, 315);
            this.lblStr.Name = "lblStr";
            this.lblStr.Size = new System.Drawing.Size(28, 20);
            this.lblStr.TabIndex = 23;
            this.lblStr.Text = "Str";
            //
            // udStr
            //
            this.udStr.Location = new System.Drawing.Point(353, 312);
            this.udStr.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.udStr.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.udStr.Name = "udStr";
            this.udStr.Size = new System.Drawing.Size(40, 20);
            this.udStr.TabIndex = 24;
            this.udStr.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.udStr.ValueChanged += new EventHandler(this.udStats_ValueChanged);
            //
            // lblDex
            //
            this.lblDex.Location = new System.Drawing.Point(397, 315);
            this.lblDex.Name = "lblDex";
            this.lblDex.Size = new System.Drawing.Size(28, 20);
            this.lblDex.TabIndex = 25;
            this.lblDex.Text = "Dex";
            //
            // udDex
            //
            this.udDex.Location = new System.Drawing.Point(425, 312);
            this.udDex.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.udDex.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.udDex.Name = "udDex";
            this.udDex.Size = new System.Drawing.Size(40, 20);
            this.udDex.TabIndex = 26;
            this.udDex.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.udDex.ValueChanged += new EventHandler(this.udStats_ValueChanged);
            //
            // lblCon
            //
            this.lblCon.Location = new System.Drawing.Point(469, 315);
            this.lblCon.Name = "lblCon";
            this.lblCon.Size = new System.Drawing.Size(28, 20);
            this.lblCon.TabIndex = 27;
            this.lblCon.Text = "Con";
            //
            // udCon
            //
            this.udCon.Location = new System.Drawing.Point(497, 312);
            this.udCon.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.udCon.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.udCon.Name = "udCon";
            this.udCon.Size = new System.Drawing.Size(40, 20);
            this.udCon.TabIndex = 28;
            this.udCon.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.udCon.ValueChanged += new EventHandler(this.udStats_ValueChanged);
            //
            // lblWis
            //
            this.lblWis.Location = new System.Drawing.Point(541, 315);
            this.lblWis.Name = "lblWis";
            this.lblWis.Size = new System.Drawing.Size(28, 20);
            this.lblWis.TabIndex = 29;
            this.lblWis.Text = "Wis";
            //
            // udWis
            //
            this.udWis.Location = new System.Drawing.Point(569, 312);
            this.udWis.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.udWis.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.udWis.Name = "udWis";
            this.udWis.Size = new System.Drawing.Size(40, 20);
            this.udWis.TabIndex = 30;
            this.udWis.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.udWis.ValueChanged += new EventHandler(this.udStats_ValueChanged);
            //
            // lblCha
            //
            this.lblCha.Location = new System.Drawing.Point(325, 341);
            this.lblCha.Name = "lblCha";
            this.lblCha.Size = new System.Drawing.Size(28, 20);
            this.lblCha.TabIndex = 31;
            this.lblCha.Text = "Cha";
            //
            // udCha
            //
            this.udCha.Location = new System.Drawing.Point(353, 338);
            this.udCha.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.udCha.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.udCha.Name = "udCha";
            this.udCha.Size = new System.Drawing.Size(40, 20);
            this.udCha.TabIndex = 32;
            this.udCha.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.udCha.ValueChanged += new EventHandler(this.udStats_ValueChanged);
            //
            // lblInt
            //
            this.lblInt.Location = new System.Drawing.Point(397, 341);
            this.lblInt.Name = "lblInt";
            this.lblInt.Size = new System.Drawing.Size(28, 20);
            this.lblInt.TabIndex = 33;
            this.lblInt.Text = "Int";
            //
            // udInt
            //
            this.udInt.Location = new System.Drawing.Point(425, 338);
            this.udInt.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.udInt.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.udInt.Name = "udInt";
            this.udInt.Size = new System.Drawing.Size(40, 20);
            this.udInt.TabIndex = 34;
            this.udInt.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.udInt.ValueChanged += new EventHandler(this.udStats_ValueChanged);
            //
            // lblPow
            //
            this.lblPow.Location = new System.Drawing.Point(469, 341);
            this.lblPow.Name = "lblPow";
            this.lblPow.Size = new System.Drawing.Size(28, 20);
            this.lblPow.TabIndex = 35;
            this.lblPow.Text = "Pow";
            //
            // udPow
            //
            this.udPow.Location = new System.Drawing.Point(497, 338);
            this.udPow.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
            this.udPow.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.udPow.Name = "udPow";
            this.udPow.Size = new System.Drawing.Size(40, 20);
            this.udPow.TabIndex = 36;
            this.udPow.Value = new decimal(new int[] { 1, 0, 0, 0 });
            this.udPow.ValueChanged += new EventHandler(this.udStats_ValueChanged);
            //
            // lblPoints
            //
            this.lblPoints.Location = new System.Drawing.Point(541, 341);
            this.lblPoints.Name = "lblPoints";
            this.lblPoints.Size = new System.Drawing.Size(70, 20);
            this.lblPoints.TabIndex = 37;
            //
            // btnCreate
            //
            this.btnCreate.Location = new System.Drawing.Point(530, 400);
            this.btnCreate.Name = "btnCreate";
            this.btnCreate.Size = new System.Drawing.Size(75, 25);
            this.btnCreate.TabIndex = 38;
            this.btnCreate.Text = "Create";
            this.btnCreate.Click += new EventHandler(this.btnCreate_Click);
            //
            // lblError
            //
            this.lblError.ForeColor = System.Drawing.Color.DarkRed;
            this.lblError.Location = new System.Drawing.Point(175, 400);
            this.lblError.Name = "lblError";
            this.lblError.Size = new System.Drawing.Size(350, 34);
            this.lblError.TabIndex = 39;
            //
            // GameDialogChoosePlayer
            //
            this.AcceptButton = this.btnPlay;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(620, 440);
            this.Controls.Add(this.lblTitle);
            this.Controls.Add(this.lvPlayers);
            this.Controls.Add(this.btnPlay);
            this.Controls.Add(this.btnDisconnect);
            this.Controls.Add(this.lblCreate);
            this.Controls.Add(this.lblPreset);
            this.Controls.Add(this.cbPreset);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.tbName);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.tbPassword);
            this.Controls.Add(this.lblConfirm);
            this.Controls.Add(this.tbConfirm);
            this.Controls.Add(this.lblRace);
            this.Controls.Add(this.cbRace);
            this.Controls.Add(this.lblRaceChoice);
            this.Controls.Add(this.cbRaceChoice);
            this.Controls.Add(this.lblClass);
            this.Controls.Add(this.cbClass);
            this.Controls.Add(this.lblClassChoice);
            this.Controls.Add(this.cbClassChoice);
            this.Controls.Add(this.lblStart);
            this.Controls.Add(this.cbStart);
            this.Controls.Add(this.lblStr);
            this.Controls.Add(this.udStr);
            this.Controls.Add(this.lblDex);
            this.Controls.Add(this.udDex);
            this.Controls.Add(this.lblCon);
            this.Controls.Add(this.udCon);
            this.Controls.Add(this.lblWis);
            this.Controls.Add(this.udWis);
            this.Controls.Add(this.lblCha);
            this.Controls.Add(this.udCha);
            this.Controls.Add(this.lblInt);
            this.Controls.Add(this.udInt);
            this.Controls.Add(this.lblPow);
            this.Controls.Add(this.udPow);
            this.Controls.Add(this.lblPoints);
            this.Controls.Add(this.btnCreate);
            this.Controls.Add(this.lblError);
            this.EscapeKeyDialogResult = DialogResult.Cancel;
            this.Name = "GameDialogChoosePlayer";
            ((System.ComponentModel.ISupportInitialize)(this.udStr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udDex)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udCon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udWis)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udCha)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udInt)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udPow)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
