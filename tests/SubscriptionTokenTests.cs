/*
 * Tests for GenerateSubscriptionTokenMultiCountry.GetJson2, which reads fragment XML under
 * workspace/Standard/Applications/<application>/Fragments and builds a JSON token for a
 * subscription key, country and database number. Each test writes its own fragments into a new
 * folder, then checks which fragment names, cal types and header fields the token holds.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GitElteraLibrary.Managers;
using Newtonsoft.Json.Linq;
using Xunit;

namespace GitDevelopmentCreator.Tests
{
    public class SubscriptionTokenTests
    {
        public SubscriptionTokenTests()
        {
            TestEnvironment.Init();
        }

        /// <summary>
        /// Fragment files are named after the fragment, e.g.
        /// Standard/Applications/ERP/Fragments/Sales.xml.
        /// </summary>
        static void WriteFragment(string workspace, string application, string fragment, string xml)
        {
            string folder = Path.Combine(workspace, "Standard", "Applications", application, "Fragments");
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, fragment + ".xml"), xml);
        }

        /// <summary>
        /// Reads token.modules.module[].fragment; indexing is direct, so a token without that path
        /// makes this throw instead of returning an empty list.
        /// </summary>
        static List<string> Fragments(JObject token)
        {
            return token["modules"]["module"].Select(m => (string)m["fragment"]).ToList();
        }

        [Fact]
        public void AllowAndDenyListsDecideWhichFragmentsACountryGets()
        {
            string workspace = TestEnvironment.NewFolder("token");
            // Sales allows only IT and DE, Payroll is denied to IT, and Common has no country
            // rule.
            WriteFragment(workspace, "ERP", "Sales", "<Applications calType=\"FULL\"><Application name=\"ERP\"><Module name=\"Sales\"><Allow iso=\"IT,DE\"/></Module></Application></Applications>");
            WriteFragment(workspace, "ERP", "Payroll", "<Applications calType=\"FULL\"><Application name=\"ERP\"><Functionality name=\"Payroll\"><Deny iso=\"IT\"/></Functionality></Application></Applications>");
            WriteFragment(workspace, "ERP", "Common", "<Applications calType=\"FULL\"><Application name=\"ERP\"><Module name=\"Common\"/></Application></Applications>");
            // The requested names differ in case from the fragment names, so matching must ignore
            // case.
            var modules = new List<string> { "sales", "PAYROLL", "Common" };

            var italy = JObject.Parse(new GenerateSubscriptionTokenMultiCountry(modules).GetJson2(workspace, "SUB1", "IT", "1"));
            var france = JObject.Parse(new GenerateSubscriptionTokenMultiCountry(modules).GetJson2(workspace, "SUB1", "FR", "1"));

            // Italy gets Common and Sales but not Payroll; France gets Common and Payroll but not
            // Sales.
            Assert.Equal(new[] { "Common", "Sales" }, Fragments(italy).OrderBy(f => f));
            Assert.Equal(new[] { "Common", "Payroll" }, Fragments(france).OrderBy(f => f));
            Assert.Equal("SUB1", (string)italy["subscriptionKey"]);
            Assert.Equal("IT", (string)italy["country"]);
            // The database number is passed as the string "1" and must come back as a JSON number.
            Assert.Equal(1, (int)italy["db"]);
        }

        [Fact]
        public void BaseModeGivesCalTypeOneAndOtherwiseTheNamedCalType()
        {
            string workspace = TestEnvironment.NewFolder("token");
            // Base is in base mode with WMRC, Retail declares WMRC, and NoCal declares no cal
            // type.
            WriteFragment(workspace, "ERP", "Base", "<Applications mode=\"base\" calType=\"WMRC\"><Application name=\"ERP\"><Module name=\"Base\"/></Application></Applications>");
            WriteFragment(workspace, "ERP", "Retail", "<Applications calType=\"WMRC\"><Application name=\"ERP\"><Module name=\"Retail\"/></Application></Applications>");
            WriteFragment(workspace, "ERP", "NoCal", "<Applications><Application name=\"ERP\"><Module name=\"NoCal\"/></Application></Applications>");

            string json = new GenerateSubscriptionTokenMultiCountry(new List<string> { "Base", "Retail", "NoCal" }).GetJson2(workspace, "K", "IT", "2");
            var token = JObject.Parse(json);

            // Checks the raw text for a trailing comma before a closing bracket, which would still
            // be invalid JSON.
            Assert.DoesNotContain(",]", json);

            var calTypes = token["caltypes"].Select(c => (int)c["calType"]).OrderBy(c => c).ToList();
            // Three fragments must yield exactly two entries, FULL and WMRC, each once, compared
            // after sorting by numeric value.
            Assert.Equal(new[] { (int)CalTypes.FULL, (int)CalTypes.WMRC }, calTypes);
            // Each cal type entry carries an nrCal of 999.
            Assert.All(token["caltypes"], c => Assert.Equal(999, (int)c["nrCal"]));
        }

        [Fact]
        public void EachDocumentHoldsOnlyItsOwnEntriesAndMayHaveNoModule()
        {
            string workspace = TestEnvironment.NewFolder("token");
            WriteFragment(workspace, "ERP", "Sales", "<Applications calType=\"FULL\"><Application name=\"ERP\"><Module name=\"Sales\"><Allow iso=\"IT\"/></Module></Application></Applications>");
            var generator = new GenerateSubscriptionTokenMultiCountry(new List<string> { "Sales" });

            string first = generator.GetJson2(workspace, "K", "IT", "1");
            // Calling twice with the same input gives identical text, so nothing from the first
            // call builds up in the generator.
            Assert.Equal(first, generator.GetJson2(workspace, "K", "IT", "1"));

            var france = JObject.Parse(generator.GetJson2(workspace, "K", "FR", "1"));
            // Sales is allowed only for IT, so France gets a token whose module list exists but is
            // empty.
            Assert.Empty(Fragments(france));
        }

        [Fact]
        public void AFragmentListedByTwoApplicationsIsSentOnce()
        {
            string workspace = TestEnvironment.NewFolder("token");
            string xml = "<Applications calType=\"FULL\"><Application name=\"ERP\"><Module name=\"Sales\"/><Functionality name=\"Orders\"/></Application></Applications>";
            WriteFragment(workspace, "ERP", "Sales", xml);
            // The same fragment name under two applications must appear once in the token, not
            // once per application.
            WriteFragment(workspace, "CRM", "Sales", xml);

            var token = JObject.Parse(new GenerateSubscriptionTokenMultiCountry(new List<string> { "Sales" }).GetJson2(workspace, "K", "IT", "1"));

            Assert.Equal(new[] { "Sales" }, Fragments(token));
        }
    }
}
