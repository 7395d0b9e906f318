namespace NationalInstruments.Web.ServerConfiguration.Utility
{
    /// <summary>
    /// How the shell shows the window of what it opens (the shell's show values).
    /// </summary>
    internal enum ShellExecuteShow
    {
        Hide = 0,
        ShowNormal = 1,
        ShowMinimized = 2,
        ShowMaximized = 3,
        ShowNoActivate = 4,
        Show = 5,
        Minimize = 6,
        ShowMinNoActive = 7,
        ShowNA = 8,
        Restore = 9,
        ShowDefault = 10
    }
}
