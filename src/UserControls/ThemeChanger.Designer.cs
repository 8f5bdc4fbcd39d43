namespace GitElteraLibrary.UserControls
{
    partial class ThemeChanger
    {
        private System.ComponentModel.IContainer components = null;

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
            this.btnToggleTheme = new MaterialSkin.Controls.MaterialRaisedButton();
            this.btnChangeColorScheme = new GitDevelopmentCreator.MenuButton();
            this.SuspendLayout();
            // 
            // btnToggleTheme
            // 
            this.btnToggleTheme.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnToggleTheme.Depth = 0;
            this.btnToggleTheme.Icon = null;
            this.btnToggleTheme.Location = new System.Drawing.Point(0, 0);
            this.btnToggleTheme.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnToggleTheme.Name = "btnToggleTheme";
            this.btnToggleTheme.Primary = true;
            this.btnToggleTheme.Size = new System.Drawing.Size(156, 37);
            this.btnToggleTheme.TabIndex = 0;
            this.btnToggleTheme.Text = "Change Theme";
            this.btnToggleTheme.Click += new System.EventHandler(this.btnToggleTheme_Click);
            // 
            // btnChangeColorScheme
            // 
            this.btnChangeColorScheme.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnChangeColorScheme.Depth = 0;
            this.btnChangeColorScheme.Icon = null;
            this.btnChangeColorScheme.Location = new System.Drawing.Point(156, 0);
            this.btnChangeColorScheme.MouseState = MaterialSkin.MouseState.HOVER;
            this.btnChangeColorScheme.Name = "btnChangeColorScheme";
            this.btnChangeColorScheme.Primary = true;
            this.btnChangeColorScheme.Size = new System.Drawing.Size(213, 37);
            this.btnChangeColorScheme.TabIndex = 1;
            this.btnChangeColorScheme.Text = "Change color scheme";
            // 
            // ThemeChanger
            // 
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.btnToggleTheme);
            this.Controls.Add(this.btnChangeColorScheme);
            this.Name = "ThemeChanger";
            this.Size = new System.Drawing.Size(373, 41);
            this.ResumeLayout(false);

        }

        private GitDevelopmentCreator.MenuButton btnChangeColorScheme;
        private MaterialSkin.Controls.MaterialRaisedButton btnToggleTheme;
    }
}
