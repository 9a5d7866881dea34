/*
 * Holds the stored settings for one quick key: a command string, an optional title and a face
 * number, each written through UpdateSetting. QuickKey.cs requests one such page per button, sets
 * its LocalCommand at load time, and resets the button's display when all three values are back at
 * their defaults.
 */
using RenmeFen.DockClient.Core.Keybinding;
using Common.Settings;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Design;

namespace RenmeFen.DockClient.Core.QuickKeys
{
    public class GameSettingsQuickKey : SettingsPage
    {
        public override string SettingsDefaultGroupName => "Quick Keys";
        public override string SettingsDefaultDisplayName => "Quick Key";

        /// <summary>
        /// Several commands share this one string; QuickKey.SetQuickKey appends with a semicolon,
        /// so "a" followed by a dropped "b" becomes "a;b".
        /// </summary>
        private string _QuickKeyCommand = "";
        [DefaultValue("")]
        [SortedCategory("General", 1)]
        [DisplayName("Command")]
        [Description("Command to run when the QuickKey is clicked. Use ; to delimit commands.")]
        [Editor(typeof(Common.WinForms.Editors.SemicolonDelimitedStringEditor), typeof(UITypeEditor))]
        public string QuickKeyCommand
        {
            get => _QuickKeyCommand;
            set => UpdateSetting(ref _QuickKeyCommand, value);
        }

        private string _QuickKeyTitle = "";
        [DefaultValue("")]
        [SortedCategory("Display", 3)]
        [DisplayName("Title")]
        [Description("Title of the QuickKey. If blank, will display the command")]
        [Editor(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(UITypeEditor))]
        public string QuickKeyTitle
        {
            get => _QuickKeyTitle;
            set => UpdateSetting(ref _QuickKeyTitle, value);
        }

        private uint _QuickKeyFace = 0;
        [DefaultValue(0)]
        [SortedCategory("Display", 3)]
        [DisplayName("Face Number")]
        [Description("Face Number to display on the QuickKey. Note that face numbers may change depending on the server configuration")]
        public uint QuickKeyFace
        {
            get => _QuickKeyFace;
            set => UpdateSetting(ref _QuickKeyFace, value);
        }

        /// <summary>
        /// Not serialized, because QuickKey assigns it through SetLocalCommand each time settings
        /// load, in the form "quickkey &lt;ID&gt;".
        /// </summary>
        [XmlIgnore]
        [SortedCategory("Local Command", 4)]
        [DisplayName("Local Command")]
        [Description("Local Command used to trigger QuickKey")]
        public string LocalCommand { get; private set; }

        /// <summary>
        /// True only when the command and title are null or empty and the face is 0, the same
        /// values QuickKey.ClearQuickKey writes.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public bool IsEmpty => string.IsNullOrEmpty(QuickKeyCommand) && string.IsNullOrEmpty(QuickKeyTitle) && QuickKeyFace == 0;

        public void SetLocalCommand(string LocalCommand)
        {
            this.LocalCommand = LocalCommand;
        }
    }
}
