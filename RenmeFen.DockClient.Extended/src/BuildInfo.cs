/*
 * Holds compile-time constants that describe the build (version, branch, tag, commit) and the
 * program's name and description. Other code reads them directly, with no instance needed.
 */
namespace RenmeFen.DockClient.Extended
{
    public static class BuildInfo
    {
        public const string BuildDate = "2025-06-15 ";
        public const string BuildTime = "10:07 PM";
        public const string BuildVersion = "v0.8.13-0-g71ea8264";
        public const string BuildBranch = "main";
        public const string BuildTag = "v0.8.13";
        /// <summary>
        /// Counts commits made since BuildTag; zero here agrees with the "-0-" part of
        /// BuildVersion.
        /// </summary>
        public const int BuildCommitsFromTag = 0;
        public const string BuildCommit = "71ea8264c2820e9e";
        
        public const string ProgramName = "Crossfire DockWindow Client";
        public const string ProgramDesc = "Client for RenmeFen - The Multiplayer Adventure Game";
        public const string ProgramVersion = "Crossfire DockWindow Client v0.8.13.0";
    }
}
