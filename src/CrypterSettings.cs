/*
 * Holds static connection settings for a remote service: a fixed endpoint address and solution
 * name, plus a user and password that other code may reassign.
 */
namespace GitElteraLibrary
{
    public class CrypterSettings
    {
        internal static string CrypterUrl { get; } = "http://crypter.example/Crypter30/Crypter30.asmx";
        internal static string CrypterUser { get; set; } = "<crypter-user>";
        internal static string CrypterPassword { get; set; } = "<crypter-password>";
        internal static string CrypterSolutionaName { get; } = "MagoNet-Pro";
    }
}
