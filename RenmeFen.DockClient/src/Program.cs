/*
 * Picks the user data folder from command-line flags, makes sure that folder exists, registers
 * where plugins are looked for, and then runs the main form. If help is asked for, `-d` has no
 * value, or the folder can't be created, a message box is shown and the method returns before any
 * plugin location is added or the form opens.
 */
using Common;
using Common.Plugins;
using RenmeFen.DockClient.Core;
using RenmeFen.DockClient.Forms;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace RenmeFen.DockClient
{
    static class Program
    {
        private const string PortableDataFolder = "Data";

        /// <summary>
        /// Printed as the first line of the help text, before the usage lines.
        /// </summary>
        private const string Configuration = "Portable Version\n\n";

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            var args = Environment.GetCommandLineArgs();
            if (args.Length > 1)
            {
                // Flags apply in order, so a later one overrides an earlier one: "-p -d X" ends
                // with X as the folder. Unknown arguments are ignored.
                for (int i = 1; i < args.Length; ++i)
                {
                    switch (args[i])
                    {
                        case "-h":
                        case "/h":
                        case "-?":
                        case "/?":
                            // Help ends the program straight after the box closes, even if other
                            // flags were given.
                            MessageBox.Show(Configuration +
                                Path.GetFileName(args[0]) + " [-p|-P|-d DataFolder]\r\n" +
                                "  -p                     Portable Mode\r\n" +
                                "  -P                     Disable Portable Mode\r\n" +
                                "  -d <DataFolder>        Custom DataFolder" +
                                "", Name, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                            return;
                        case "-p":
                            // A relative path, so it resolves against the current working
                            // directory and not the executable's folder.
                            UserData.DataFolder = PortableDataFolder;
                            break;
                        case "-P":
                            // Not portable: the data goes to the user's application data folder.
                            UserData.DataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Name);
                            break;
                        case "-d":
                            // The next argument is consumed as the folder without any check, so
                            // "-d -p" uses a folder named "-p".
                            if (i + 1 < args.Length)
                            {
                                ++i;
                                UserData.DataFolder = args[i];
                            }
                            else
                            {
                                MessageBox.Show("DataFolder requires an argument",
                                    Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                                Console.WriteLine();
                                return;
                            }
                            break;
                    }
                }
            }

            // Null or blank falls back to the relative Data folder, resolved against the current
            // working directory.
            if (string.IsNullOrWhiteSpace(UserData.DataFolder))
            {
                // Path.Combine with a single part returns it unchanged.
                UserData.DataFolder =
                    Path.Combine(PortableDataFolder);
            }
            try
            {
                // CreateDirectory does nothing if the folder already exists.
                Directory.CreateDirectory(UserData.DataFolder);
            }
            catch
            {
                MessageBox.Show("Failed to create DataFolder " + UserData.DataFolder,
                    Name, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // The program's own assembly, the executable's folder and its Plugins subfolder are
            // all registered.
            GlobalSettings.AddPluginLocation(typeof(Program).Assembly);
            var dir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            GlobalSettings.AddPluginLocation(dir);
            GlobalSettings.AddPluginLocation(Path.Combine(dir, "Plugins"));

            // Blocks until the main form closes.
            Application.Run(new FormMain());
        }

        /// <summary>
        /// Used as the message box caption and as the folder name under application data for -P.
        /// </summary>
        public static string Name
        {
            get { return "Crossfire DockWindow Client"; }
        }
    }
}
