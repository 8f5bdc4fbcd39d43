/*
 * Binds an IMelsaviaNugetSettings object to the NuGet options panel and keeps the two in step.
 * Init copies the settings into the controls, and each control's event handler writes the edited
 * value back and raises MelsaviaNugetSettingsChanged. The two version text boxes are written only
 * when validation runs as focus leaves them. If the settings setter throws ArgumentException,
 * focus stays in the box and an error icon shows until a later validation succeeds.
 */
using GitDevelopmentCreator;
using GitElteraLibrary.Managers;
using GitElteraLibrary.Managers.MelsaviaCli.Interfaces;
using MaterialSkin.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace GitElteraLibrary.UserControls
{
    public partial class NugetPackageUserControl : UserControl
    {
        public IMelsaviaNugetSettings MelsaviaNugetSettings { get; set; }
        public event EventHandler<EventArgs> MelsaviaNugetSettingsChanged;

        /// <summary>
        /// One entry per VersionIncrementType value, with Id holding the value and Name its
        /// ToString text. Because ValueMember is Id, the combo box's SelectedValue is the enum
        /// value itself.
        /// </summary>
        List<VersionIncrementTypeDataSource> VersioningDataSource = Enum.GetValues(typeof(VersionIncrementType)).Cast<VersionIncrementType>().Select(x => new VersionIncrementTypeDataSource() { Id = x, Name = x.ToString() }).ToList();
        public NugetPackageUserControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// MelsaviaNugetSettings must be assigned before this is called. Setting a checkbox to a
        /// value other than its current one raises CheckedChanged, which writes the value back and
        /// raises MelsaviaNugetSettingsChanged here too.
        /// </summary>
        public void Init()
        {
            checkBoxGenerateLocalNuget.Checked = this.MelsaviaNugetSettings.GenerateLocalNuget;
            textBoxLocalNugetOutput.Text = this.MelsaviaNugetSettings.LocalNugetOutputFolder;
            textBoxLocalNugetVersion.Text = this.MelsaviaNugetSettings.LocalNugetVersion;
            textBoxNugetVersionInizialize.Text = this.MelsaviaNugetSettings.PublishNugetInizializeVersion;
            // Read into a local before the combo box is bound, because setting DataSource can
            // select the first item and raise SelectedValueChanged. That handler writes that item
            // back into the settings, so reading afterwards could return the first enum value
            // instead of the saved one.
            VersionIncrementType incrementType = MelsaviaNugetSettings.PublishNugetVersionIncrementType;
            checkBoxPublishNuget.Checked = this.MelsaviaNugetSettings.PublishNugetOnServer;

            // ValueMember is set after DataSource, so the SelectedValue assignment below is what
            // restores the saved increment type.
            comboBoxVersioningIncrement.DataSource = VersioningDataSource;
            comboBoxVersioningIncrement.ValueMember = "Id";
            comboBoxVersioningIncrement.DisplayMember = "Name";
            comboBoxVersioningIncrement.SelectedValue = incrementType;
        }


        private void textBoxLocalNugetVersion_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // The settings setter is what checks the text. Raising the event inside the try
                // means listeners are notified only when the value was accepted.
                this.MelsaviaNugetSettings.LocalNugetVersion = textBoxLocalNugetVersion.Text;
                this.MelsaviaNugetSettingsChanged?.Invoke(this, new EventArgs());
            }
            catch (ArgumentException ex)
            {
                // Cancelling keeps focus in the text box, so the user cannot leave it while the
                // value is rejected.
                e.Cancel = true;
                errorProviderLocalNugetVersion.SetError(textBoxLocalNugetVersion, ex.Message);
            }
        }

        private void checkBoxGenerateLocalNuget_CheckedChanged(object sender, EventArgs e)
        {
            // Also runs during Init when the loaded value differs from the designer default, so
            // listeners can get a change event at load time.
            this.MelsaviaNugetSettings.GenerateLocalNuget = checkBoxGenerateLocalNuget.Checked;
            this.MelsaviaNugetSettingsChanged?.Invoke(this, new EventArgs());
        }

        private void checkBoxPublishNuget_CheckedChanged(object sender, EventArgs e)
        {
            this.MelsaviaNugetSettings.PublishNugetOnServer = checkBoxPublishNuget.Checked;
            this.MelsaviaNugetSettingsChanged?.Invoke(this, new EventArgs());
        }

        private void textBoxNugetVersionInizialize_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                this.MelsaviaNugetSettings.PublishNugetInizializeVersion = textBoxNugetVersionInizialize.Text;
                this.MelsaviaNugetSettingsChanged?.Invoke(this, new EventArgs());
            }
            catch (ArgumentException ex)
            {
                e.Cancel = true;
                errorProviderPublishNugetVersionInizialize.SetError(textBoxNugetVersionInizialize, ex.Message);
            }
        }

        /// <summary>
        /// Validated follows only a Validating that was not cancelled, so this clears the error
        /// left by an earlier failed attempt.
        /// </summary>
        private void textBoxLocalNugetVersion_Validated(object sender, EventArgs e)
        {
            errorProviderLocalNugetVersion.SetError(textBoxLocalNugetVersion, null);
        }

        private void textBoxNugetVersionInizialize_Validated(object sender, EventArgs e)
        {
            errorProviderPublishNugetVersionInizialize.SetError(textBoxNugetVersionInizialize, null);

        }

        private void comboBoxVersioningIncrement_SelectedValueChanged(object sender, EventArgs e)
        {
            // Reads Id from the bound item rather than SelectedValue, so the stored value is
            // always a VersionIncrementType.
            this.MelsaviaNugetSettings.PublishNugetVersionIncrementType = ((VersionIncrementTypeDataSource)comboBoxVersioningIncrement.SelectedItem).Id;
            this.MelsaviaNugetSettingsChanged?.Invoke(this, new EventArgs());
        }

        private void menuButtonLocalNugetOutput_Click(object sender, EventArgs e)
        {
            // The output text box is disabled, so this dialog is the only way the user can set the
            // folder. Cancelling the dialog leaves both the text box and the settings unchanged.
            if(folderBrowserDialog1.ShowDialog() == DialogResult.OK)
            {
                textBoxLocalNugetOutput.Text = folderBrowserDialog1.SelectedPath;
                this.MelsaviaNugetSettings.LocalNugetOutputFolder = textBoxLocalNugetOutput.Text;
                this.MelsaviaNugetSettingsChanged?.Invoke(this, new EventArgs());
            }
        }

        /// <summary>
        /// Row type for the combo box data source. The Id and Name property names must match the
        /// ValueMember and DisplayMember strings set in Init.
        /// </summary>
        private class VersionIncrementTypeDataSource
        {
            public VersionIncrementType Id { get; set; }
            public string Name { get; set; }
        }
    }
}
