/*
 * Merges the process's command-line arguments with arguments added at runtime through Add, and
 * answers case-insensitive lookups that ignore dashes; the merged list is rebuilt on every read.
 */
using System;
using System.Linq;
using System.Collections.Generic;

public static class CommandLineArgs
{
    #region Variables
    private static List<string> _additionnalArgs = new List<string>();
    #endregion

    #region ControlVariables
    public static List<string> Args
    {
        get { return Environment.GetCommandLineArgs().ToList().Union(_additionnalArgs).ToList(); }
        set { }
    }
    #endregion

    #region Modifier
    public static bool Contains(string arg)
    {
        // Dashes are stripped only from the stored arguments, so Contains("verbose") matches
        // "--Verbose" but Contains("-verbose") never matches.
        return Args.Any(x => x.ToLower().Replace("-", "") == arg.ToLower());
    }

    public static void Add(string arg)
    {
        _additionnalArgs.Add(arg);
    }
    #endregion
}
