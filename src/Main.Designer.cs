namespace Darkest_Hour_Launcher
{
    partial class Main
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
            this.pictureLogo = new System.Windows.Forms.PictureBox();
            this.Panel = new System.Windows.Forms.Panel();
            this.groupVersion = new System.Windows.Forms.GroupBox();
            this.buttonUpdate = new System.Windows.Forms.Button();
            this.labelLatVer = new System.Windows.Forms.Label();
            this.labelCurVer = new System.Windows.Forms.Label();
            this.labelLatestGameVersion = new System.Windows.Forms.Label();
            this.labelCurrentGameVersion = new System.Windows.Forms.Label();
            this.groupSettings = new System.Windows.Forms.GroupBox();
            this.checkSounds = new System.Windows.Forms.CheckBox();
            this.checkMusic = new System.Windows.Forms.CheckBox();
            this.labelLanguage = new System.Windows.Forms.Label();
            this.comboLanguage = new System.Windows.Forms.ComboBox();
            this.groupDisplay = new System.Windows.Forms.GroupBox();
            this.labelDesktop16bpp = new System.Windows.Forms.Label();
            this.labelX = new System.Windows.Forms.Label();
            this.labelResolution2 = new System.Windows.Forms.Label();
            this.checkCountrySpecificModels = new System.Windows.Forms.CheckBox();
            this.checkSprites = new System.Windows.Forms.CheckBox();
            this.checkPlayMovie = new System.Windows.Forms.CheckBox();
            this.radioWindowed = new System.Windows.Forms.RadioButton();
            this.radioFullscreen = new System.Windows.Forms.RadioButton();
            this.updownWidth = new System.Windows.Forms.NumericUpDown();
            this.updownHeight = new System.Windows.Forms.NumericUpDown();
            this.labelResolution = new System.Windows.Forms.Label();
            this.comboResolution = new System.Windows.Forms.ComboBox();
            this.groupLinks = new System.Windows.Forms.GroupBox();
            this.htmlLinks = new System.Windows.Forms.WebBrowser();
            this.groupMod = new System.Windows.Forms.GroupBox();
            this.comboMod = new System.Windows.Forms.ComboBox();
            this.pictureModIcon = new System.Windows.Forms.PictureBox();
            this.buttonLaunch = new System.Windows.Forms.Button();
            this.buttonDefault = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).BeginInit();
            this.Panel.SuspendLayout();
            this.groupVersion.SuspendLayout();
            this.groupSettings.SuspendLayout();
            this.groupDisplay.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updownWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.updownHeight)).BeginInit();
            this.groupLinks.SuspendLayout();
            this.groupMod.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureModIcon)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureLogo
            // 
            this.pictureLogo.Dock = System.Windows.Forms.DockStyle.Top;
            this.pictureLogo.Location = new System.Drawing.Point(0, 0);
            this.pictureLogo.Name = "pictureLogo";
            this.pictureLogo.Size = new System.Drawing.Size(634, 100);
            this.pictureLogo.TabIndex = 1;
            this.pictureLogo.TabStop = false;
            // 
            // Panel
            // 
            this.Panel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)));
            this.Panel.AutoSize = true;
            this.Panel.BackColor = System.Drawing.SystemColors.Window;
            this.Panel.Controls.Add(this.groupVersion);
            this.Panel.Controls.Add(this.groupSettings);
            this.Panel.Controls.Add(this.groupDisplay);
            this.Panel.Controls.Add(this.groupLinks);
            this.Panel.Controls.Add(this.groupMod);
            this.Panel.Location = new System.Drawing.Point(0, 100);
            this.Panel.Name = "Panel";
            this.Panel.Size = new System.Drawing.Size(634, 341);
            this.Panel.TabIndex = 2;
            // 
            // groupVersion
            // 
            this.groupVersion.Controls.Add(this.buttonUpdate);
            this.groupVersion.Controls.Add(this.labelLatVer);
            this.groupVersion.Controls.Add(this.labelCurVer);
            this.groupVersion.Controls.Add(this.labelLatestGameVersion);
            this.groupVersion.Controls.Add(this.labelCurrentGameVersion);
            this.groupVersion.Location = new System.Drawing.Point(12, 247);
            this.groupVersion.Name = "groupVersion";
            this.groupVersion.Size = new System.Drawing.Size(346, 82);
            this.groupVersion.TabIndex = 7;
            this.groupVersion.TabStop = false;
            this.groupVersion.Text = "Version";
            // 
            // buttonUpdate
            // 
            this.buttonUpdate.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonUpdate.Enabled = false;
            this.buttonUpdate.Location = new System.Drawing.Point(228, 31);
            this.buttonUpdate.Name = "buttonUpdate";
            this.buttonUpdate.Size = new System.Drawing.Size(92, 23);
            this.buttonUpdate.TabIndex = 4;
            this.buttonUpdate.Text = "Update";
            this.buttonUpdate.UseVisualStyleBackColor = true;
            this.buttonUpdate.Click += new System.EventHandler(this.buttonUpdate_Click);
            // 
            // labelLatVer
            // 
            this.labelLatVer.AutoSize = true;
            this.labelLatVer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelLatVer.Location = new System.Drawing.Point(166, 47);
            this.labelLatVer.Name = "labelLatVer";
            this.labelLatVer.Size = new System.Drawing.Size(33, 15);
            this.labelLatVer.TabIndex = 3;
            this.labelLatVer.Text = "?.?.?";
            this.labelLatVer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelCurVer
            // 
            this.labelCurVer.AutoSize = true;
            this.labelCurVer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelCurVer.Location = new System.Drawing.Point(166, 22);
            this.labelCurVer.Name = "labelCurVer";
            this.labelCurVer.Size = new System.Drawing.Size(33, 15);
            this.labelCurVer.TabIndex = 2;
            this.labelCurVer.Text = "?.?.?";
            this.labelCurVer.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // labelLatestGameVersion
            // 
            this.labelLatestGameVersion.AutoSize = true;
            this.labelLatestGameVersion.Location = new System.Drawing.Point(6, 47);
            this.labelLatestGameVersion.Name = "labelLatestGameVersion";
            this.labelLatestGameVersion.Size = new System.Drawing.Size(132, 13);
            this.labelLatestGameVersion.TabIndex = 1;
            this.labelLatestGameVersion.Text = "Latest version of the game";
            // 
            // labelCurrentGameVersion
            // 
            this.labelCurrentGameVersion.AutoSize = true;
            this.labelCurrentGameVersion.Location = new System.Drawing.Point(6, 22);
            this.labelCurrentGameVersion.Name = "labelCurrentGameVersion";
            this.labelCurrentGameVersion.Size = new System.Drawing.Size(137, 13);
            this.labelCurrentGameVersion.TabIndex = 0;
            this.labelCurrentGameVersion.Text = "Current version of the game";
            // 
            // groupSettings
            // 
            this.groupSettings.Controls.Add(this.checkSounds);
            this.groupSettings.Controls.Add(this.checkMusic);
            this.groupSettings.Controls.Add(this.labelLanguage);
            this.groupSettings.Controls.Add(this.comboLanguage);
            this.groupSettings.Location = new System.Drawing.Point(364, 200);
            this.groupSettings.Name = "groupSettings";
            this.groupSettings.Size = new System.Drawing.Size(258, 72);
            this.groupSettings.TabIndex = 6;
            this.groupSettings.TabStop = false;
            this.groupSettings.Text = "Game settings";
            // 
            // checkSounds
            // 
            this.checkSounds.AutoSize = true;
            this.checkSounds.Location = new System.Drawing.Point(136, 47);
            this.checkSounds.Name = "checkSounds";
            this.checkSounds.Size = new System.Drawing.Size(62, 17);
            this.checkSounds.TabIndex = 11;
            this.checkSounds.Text = "Sounds";
            this.checkSounds.UseVisualStyleBackColor = true;
            // 
            // checkMusic
            // 
            this.checkMusic.AutoSize = true;
            this.checkMusic.Location = new System.Drawing.Point(9, 47);
            this.checkMusic.Name = "checkMusic";
            this.checkMusic.Size = new System.Drawing.Size(54, 17);
            this.checkMusic.TabIndex = 9;
            this.checkMusic.Text = "Music";
            this.checkMusic.UseVisualStyleBackColor = true;
            // 
            // labelLanguage
            // 
            this.labelLanguage.AutoSize = true;
            this.labelLanguage.Location = new System.Drawing.Point(6, 22);
            this.labelLanguage.Name = "labelLanguage";
            this.labelLanguage.Size = new System.Drawing.Size(55, 13);
            this.labelLanguage.TabIndex = 1;
            this.labelLanguage.Text = "Language";
            // 
            // comboLanguage
            // 
            this.comboLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboLanguage.FormattingEnabled = true;
            this.comboLanguage.Location = new System.Drawing.Point(100, 19);
            this.comboLanguage.Name = "comboLanguage";
            this.comboLanguage.Size = new System.Drawing.Size(152, 21);
            this.comboLanguage.TabIndex = 0;
            this.comboLanguage.SelectedIndexChanged += new System.EventHandler(this.comboLanguage_SelectedIndexChanged);
            // 
            // groupDisplay
            // 
            this.groupDisplay.Controls.Add(this.labelDesktop16bpp);
            this.groupDisplay.Controls.Add(this.labelX);
            this.groupDisplay.Controls.Add(this.labelResolution2);
            this.groupDisplay.Controls.Add(this.checkCountrySpecificModels);
            this.groupDisplay.Controls.Add(this.checkSprites);
            this.groupDisplay.Controls.Add(this.checkPlayMovie);
            this.groupDisplay.Controls.Add(this.radioWindowed);
            this.groupDisplay.Controls.Add(this.radioFullscreen);
            this.groupDisplay.Controls.Add(this.updownWidth);
            this.groupDisplay.Controls.Add(this.updownHeight);
            this.groupDisplay.Controls.Add(this.labelResolution);
            this.groupDisplay.Controls.Add(this.comboResolution);
            this.groupDisplay.Location = new System.Drawing.Point(364, 6);
            this.groupDisplay.Name = "groupDisplay";
            this.groupDisplay.Size = new System.Drawing.Size(258, 188);
            this.groupDisplay.TabIndex = 1;
            this.groupDisplay.TabStop = false;
            this.groupDisplay.Text = "Display settings";
            // 
            // labelDesktop16bpp
            // 
            this.labelDesktop16bpp.AutoSize = true;
            this.labelDesktop16bpp.Enabled = false;
            this.labelDesktop16bpp.Location = new System.Drawing.Point(23, 92);
            this.labelDesktop16bpp.Name = "labelDesktop16bpp";
            this.labelDesktop16bpp.Size = new System.Drawing.Size(176, 13);
            this.labelDesktop16bpp.TabIndex = 26;
            this.labelDesktop16bpp.Text = "Desktop 16-bit color depth required.";
            // 
            // labelX
            // 
            this.labelX.AutoSize = true;
            this.labelX.Location = new System.Drawing.Point(186, 92);
            this.labelX.Name = "labelX";
            this.labelX.Size = new System.Drawing.Size(12, 13);
            this.labelX.TabIndex = 25;
            this.labelX.Text = "x";
            // 
            // labelResolution2
            // 
            this.labelResolution2.AutoSize = true;
            this.labelResolution2.Location = new System.Drawing.Point(22, 92);
            this.labelResolution2.Name = "labelResolution2";
            this.labelResolution2.Size = new System.Drawing.Size(57, 13);
            this.labelResolution2.TabIndex = 24;
            this.labelResolution2.Text = "Resolution";
            // 
            // checkCountrySpecificModels
            // 
            this.checkCountrySpecificModels.AutoSize = true;
            this.checkCountrySpecificModels.Location = new System.Drawing.Point(6, 162);
            this.checkCountrySpecificModels.Name = "checkCountrySpecificModels";
            this.checkCountrySpecificModels.Size = new System.Drawing.Size(137, 17);
            this.checkCountrySpecificModels.TabIndex = 23;
            this.checkCountrySpecificModels.Text = "Country-specific models";
            this.checkCountrySpecificModels.UseVisualStyleBackColor = true;
            // 
            // checkSprites
            // 
            this.checkSprites.AutoSize = true;
            this.checkSprites.Location = new System.Drawing.Point(6, 139);
            this.checkSprites.Name = "checkSprites";
            this.checkSprites.Size = new System.Drawing.Size(78, 17);
            this.checkSprites.TabIndex = 22;
            this.checkSprites.Text = "Unit sprites";
            this.checkSprites.UseVisualStyleBackColor = true;
            // 
            // checkPlayMovie
            // 
            this.checkPlayMovie.AutoSize = true;
            this.checkPlayMovie.Location = new System.Drawing.Point(6, 116);
            this.checkPlayMovie.Name = "checkPlayMovie";
            this.checkPlayMovie.Size = new System.Drawing.Size(69, 17);
            this.checkPlayMovie.TabIndex = 21;
            this.checkPlayMovie.Text = "Play intro";
            this.checkPlayMovie.UseVisualStyleBackColor = true;
            // 
            // radioWindowed
            // 
            this.radioWindowed.AutoSize = true;
            this.radioWindowed.Location = new System.Drawing.Point(6, 67);
            this.radioWindowed.Name = "radioWindowed";
            this.radioWindowed.Size = new System.Drawing.Size(76, 17);
            this.radioWindowed.TabIndex = 18;
            this.radioWindowed.TabStop = true;
            this.radioWindowed.Text = "Windowed";
            this.radioWindowed.UseVisualStyleBackColor = true;
            this.radioWindowed.CheckedChanged += new System.EventHandler(this.radioWindowed_CheckedChanged);
            // 
            // radioFullscreen
            // 
            this.radioFullscreen.AutoSize = true;
            this.radioFullscreen.Location = new System.Drawing.Point(6, 19);
            this.radioFullscreen.Name = "radioFullscreen";
            this.radioFullscreen.Size = new System.Drawing.Size(73, 17);
            this.radioFullscreen.TabIndex = 17;
            this.radioFullscreen.TabStop = true;
            this.radioFullscreen.Text = "Fullscreen";
            this.radioFullscreen.UseVisualStyleBackColor = true;
            this.radioFullscreen.CheckedChanged += new System.EventHandler(this.radioFullscreen_CheckedChanged);
            // 
            // updownWidth
            // 
            this.updownWidth.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.updownWidth.Location = new System.Drawing.Point(132, 90);
            this.updownWidth.Maximum = new decimal(new int[] {
            4800,
            0,
            0,
            0});
            this.updownWidth.Minimum = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.updownWidth.Name = "updownWidth";
            this.updownWidth.Size = new System.Drawing.Size(48, 20);
            this.updownWidth.TabIndex = 16;
            this.updownWidth.Value = new decimal(new int[] {
            1024,
            0,
            0,
            0});
            this.updownWidth.ValueChanged += new System.EventHandler(this.updownWidth_ValueChanged);
            // 
            // updownHeight
            // 
            this.updownHeight.Increment = new decimal(new int[] {
            2,
            0,
            0,
            0});
            this.updownHeight.Location = new System.Drawing.Point(204, 90);
            this.updownHeight.Maximum = new decimal(new int[] {
            3600,
            0,
            0,
            0});
            this.updownHeight.Minimum = new decimal(new int[] {
            768,
            0,
            0,
            0});
            this.updownHeight.Name = "updownHeight";
            this.updownHeight.Size = new System.Drawing.Size(48, 20);
            this.updownHeight.TabIndex = 15;
            this.updownHeight.Value = new decimal(new int[] {
            768,
            0,
            0,
            0});
            this.updownHeight.ValueChanged += new System.EventHandler(this.updownHeight_ValueChanged);
            // 
            // labelResolution
            // 
            this.labelResolution.AutoSize = true;
            this.labelResolution.Location = new System.Drawing.Point(23, 43);
            this.labelResolution.Name = "labelResolution";
            this.labelResolution.Size = new System.Drawing.Size(57, 13);
            this.labelResolution.TabIndex = 14;
            this.labelResolution.Text = "Resolution";
            // 
            // comboResolution
            // 
            this.comboResolution.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboResolution.FormattingEnabled = true;
            this.comboResolution.Location = new System.Drawing.Point(132, 40);
            this.comboResolution.Name = "comboResolution";
            this.comboResolution.Size = new System.Drawing.Size(120, 21);
            this.comboResolution.TabIndex = 13;
            // 
            // groupLinks
            // 
            this.groupLinks.Controls.Add(this.htmlLinks);
            this.groupLinks.Location = new System.Drawing.Point(12, 6);
            this.groupLinks.Name = "groupLinks";
            this.groupLinks.Size = new System.Drawing.Size(346, 234);
            this.groupLinks.TabIndex = 4;
            this.groupLinks.TabStop = false;
            this.groupLinks.Text = "Links";
            // 
            // htmlLinks
            // 
            this.htmlLinks.AllowNavigation = false;
            this.htmlLinks.AllowWebBrowserDrop = false;
            this.htmlLinks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.htmlLinks.IsWebBrowserContextMenuEnabled = false;
            this.htmlLinks.Location = new System.Drawing.Point(3, 16);
            this.htmlLinks.MinimumSize = new System.Drawing.Size(20, 20);
            this.htmlLinks.Name = "htmlLinks";
            this.htmlLinks.ScriptErrorsSuppressed = true;
            this.htmlLinks.ScrollBarsEnabled = false;
            this.htmlLinks.Size = new System.Drawing.Size(340, 215);
            this.htmlLinks.TabIndex = 0;
            this.htmlLinks.WebBrowserShortcutsEnabled = false;
            this.htmlLinks.Navigating += new System.Windows.Forms.WebBrowserNavigatingEventHandler(this.htmlLinks_Navigating);
            // 
            // groupMod
            // 
            this.groupMod.Controls.Add(this.comboMod);
            this.groupMod.Controls.Add(this.pictureModIcon);
            this.groupMod.Location = new System.Drawing.Point(364, 278);
            this.groupMod.Name = "groupMod";
            this.groupMod.Size = new System.Drawing.Size(258, 51);
            this.groupMod.TabIndex = 2;
            this.groupMod.TabStop = false;
            this.groupMod.Text = "Load a mod";
            // 
            // comboMod
            // 
            this.comboMod.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboMod.FormattingEnabled = true;
            this.comboMod.Location = new System.Drawing.Point(9, 18);
            this.comboMod.Name = "comboMod";
            this.comboMod.Size = new System.Drawing.Size(205, 21);
            this.comboMod.TabIndex = 0;
            this.comboMod.SelectedIndexChanged += new System.EventHandler(this.comboMod_SelectedIndexChanged);
            // 
            // pictureModIcon
            // 
            this.pictureModIcon.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pictureModIcon.InitialImage = null;
            this.pictureModIcon.Location = new System.Drawing.Point(220, 13);
            this.pictureModIcon.Name = "pictureModIcon";
            this.pictureModIcon.Size = new System.Drawing.Size(32, 32);
            this.pictureModIcon.TabIndex = 1;
            this.pictureModIcon.TabStop = false;
            // 
            // buttonLaunch
            // 
            this.buttonLaunch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonLaunch.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.buttonLaunch.Location = new System.Drawing.Point(444, 448);
            this.buttonLaunch.Name = "buttonLaunch";
            this.buttonLaunch.Size = new System.Drawing.Size(178, 31);
            this.buttonLaunch.TabIndex = 3;
            this.buttonLaunch.Text = "LAUNCH";
            this.buttonLaunch.UseVisualStyleBackColor = true;
            this.buttonLaunch.Click += new System.EventHandler(this.buttonLaunch_Click);
            // 
            // buttonDefault
            // 
            this.buttonDefault.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonDefault.Location = new System.Drawing.Point(12, 456);
            this.buttonDefault.Name = "buttonDefault";
            this.buttonDefault.Size = new System.Drawing.Size(138, 23);
            this.buttonDefault.TabIndex = 4;
            this.buttonDefault.Text = "Defaults";
            this.buttonDefault.UseVisualStyleBackColor = true;
            this.buttonDefault.Click += new System.EventHandler(this.buttonDefault_Click);
            // 
            // Main
            // 
            this.AcceptButton = this.buttonLaunch;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(634, 491);
            this.Controls.Add(this.buttonDefault);
            this.Controls.Add(this.buttonLaunch);
            this.Controls.Add(this.Panel);
            this.Controls.Add(this.pictureLogo);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Main";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Darkest Hour Launcher";
            this.Load += new System.EventHandler(this.Main_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureLogo)).EndInit();
            this.Panel.ResumeLayout(false);
            this.groupVersion.ResumeLayout(false);
            this.groupVersion.PerformLayout();
            this.groupSettings.ResumeLayout(false);
            this.groupSettings.PerformLayout();
            this.groupDisplay.ResumeLayout(false);
            this.groupDisplay.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.updownWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.updownHeight)).EndInit();
            this.groupLinks.ResumeLayout(false);
            this.groupMod.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureModIcon)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureLogo;
        private System.Windows.Forms.Panel Panel;
        private System.Windows.Forms.GroupBox groupMod;
        private System.Windows.Forms.ComboBox comboMod;
        private System.Windows.Forms.Button buttonLaunch;
        private System.Windows.Forms.Button buttonDefault;
        private System.Windows.Forms.GroupBox groupLinks;
        private System.Windows.Forms.WebBrowser htmlLinks;
        private System.Windows.Forms.GroupBox groupSettings;
        private System.Windows.Forms.CheckBox checkMusic;
        private System.Windows.Forms.Label labelLanguage;
        private System.Windows.Forms.ComboBox comboLanguage;
        private System.Windows.Forms.GroupBox groupDisplay;
        private System.Windows.Forms.RadioButton radioWindowed;
        private System.Windows.Forms.RadioButton radioFullscreen;
        private System.Windows.Forms.NumericUpDown updownWidth;
        private System.Windows.Forms.NumericUpDown updownHeight;
        private System.Windows.Forms.ComboBox comboResolution;
        private System.Windows.Forms.CheckBox checkSounds;
        private System.Windows.Forms.Label labelX;
        private System.Windows.Forms.Label labelResolution2;
        private System.Windows.Forms.CheckBox checkCountrySpecificModels;
        private System.Windows.Forms.CheckBox checkSprites;
        private System.Windows.Forms.CheckBox checkPlayMovie;
        private System.Windows.Forms.Label labelResolution;
        private System.Windows.Forms.Label labelDesktop16bpp;
        private System.Windows.Forms.GroupBox groupVersion;
        private System.Windows.Forms.Button buttonUpdate;
        private System.Windows.Forms.Label labelLatVer;
        private System.Windows.Forms.Label labelCurVer;
        private System.Windows.Forms.Label labelLatestGameVersion;
        private System.Windows.Forms.Label labelCurrentGameVersion;
        private System.Windows.Forms.PictureBox pictureModIcon;
    }
}
