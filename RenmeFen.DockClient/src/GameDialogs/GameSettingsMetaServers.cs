/*
 * Defines a settings page, registered under the ID "metaservers", that holds the official
 * metaserver address in the Server Setup group.
 */
using RenmeFen.DockClient.Core.Utility;
using System.ComponentModel;

namespace RenmeFen.DockClient.GameDialogs
{
    [DefaultProperty(nameof(OfficialServer))]
    public class GameSettingsMetaServers : Common.Settings.SettingsPage
    {
        public const string ID = "metaservers";

        public override string SettingsDefaultGroupName => "Server Setup";
        public override string SettingsDefaultDisplayName => "Meta Servers";

        private string _OfficialServer = "metaserver.example";
        [DefaultValue("metaserver.example")]
        [SortedCategory("Official Servers", 2)]
        [DisplayName("Official Server")]
        [Description("URL of official server. This is highlighted at the top of the server list")]
        [Editor(typeof(Common.WinForms.Editors.CommaDelimitedStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public string OfficialServer { get => _OfficialServer; set => UpdateSetting(ref _OfficialServer, value); }
    }
}
