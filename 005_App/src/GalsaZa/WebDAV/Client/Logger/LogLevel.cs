namespace GalsaZa.WebDAV.Client.Logger
{
    /// <summary>
    /// Level of a log message, from the most detailed to none. A logger set to a level writes the
    /// messages of that level and above.
    /// </summary>
    public enum LogLevel
    {
        All,
        Debug,
        Info,
        Warn,
        Error,
        Fatal,
        Off
    }
}
