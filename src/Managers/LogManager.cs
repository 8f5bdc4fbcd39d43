/*
 * Raises a static event with a null sender for each message; when no view subscribes, messages are
 * simply dropped. The two helpers map a message type to the colour and font a view uses to draw
 * that message.
 */
using System;
using System.Drawing;

namespace GitElteraLibrary.Managers
{
    /// <summary>
    /// Hands every log message to the views listening on LogToOutput; each view keeps the messages
    /// of its own workspace.
    /// </summary>
    public static class LogManager
    {
        public static event EventHandler<LogMessageToOutputEventArgs> LogToOutput;

        public static void LogMessage(string text, string workspaceFolder, LogMessageType type = LogMessageType.None, string category = "")
        {
            // Category is set after construction; it stays empty when the caller gives none.
            LogToOutput?.Invoke(null, new LogMessageToOutputEventArgs(text, workspaceFolder, type) { Category = category });
        }

        public static Color GetColorFromMessageType(LogMessageType type)
        {
            switch (type)
            {
                case LogMessageType.Error:
                    return Color.Red;
                case LogMessageType.Warning:
                    return Color.Orange;
                case LogMessageType.Info:
                case LogMessageType.Information:
                    // Info and Information draw alike, as do Success and Ok below.
                    return Color.DodgerBlue;
                case LogMessageType.Success:
                case LogMessageType.Ok:
                    return Color.LimeGreen;
                // None and any other type fall back to gray.
                default:
                    return Color.Gray;
            }
        }

        public static Font GetFontFromMessageType(LogMessageType type, Font font)
        {
            bool bold = type == LogMessageType.Error || type == LogMessageType.Success || type == LogMessageType.Ok;
            // Bold types get a new Font on each call; other types get back the caller's own font
            // object.
            return bold ? new Font(font, FontStyle.Bold) : font;
        }
    }
}
