/*
 * Plain data holder that pairs a subscription key and a country with a list of module names. The
 * parameterless constructor leaves all three fields null.
 */
using System.Collections.Generic;

namespace GitElteraLibrary.Managers
{
    public class Activations
    {
        public string SubscriptionKey;
        public string Country;
        public List<string> Modules;

        public Activations(string subKey, List<string> modules, string country)
        {
            SubscriptionKey = subKey;
            Country = country;
            Modules = modules;
        }

        public Activations() { }
    }
}
