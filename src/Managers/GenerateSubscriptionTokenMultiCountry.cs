/*
 * Builds a JSON subscription document. It lists the fragments to activate for one country and the
 * calendar types those fragments require. GetJson2 scans the Fragments XML files of every folder
 * under Standard\Applications and keeps only files named in the constructor's list.
 * ManageFunctionality and GetFragment then apply each element's Allow/Deny country rule and add
 * each fragment name once. ManageCalType collects one calType entry per matching file. The
 * builders are instance fields, so GetJson2 resets them on every call, and one instance should not
 * run two calls at the same time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;

namespace GitElteraLibrary.Managers
{
    public class GenerateSubscriptionTokenMultiCountry
    {
        /// <summary>
        /// Names are matched case-insensitively against XML file names without their extension.
        /// </summary>
        List<string> Modulidaattivare = new List<string>();

        public GenerateSubscriptionTokenMultiCountry(List<string> modulidaattivare)
        {
            this.Modulidaattivare = modulidaattivare;
        }

        StringBuilder globalJson = new StringBuilder();
        List<string> modulesDictionaryFull = new List<string>();
        List<string> addedFrag = new List<string>();

        StringBuilder caldefinition = new StringBuilder();
        /// <summary>
        /// The doubled braces are literal braces in string.Format, so a value of 1 yields
        /// {"calType":1,"nrCal":999}, including a trailing comma that is trimmed later.
        /// </summary>
        string calt = "{{\"calType\":{0},\"nrCal\":999}},";

        public string GetJson2(string workspacefolder, string key, string country, string dbprovider)
        {
            string appFolder = workspacefolder + @"\Standard\Applications\";
            // Reset per call so a fragment is emitted at most once per generated document, even if
            // several applications list it, and each document holds only its own entries.
            addedFrag = new List<string>();
            globalJson = new StringBuilder();
            caldefinition = new StringBuilder();

            // Directory.GetDirectories throws when Standard\Applications does not exist under the
            // workspace.
            foreach (var appFolderDir in Directory.GetDirectories(appFolder))
            {
                DirectoryInfo dirInfo = new DirectoryInfo(Path.Combine(appFolderDir, "Fragments"));

                if (dirInfo.Exists)
                {
                    var files = Directory.GetFiles(dirInfo.FullName, "*.xml");
                    modulesDictionaryFull.Clear();

                    foreach (var file in files)
                    {
                        var fragmentName = Path.GetFileNameWithoutExtension(file);

                        if (Modulidaattivare.Contains(fragmentName, StringComparer.OrdinalIgnoreCase) && File.Exists(file))
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(file);

                            bool isbasemode;

                            // Every Module and Functionality element goes through the same rule
                            // check. Because GetFragment records each fragment name once, the
                            // first element that passes adds the fragment and later ones add
                            // nothing.
                            foreach (XmlNode app in doc.SelectNodes("//Application"))
                            {
                                if (app is XmlElement xe)
                                {
                                    var appName = xe.GetAttribute("name");

                                    foreach (XmlNode module in app.SelectNodes("Module"))
                                        ManageFunctionality(module, appName, fragmentName, country);

                                    foreach (XmlNode fun in app.SelectNodes("Functionality"))
                                        ManageFunctionality(fun, appName, fragmentName, country);
                                }
                            }

                            var mode = doc.SelectSingleNode("/Applications/@mode")?.Value;
                            // A missing mode attribute gives null, which does not equal "base", so
                            // the file is treated as not base.
                            isbasemode = string.Compare(mode, "base", true) == 0;

                            // Only the side effect on caldefinition matters here; the return value
                            // is not used.
                            ManageCalType(doc.SelectSingleNode("/Applications/@calType"), isbasemode);
                        }
                    }
                }
            }
            // Drops the trailing comma left by the last fragment entry. If no fragment was added
            // the builder is empty and the module list stays empty.
            if (globalJson.Length > 0)
                globalJson = globalJson.Remove(globalJson.Length - 1, 1);

            // Key, country and dbprovider are inserted without escaping; dbprovider goes in
            // unquoted, so it must already be a JSON value such as a number. The calType entries
            // lose their trailing comma here.
            return @"{""products"":[{""id"":""MC"",""name"":""MC"",""tag"":""polpo""}],""modules"":{""module"":[" + globalJson.ToString() + @"]},""subscriptionKey"":""" + key + @""",""db"":" + dbprovider + @",""country"":""" + country + @""",""mode"":0,""caltypes"":[" + caldefinition.ToString().TrimEnd(',') + @"],""industryVersion"":""0"",""industryCode"":""DVLP"",""industryName"":""DEVELOPMENT"",""edition"":""pro""}";
        }

        /// <summary>
        /// Files in base mode always contribute calType 1. Other files contribute only when the
        /// calType attribute is present and non-empty. Every matching file appends an entry, so
        /// repeated types appear repeatedly.
        /// </summary>
        private string ManageCalType(XmlNode calTypeAttribute, bool full)
        {
            if (!full && calTypeAttribute == null)
            {
                return string.Empty;
            }

            string calType = full ? "1" : calTypeAttribute.Value;

            if (string.IsNullOrEmpty(calType))
            {
                return string.Empty;
            }

            CalTypes c = CalTypes.NONE;
            // TryParse accepts an enum name (case-sensitive) or a number. When parsing fails, c is
            // reset to the enum's default, 0, and that value is appended.
            Enum.TryParse(calType, out c);
            caldefinition.Append(string.Format(calt, (int)c));
            string s = caldefinition.ToString();
            // Returns the whole accumulated list without its final comma, not just the entry just
            // added.
            return s.Remove(s.Length - 1, 1);
        }

        /// <summary>
        /// Elements with no name attribute are skipped. Only the first Allow child is checked, and
        /// Deny is looked at only when there is no Allow. With neither, isAllowed stays null and
        /// the fragment is added for any country.
        /// </summary>
        private void ManageFunctionality(XmlNode fun, string appName, string fragmentName, string country)
        {
            if (!(fun is XmlElement xe))
                return;

            var functionalityName = xe.GetAttribute("name");

            if (string.IsNullOrEmpty(functionalityName))
                return;

            bool? isAllowed = null;

            var countryRule = xe.SelectSingleNode("Allow");
            if (countryRule != null)
            {
                isAllowed = true;
            }
            else
            {
                countryRule = xe.SelectSingleNode("Deny");
                if (countryRule != null)
                {
                    isAllowed = false;
                }
            }

            var isoAttribute = countryRule?.SelectSingleNode("@iso")?.Value;
            List<string> isolist = new List<string>();

            if (!string.IsNullOrEmpty(isoAttribute))
            {
                // The iso list is split on commas and each entry trimmed, so "IT, DE" yields "DE".
                isolist = isoAttribute.Split(',').Select(iso => iso.Trim()).ToList();
            }

            globalJson.Append(GetFragment(isAllowed, isolist, fragmentName, country));
        }

        /// <summary>
        /// For an Allow rule, the country must be in the iso list. For example, iso "IT,DE" with
        /// country "FR" gives an empty result, and an Allow with no iso excludes every country. For
        /// a Deny rule, the country must not be in the list. A rejected fragment is not recorded,
        /// so a later element of the same fragment can still add it.
        /// </summary>
        public string GetFragment(bool? allowCountry, List<string> isolist, string fragmentName, string country)
        {
            //se il modulo e' gia stato inserito non lo restituisco
            if (addedFrag.Contains(fragmentName, StringComparer.InvariantCultureIgnoreCase))
                return string.Empty;

            if (allowCountry != null && ((allowCountry == true && !isolist.Contains(country, StringComparer.OrdinalIgnoreCase)) || (allowCountry == false && isolist.Contains(country, StringComparer.OrdinalIgnoreCase))))
            {
                return string.Empty;
            }

            addedFrag.Add(fragmentName);
            // The trailing comma separates entries; GetJson2 removes the last one.
            return "{\"fragment\":\"" + fragmentName + "\"},";
        }
    }
}
