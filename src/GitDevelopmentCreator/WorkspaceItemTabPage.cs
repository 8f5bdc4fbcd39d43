/*
 * A tab page for one workspace folder, titled with the folder's name, whose content, a
 * SingleWorkspaceUserControl, is created only when Inizialize is called. The constructor options
 * decide whether Inizialize prepares a new repository or loads existing ones. The control's
 * WorkspaceRemoved event is raised again with this tab as sender, and the subscription is dropped
 * when the tab is disposed.
 */
using GitElteraLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace GitDevelopmentCreator
{
	public class WorkspaceItemTabPage : TabPage
	{
		private readonly bool? useDefaultBranches;
		private string workspace;
		private string importRepoSettingsFileName;
		private bool isInitialized = false;
		private readonly bool isNew;
		/// <summary>
		/// Starts as true and is overwritten only when the constructor receives a non-null isCloud,
		/// so passing null means cloud.
		/// </summary>
		private readonly bool? isCloud = true;
		private ElteraApplication elteraApplication;
		private IContainer components = null;

		public event EventHandler<WorkspaceActionEventArgs> WorkspaceRemoved;
		public SingleWorkspaceUserControl SingleWorkspaceUserControl { get; private set; }
		/// <summary>
		/// Only stores state; the child control is built later by Inizialize.
		/// </summary>
		public WorkspaceItemTabPage(string workspace, ElteraApplication elteraApplication, bool isNew = false, bool? useDefaultBranches = null, bool? isCloud = null, string importRepoSettingsFileName = "")
		{
			InitializeComponent();
			Workspace = workspace;
			this.useDefaultBranches = useDefaultBranches;
			this.isNew = isNew;
			if (isCloud != null)
				this.isCloud = isCloud;

			this.elteraApplication = elteraApplication;

			Disposed += WorkspaceItemTabPage_Disposed;
			this.importRepoSettingsFileName = importRepoSettingsFileName;
		}

		/// <summary>
		/// Detaches from the child control's event and from this tab's own Disposed event.
		/// </summary>
		private void WorkspaceItemTabPage_Disposed(object sender, EventArgs e)
		{
			if (SingleWorkspaceUserControl != null)
				SingleWorkspaceUserControl.WorkspaceRemoved -= SingleWorkspaceUserControl_WorkspaceRemoved;
			Disposed -= WorkspaceItemTabPage_Disposed;
		}

		private void SingleWorkspaceUserControl_WorkspaceRemoved(object sender, WorkspaceActionEventArgs e)
		{
			WorkspaceRemoved?.Invoke(this, e);
		}

		public string Workspace
		{
			get { return workspace; }
			set 
			{
				workspace = value;
				DirectoryInfo di = new DirectoryInfo(value);
				// The tab text is the last path segment, for example "ws1" for "C:\Dev\ws1"; a
				// null or empty value throws from DirectoryInfo after the field has already been
				// set.
				Text = di.Name;
			}
		}

		/// <summary>
		/// Returns the result of preparing the repositories; once preparation has succeeded, later
		/// calls return false without rebuilding anything.
		/// </summary>
		public bool Inizialize()
		{
			if (isInitialized)
				return false;

			// Layout is suspended while the control is created, docked and added, and resumed once
			// at the end.
			SuspendLayout();
			SingleWorkspaceUserControl = new SingleWorkspaceUserControl(workspace, elteraApplication);
			SingleWorkspaceUserControl.WorkspaceRemoved += SingleWorkspaceUserControl_WorkspaceRemoved;
			SingleWorkspaceUserControl.Dock = DockStyle.Fill;
			// New workspaces go through PrepareNewRepository with the stored branch, cloud and
			// import options; existing ones go through PrepareRepositories.
			isInitialized = isNew ? SingleWorkspaceUserControl.PrepareNewRepository(workspace, useDefaultBranches, isCloud, importRepoSettingsFileName) : SingleWorkspaceUserControl.PrepareRepositories();
			Controls.Add(SingleWorkspaceUserControl);
			ResumeLayout();

			return isInitialized;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			SuspendLayout();
			// 
			// WorkspaceItem
			// 
			UseVisualStyleBackColor = false;
			BackColor = Color.White;
			Font = new Font("Roboto", 9F);
			Name = "WorkspaceItem";
			Size = new System.Drawing.Size(366, 36);
			ResumeLayout(false);
		}
	}
}
