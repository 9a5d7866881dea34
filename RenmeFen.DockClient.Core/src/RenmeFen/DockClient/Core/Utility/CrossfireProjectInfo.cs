namespace RenmeFen.DockClient.Core.Utility
{
    public static class CrossfireProjectInfo
    {
        /// <summary>
        /// Program name and version, e.g. "Crossfire DockWindow Client v0.8.13.0".
        /// </summary>
        public static string AssemblyLongNameWithVersion => BuildInfo.ProgramVersion;
    }
}
