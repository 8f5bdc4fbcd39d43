/*
 * Holds an account name and token; Valid is true only when the token is non-empty.
 */
namespace GitElteraLibrary.Managers
{
    public class Credentials
    {
        public string AccountName { get; set; }
        public string JwtToken { get; set; }
        public bool Valid => !string.IsNullOrEmpty(JwtToken);
    }
}
