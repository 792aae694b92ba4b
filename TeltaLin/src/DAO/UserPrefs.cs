/*
 * Reads a named setting from userprefs.ini beside the running assembly, where each line holds
 * name=>value, and returns null when no line matches.
 */
using System.IO;
using System.Reflection;

namespace TeltaLin.DAO;
internal static class UserPrefs
{
    public static string ExtractSetting(string settingName)
    {
        try
        {
            string[] fileLines = File.ReadAllLines(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "/userprefs.ini");
            foreach (string l in fileLines)
            {
                // Prefix match: the first line that starts with the name wins.
                if (l.StartsWith(settingName))
                {
                    return l.Split("=>")[1];
                }
            }
            return null;
        }
        catch
        {
            throw;
        }
    }
}
