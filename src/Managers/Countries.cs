using System.Collections.Generic;

namespace GitElteraLibrary.Managers
{
    /// <summary>
    /// The countries a subscription can be activated for: the text shown, then the ISO code, in the
    /// order of the text, as the sorted combos show them.
    /// </summary>
    public static class Countries
    {
        public static Dictionary<string, string> AllCountries()
        {
            return new Dictionary<string, string>
            {
                { "Austria", "AT" },
                { "Brazil", "BR" },
                { "Bulgaria", "BG" },
                { "France", "FR" },
                { "Germany", "DE" },
                { "Italy", "IT" },
                { "Poland", "PL" },
                { "Romania", "RO" },
                { "Spain", "ES" },
                { "Switzerland", "CH" },
                { "United Kingdom", "GB" },
                { "United States", "US" }
            };
        }
    }

    /// <summary>
    /// The database providers: the text shown, in its order, then the number the subscription
    /// token's "db" carries.
    /// </summary>
    public static class Providers
    {
        public static Dictionary<string, string> AllProviders()
        {
            return new Dictionary<string, string>
            {
                { "PostgreSQL", "2" },
                { "SQL Server", "1" }
            };
        }
    }
}
