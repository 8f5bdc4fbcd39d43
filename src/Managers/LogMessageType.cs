/*
 * Log message kinds; an unset value is None, the zero member.
 */
namespace GitElteraLibrary.Managers
{
    public enum LogMessageType
    {
        None,
        Info,
        Error,
        Warning,
        Information,
        Success,
        Ok,
        Simple
    }
}
