/*
 * Marks a property with the command-line flag prefix, such as "-o:", that is used when building
 * argument strings.
 */
using System;

namespace GitElteraLibrary.Managers.MelsaviaCli.Model
{
    public class MelsaviaSettingsAttribute : Attribute
    {
        public string Command { get; }
        public MelsaviaSettingsAttribute(string command)
        {
            this.Command = command;
        }
    }
}
