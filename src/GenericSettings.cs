/*
 * Holds static settings: connection values for a crypter service, readable only inside this
 * assembly, and a public SettingsManager field shared across the program.
 */
using GitElteraLibrary.Managers;

namespace GitElteraLibrary
{
    public class GenericSettings
	{
        public GenericSettings()
        {

        }
        internal static string CrypterUrl { get; } = "http://crypter.example/Crypter30/Crypter30.asmx";
		internal static string CrypterUser { get; set; } = "<crypter-user>";
		internal static string CrypterPassword { get; set; } = "<crypter-password>";
		internal static string CrypterSolutionaName { get; } = "MagoNet-Pro";
		public static SettingsManager SettingsManager;
    }
}
