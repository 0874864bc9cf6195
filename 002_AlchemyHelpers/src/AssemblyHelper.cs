namespace Alchemy.Helpers
{
    using System.Reflection;

    /// <summary>
    /// Assembly Helper class.
    /// </summary>
    public static class AssemblyHelper
    {
        /// <summary>
        /// Gets the assembly version.
        /// </summary>
        /// <value>The version.</value>
        public static string GetAssemblyVersion(Assembly asm)
        {
            // getting full version name from full name (full name includes, assembly name, version and etc)
            string[] part = (asm.FullName).Split(',');

            // getting pure version from " Version=x.x.x.x"
            return part[1].Split('=')[1];
        }
    }

    /// <summary>
    /// Internal OS versioning.
    /// </summary>
    public enum WinOSVersion
    {
        /// <summary>
        /// Vista has no initializer, so it takes the next value, 6.
        /// </summary>
        XP = 5,
        Vista
    }
}
