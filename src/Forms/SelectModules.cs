/*
 * Shows a dialog listing the fragment XML files of each application folder in a workspace, one tab
 * per application, where the user picks the fragments and optional features to activate for one
 * subscription and saves them. The constructor builds the tabs from disk and binds the country and
 * provider lists. OnLoad then fetches the stored subscription through GwamManager and pre-checks
 * fragments, feature boxes, provider and country from its token. On validate, the checked fragment
 * names from all tabs are recorded in the shared activations list of
 * GenericSettings.SettingsManager, turned into a token by GenerateSubscriptionTokenMultiCountry,
 * and saved through GwamManager with the comma list of feature tags.
 */
using MaterialSkin.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using GitElteraLibrary.Managers;

namespace GitElteraLibrary.Forms
{
    public partial class SelectModules : MaterialForm
    {
        private string workspaceFolder;
        StringBuilder s = new StringBuilder();
        List<string> dic = new List<string>();
        SubscriptionInfo subscriptionInfo;
        InstanceInfo instanceInfo;
        /// <summary>
        /// CheckModules compares item text with these names exactly, case included, before enabling
        /// the matching feature box, so they must match the case labels in
        /// EnableConfigurableFunctionalities.
        /// </summary>
        List<string> configurable = new List<string> {"Auditing", "Security", "Visibility", "CGM" };
        /// <summary>
        /// Cleared by the first uncheck of a FULL item in Lv_ItemChecked and never set back, so
        /// only that first uncheck goes without a prompt for the life of the form.
        /// </summary>
        private bool firstTime = true;

        /// <summary>
        /// InitializeComponent must run before LoadModules, because LoadModules adds tabs to
        /// TabCntr. subscriptionInfo must be non-null here, since its Description and key are read
        /// at the end. A missing Applications folder or a malformed fragment XML file makes this
        /// constructor throw.
        /// </summary>
        public SelectModules(string workspaceFolder, SubscriptionInfo subscriptionInfo, InstanceInfo instanceInfo)
        {
            InitializeComponent();
            MateriaSkinFactory.AddFormToMaterial(this);
            this.workspaceFolder = workspaceFolder;
            this.subscriptionInfo = subscriptionInfo;
            this.instanceInfo = instanceInfo;
            LoadModules();

            // The items are unboxed as KeyValuePair<string, string> in btnValidate_Click, so Key
            // is the text shown and Value the code that is sent; SelectedValue picks the entry
            // whose Value is "IT".
            ComboBoxCountry.DataSource = new BindingSource(Countries.AllCountries(), null);
            ComboBoxCountry.ValueMember = "Value";
            ComboBoxCountry.DisplayMember = "Key";
            ComboBoxCountry.SelectedValue = "IT";//default value

            // The provider Value is a string, so LoadSubscriptionInfo turns the stored db integer
            // into text before matching it, for example db 1 becomes "1".
            CBProvider.DataSource = new BindingSource(Providers.AllProviders(), null);
            CBProvider.ValueMember = "Value";
            CBProvider.DisplayMember = "Key";
            CBProvider.SelectedValue = "1";//default value

            lblSubscription.Text = subscriptionInfo.Description + " - [ " + subscriptionInfo.SubscriptionKey + " ]";
        }

        /// <summary>
        /// Any exception from LoadSubscriptionInfo is dropped, so a failed lookup leaves the
        /// constructor defaults and the FULL items that LoadModules checked.
        /// </summary>
        protected override async void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                await LoadSubscriptionInfo();
            }
            catch { }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Pairs with AddFormToMaterial in the constructor.
            MateriaSkinFactory.RemoveFromMaterial(this);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private async void btnValidate_Click(object sender, EventArgs e)
        {
            try
            {
                bool isActive = false;//se nessun modulo è stato scelto per avere un'abilitazione mostro errore.
                // If nothing is selected, the unboxing throws and the catch at the end shows the
                // message in labelError.
                var selectedCountry = (KeyValuePair<string, string>)ComboBoxCountry.SelectedItem;
                string country = selectedCountry.Value;
                var selectedProvider = (KeyValuePair<string, string>)CBProvider.SelectedItem;
                string provider = selectedProvider.Value;
                // An empty country code falls back to IT.
                if (string.IsNullOrEmpty(country))
                {
                    country = "IT";//default country
                }
                List<String> fragments = new List<string>();
                foreach (TabPage tab in TabCntr.TabPages)
                {
                    // Each tab made by LoadModules holds exactly one ListView as its first
                    // control.
                    Control c = tab.Controls[0];
                    var list = c as ListView;
                    if (list != null)
                    {
                        foreach (ListViewItem item in list.Items)
                        {
                            // Items whose tag holds the FULL calType are forced on before reading,
                            // so they are always sent even if the user unchecked them. It also
                            // means isActive is true whenever any tab has such an item.
                            if ((int)item.Tag == (int)CalTypes.FULL)
                                item.Checked = true;

                            // isActive is set before the blank-name test, so a checked item with
                            // blank text still counts as a selection even though it adds no
                            // fragment.
                            if (item.Checked)
                            {
                                isActive = true;
                                string v = item.Text;
                                if (string.IsNullOrWhiteSpace(v))
                                    continue;
                                // Names are compared ignoring case, so "Core" in one tab and
                                // "core" in another yield one entry, keeping the spelling seen
                                // first.
                                if (!fragments.Contains(v, StringComparer.OrdinalIgnoreCase))
                                {
                                    fragments.Add(item.Text);
                                }
                            }
                        }
                    }
                    else
                        continue;
                }

                // The warning leaves the dialog open with nothing saved.
                if (!isActive)
                {
                    MessageBox.Show("È necessario selezionare dei moduli per avere un'attivazione valida.", "Warning", System.Windows.Forms.MessageBoxButtons.OK);
                    return;
                }

                // Keys match ignoring case, so an existing activation is updated in place rather
                // than a second one being added.
                if (ActivationsContains(subscriptionInfo.SubscriptionKey))
                {
                    //Se è già presente nelle attivazioni allora la sovrascrivo
                    SetActivation(subscriptionInfo.SubscriptionKey, fragments, country);
                }
                else
                {
                    AddActivation(subscriptionInfo.SubscriptionKey, fragments, country);
                }

                GenerateSubscriptionTokenMultiCountry generateSubscriptionTokenMultiCountry = new GenerateSubscriptionTokenMultiCountry(fragments);
                var subscriptionToken = generateSubscriptionTokenMultiCountry.GetJson2(workspaceFolder, subscriptionInfo.SubscriptionKey, country, provider);
                // Only boxes that are both checked and enabled are sent, in the order Auditing,
                // CGM, Security, Visibility.
                var companyInfo = GetConfigurableFunctionalities();

                // If saving fails, the error is shown and the dialog stays open; only success sets
                // DialogResult to OK, which closes it.
                var saved = await GwamManager.SaveSubscriptionToken(workspaceFolder, instanceInfo, subscriptionToken, subscriptionInfo.SubscriptionKey, companyInfo);
                if(!saved)
                {
                    labelError.Text = "Error saving the subscription token";
                    return;
                }
                labelError.Text = String.Empty;
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            catch (Exception exception)
            {
                labelError.Text = exception.Message;
            }
        }

        /// <summary>
        /// Joins the tags of checked and enabled boxes with commas; with Auditing and Security on
        /// it returns "AUDITINGENABLED,SECURITYENABLED", and with none it returns an empty string.
        /// </summary>
        string GetConfigurableFunctionalities()
        {
            string ret = "";
            List<CheckBox> l = new List<CheckBox>();
            l.Add(CkbAudt);
            l.Add(CkbCGM);
            l.Add(CkbSec); 
            l.Add(CkbVisi);
            foreach (CheckBox ck in l )
            {
                if (ck.Checked && ck.Enabled )
                {
                    if (ret.Length > 0)
                        ret += ",";

                    ret += ck.Tag as string;
                }
            }
            return ret;
        }

        /// <summary>
        /// Each box's tag is looked up as a case-sensitive substring of the list. Every box is set
        /// checked or unchecked, but Enabled is untouched, so a box checked here whose fragment was
        /// never checked stays disabled and GetConfigurableFunctionalities leaves it out. Null or
        /// empty input leaves the boxes as they are.
        /// </summary>
        void SetConfigurableFunctionalities(string ci)
        {
            if (string.IsNullOrEmpty(ci))   
                return;
            List<CheckBox> l = new List<CheckBox>();
            l.Add(CkbAudt);
            l.Add(CkbCGM);
            l.Add(CkbSec);
            l.Add(CkbVisi);
            foreach (var ck in l)
            {
                ck.Checked = ci.Contains(ck.Tag as string);
            }
        }
        /// <summary>
        /// Appends a new entry to the shared list; ActivationsContains is checked first, so a key
        /// is added only when no match exists.
        /// </summary>
        void AddActivation(string key, List<string> attivati, string country)
        {
            Activations t = new Activations(key, attivati, country);
            GenericSettings.SettingsManager.MyActivations.Add(t);
        }

        /// <summary>
        /// Only application folders that contain an Application.config file and a Fragments
        /// subfolder become tabs, with one list item per XML file in that subfolder.
        /// </summary>
        private void LoadModules()
        {
            List<string> tabNames = new List<string>();
            foreach (string applicationFolder in Directory.GetDirectories(workspaceFolder + @"\Standard\Applications\"))
            {
                if (Directory.GetFiles(applicationFolder, "Application.config").Length == 0)
                    continue;

                DirectoryInfo di = new DirectoryInfo(Path.Combine(applicationFolder, "Fragments"));
                if (!di.Exists)
                    continue;

                string[] fli = Directory.GetFiles(di.FullName, "*.xml");

                string tabName = Path.GetFileNameWithoutExtension(applicationFolder);
                TabPage tabPage = new TabPage(tabName);
                TabCntr.TabPages.Add(tabPage);
                tabNames.Add(tabName);

                ListView lv = new ListView();
                lv.CheckBoxes = true;
                lv.MultiSelect = false;
                lv.GridLines = true;
                lv.View = System.Windows.Forms.View.List;
                // The Fragments folder path is kept on the list so OpenItem_Click can open it when
                // no item is selected.
                lv.Tag = di.FullName;
                lv.FullRowSelect = true;

                ContextMenu cm = new ContextMenu();
                MenuItem mi = new MenuItem("Open");
                cm.MenuItems.Add(mi);
                mi.Click += OpenItem_Click;
                lv.ContextMenu = cm;

                foreach (string fragmentConfigFile in fli)
                {
                    CalTypes caltype = CalTypes.NONE;
                    string fragmentName = Path.GetFileNameWithoutExtension(fragmentConfigFile);
                    if (File.Exists(fragmentConfigFile))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(fragmentConfigFile);
                        // A missing or unparsable calType gives NONE, and Enum.TryParse here
                        // matches case-sensitively.
                        var tmp = doc.SelectSingleNode("/Applications/@calType");
                        if (tmp != null)
                        {
                            if (!Enum.TryParse(tmp.Value, out caltype))
                                caltype = CalTypes.NONE;
                        }

                        // A mode of "base", in any case, makes the item FULL whatever its calType
                        // says.
                        var tmp2 = doc.SelectSingleNode("/Applications/@mode");
                        var val = tmp2?.Value;
                        if (string.Compare(val, "base", true) == 0)
                        {
                            caltype = CalTypes.FULL;
                        }

                        ListViewItem item = new ListViewItem(fragmentName);
                        item.ToolTipText = fragmentConfigFile;
                        // The Tag holds the calType as an int, and other code tests it with
                        // (int)item.Tag == (int)CalTypes.FULL.
                        item.Tag = (int)caltype;
                        lv.Items.Add(item);

                        // These checks happen before Lv_ItemChecked is attached, so building the
                        // list neither prompts nor enables feature boxes.
                        if (caltype == CalTypes.FULL)
                        {
                            item.Checked = true;
                        }
                    }
                }
                tabPage.Controls.Add(lv);
                lv.Dock = DockStyle.Fill;

                // Attached last so the checks made while filling the list raise no events.
                lv.ItemChecked += Lv_ItemChecked;
            }
        }

        /// <summary>
        /// Runs on every check change, including those made by UnCheckAll, CheckModules and the
        /// forced check in btnValidate_Click. Feature enabling runs on unchecks too, so a feature
        /// box is enabled once its fragment changes state in either direction and is never disabled
        /// again.
        /// </summary>
        private void Lv_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if(!e.Item.Checked)
            {
                if((int)e.Item.Tag == (int)CalTypes.FULL)
                {
                    // The first uncheck of a FULL item passes silently and every later one
                    // prompts.
                    if(!firstTime)
                        MessageBox.Show("Perchè vuoi togliere il fragment SERVER?");
                    firstTime = false;
                }
            }
            EnableConfigurableFunctionalities(e.Item.Text);
        }

        /// <summary>
        /// Matching is exact and case-sensitive; any other fragment name leaves all four boxes as
        /// they are.
        /// </summary>
        private void EnableConfigurableFunctionalities(string val)
        {
            switch (val)
            {
                case "Security":
                    CkbSec.Enabled = true;
                    break;
                case "Auditing":
                    CkbAudt.Enabled = true;
                    break;
                case "Visibility":
                    CkbVisi.Enabled = true;
                    break;
                case "CGM":
                    CkbCGM.Enabled = true;
                    break;
                default:
                    return;
            }
        }
        /// <summary>
        /// Opens the right-clicked list's selected fragment file, whose path is in its tooltip,
        /// through the shell's OPEN verb, so the program tied to the file type handles it. With
        /// nothing selected it opens the list's Fragments folder instead.
        /// </summary>
        private void OpenItem_Click(object sender, EventArgs e)
        {
            ListView lv = (ListView)((sender as MenuItem).Parent as ContextMenu).SourceControl;
            if (lv == null)
            {
                return;
            }

            string fn = null;
            if (lv.SelectedItems.Count == 0)
            {
                fn = lv.Tag as string;
            }
            else
            {
                fn = lv.SelectedItems[0].ToolTipText;
            }

            if (string.IsNullOrEmpty(fn))
                return;

            ProcessStartInfo psi = new ProcessStartInfo(fn);
            psi.Arguments = Path.GetFileName(fn);
            psi.UseShellExecute = true;
            psi.WorkingDirectory = Path.GetDirectoryName(fn);
            psi.FileName = fn;
            psi.Verb = "OPEN";
            Process.Start(psi);
        }

        /// <summary>
        /// Used when no stored subscription data exists, leaving only FULL items checked; each
        /// change raises Lv_ItemChecked.
        /// </summary>
        void UnCheckAll()
        {
            foreach (TabPage tab in TabCntr.TabPages)
            {
                Control c = tab.Controls[0];
                var list = c as ListView;
                if (list != null)
                {
                    foreach (ListViewItem item in list.Items)
                    {
                        // Everything is cleared except FULL items, which stay checked.
                        item.Checked = (int)item.Tag == (int)CalTypes.FULL;
                    }
                }
            }
        }

        void CheckModules(List<string> fragments, List<int> caltypes )
        {
            foreach (TabPage tab in TabCntr.TabPages)
            {
                Control c = tab.Controls[0];
                var list = c as ListView;
                if (list != null)
                {
                    foreach (ListViewItem item in list.Items)
                    {
                        string tmp = item.Text;
                        // Fragments match ignoring case, and FULL items always stay checked. The
                        // feature names must match exactly, as in the switch.
                        item.Checked = fragments.Contains(tmp, StringComparer.OrdinalIgnoreCase) || (int)item.Tag == (int)CalTypes.FULL;
                        // Items that were already checked raise no ItemChecked event when set
                        // again, so the feature box is enabled here directly.
                        if (item.Checked && configurable.Contains(tmp) )
                        {
                            EnableConfigurableFunctionalities(tmp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A linear scan of the shared activations list, comparing keys ignoring case.
        /// </summary>
        bool ActivationsContains(string key)
        {
            foreach (Activations elem in GenericSettings.SettingsManager.MyActivations)
            {
                if (string.Compare(elem.SubscriptionKey, key, true) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Every entry whose key matches ignoring case is updated, not only the first.
        /// </summary>
        void SetActivation(string key, List<string> modules, string country)
        {
            foreach (Activations elem in GenericSettings.SettingsManager.MyActivations)
            {
                if (string.Compare(elem.SubscriptionKey, key, true) == 0)
                {
                    elem.Country = country;
                    elem.Modules = modules;
                }
            }
        }

        /// <summary>
        /// Reads the stored token, whose shape is SubscriptionToken holding
        /// modules.module[].fragment, caltypes[].calType, db and country, and sets the checks and
        /// combos from it. Exceptions are caught by OnLoad.
        /// </summary>
        private async Task LoadSubscriptionInfo()
        {
            if(subscriptionInfo == null)
            {
                UnCheckAll();
                return;
            }
            List<string> fragments = new List<string>();
            List<int> caltypes = new List<int>();

            var info = await GwamManager.GetSubscription(workspaceFolder, subscriptionInfo.SubscriptionKey);
            // With no stored subscription or no token, only FULL items stay checked and the
            // constructor's combo defaults remain.
            if (info == null || info["SubscriptionToken"]==null )
            {
                UnCheckAll();
                return;
            }

            var token = info["SubscriptionToken"];
            var jmodule = token["modules"];
            var jcaltypes = token["caltypes"];
            var iprovider = token["db"].Value<int>();
            var provider = iprovider.ToString();
            var country = token["country"].Value<string>();
            foreach (JToken item in jcaltypes)
            {
                caltypes.Add(item["calType"].Value<int>());
            }

            foreach (JToken item in jmodule["module"])
            {
                string fragment = item["fragment"]?.Value<string>();
                if(!fragments.Contains(fragment, StringComparer.OrdinalIgnoreCase))
                    fragments.Add(fragment);
            }

            // When the token lists no fragments, the checks set by LoadModules are left as they
            // are.
            if (fragments.Count > 0)
            {
                CheckModules(fragments, caltypes);
            }

            // CompanyInfo holds the comma list of feature tags.
            var companyInfo = info["CompanyInfo"].ToString();
            SetConfigurableFunctionalities(companyInfo);

            // Matches on the Value text; if no entry matches, the default "1" chosen in the
            // constructor stays selected.
            foreach (KeyValuePair<string, string> itemPro in CBProvider.Items)
            {
                if(itemPro.Value== provider)
                {
                    CBProvider.SelectedIndex = CBProvider.Items.IndexOf(itemPro);
                }
            }
            // Selects by Value code; this runs last, after the fragment and feature checks.
            ComboBoxCountry.SelectedValue = country;
        }
    }
}
