using System.Collections.Generic;

namespace GitElteraLibrary.Managers
{
    /// <summary>
    /// The countries a subscription can be activated for: the text shown, then the ISO code.
    /// </summary>
    public static class Countries
    {
        public static Dictionary<string, string> AllCountries()
        {
            return new Dictionary<string, string>
            {
                { "Italy", "IT" },
                { "Germany", "DE" },
                { "France", "FR" },
                { "Spain", "ES" },
                { "Switzerland", "CH" },
                { "Austria", "AT" },
                { "Romania", "RO" },
                { "Poland", "PL" },
                { "Bulgaria", "BG" },
                { "United Kingdom", "GB" },
                { "United States", "US" },
                { "Brazil", "BR" }
            };
        }
    }

    /// <summary>
    /// The database providers: the text shown, then the number the subscription token's "db" carries.
    /// </summary>
    public static class Providers
    {
        public static Dictionary<string, string> AllProviders()
        {
            return new Dictionary<string, string>
            {
                { "SQL Server", "1" },
                { "PostgreSQL", "2" }
            };
        }
    }
}
