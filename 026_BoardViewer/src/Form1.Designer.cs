namespace BoardViewer
{
  partial class Form1
  {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
        if (boardDataFolder != null)
        {
          boardDataFolder.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
      this.label1 = new System.Windows.Forms.Label();
      this.renderWindowControl1 = new Kitware.VTK.RenderWindowControl();
      this.mainMenu = new System.Windows.Forms.MenuStrip();
      this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.loadToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.saveToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
      this.exportSTLToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.layersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.copperToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.silkscreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.soldermaskToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.stencilToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.boardWidthToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.navigateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.frontHometHomeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.backHomeEndKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.switchToOtherSizeoKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.zoomInPgUpKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.zoomOutPgDnKeyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.shortcutKeysToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.panel1 = new System.Windows.Forms.Panel();
      this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
      this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
      this._boardInfoLabel = new System.Windows.Forms.Label();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.srlFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
      this.mainMenu.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.Location = new System.Drawing.Point(638, 3);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(631, 23);
      this.label1.TabIndex = 1;
      this.label1.Text = "Drag: 3D rotate, Shift+Drag: pan, Ctrl+Drag: planar rotate, Wheel: zoom, f: center at cursor";
      // 
      // mainMenu
      // 
      this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.layersToolStripMenuItem,
            this.settingsToolStripMenuItem,
            this.navigateToolStripMenuItem,
            this.aboutToolStripMenuItem});
      this.mainMenu.Location = new System.Drawing.Point(0, 0);
      this.mainMenu.Name = "mainMenu";
      this.mainMenu.Size = new System.Drawing.Size(1294, 24);
      this.mainMenu.TabIndex = 2;
      this.mainMenu.Text = "menuStrip1";
      // 
      // fileToolStripMenuItem
      // 
      this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.loadToolStripMenuItem1,
            this.saveToolStripMenuItem1,
            this.exportSTLToolStripMenuItem});
      this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
      this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
      this.fileToolStripMenuItem.Text = "&File";
      // 
      // loadToolStripMenuItem1
      // 
      this.loadToolStripMenuItem1.Name = "loadToolStripMenuItem1";
      this.loadToolStripMenuItem1.Size = new System.Drawing.Size(138, 22);
      this.loadToolStripMenuItem1.Text = "&Load....";
      this.loadToolStripMenuItem1.Click += new System.EventHandler(this.loadToolStripMenuItem_Click);
      // 
      // saveToolStripMenuItem1
      // 
      this.saveToolStripMenuItem1.Name = "saveToolStripMenuItem1";
      this.saveToolStripMenuItem1.Size = new System.Drawing.Size(138, 22);
      this.saveToolStripMenuItem1.Text = "&Save...";
      this.saveToolStripMenuItem1.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
      // 
      // exportSTLToolStripMenuItem
      // 
      this.exportSTLToolStripMenuItem.Name = "exportSTLToolStripMenuItem";
      this.exportSTLToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
      this.exportSTLToolStripMenuItem.Text = "&Export STL...";
      this.exportSTLToolStripMenuItem.Click += new System.EventHandler(this.exportSTLToolStripMenuItem_Click);
      // 
      // layersToolStripMenuItem
      // 
      this.layersToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copperToolStripMenuItem,
            this.silkscreenToolStripMenuItem,
            this.soldermaskToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.stencilToolStripMenuItem});
      this.layersToolStripMenuItem.Name = "layersToolStripMenuItem";
      this.layersToolStripMenuItem.Size = new System.Drawing.Size(52, 20);
      this.layersToolStripMenuItem.Text = "&Layers";
      // 
      // copperToolStripMenuItem
      // 
      this.copperToolStripMenuItem.Checked = true;
      this.copperToolStripMenuItem.CheckOnClick = true;
      this.copperToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
      this.copperToolStripMenuItem.Name = "copperToolStripMenuItem";
      this.copperToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
      this.copperToolStripMenuItem.Text = "&Copper";
      this.copperToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.layersToolStripMenuItem_Click);
      // 
      // silkscreenToolStripMenuItem
      // 
      this.silkscreenToolStripMenuItem.Checked = true;
      this.silkscreenToolStripMenuItem.CheckOnClick = true;
      this.silkscreenToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
      this.silkscreenToolStripMenuItem.Name = "silkscreenToolStripMenuItem";
      this.silkscreenToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
      this.silkscreenToolStripMenuItem.Text = "Sil&kscreen";
      this.silkscreenToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.layersToolStripMenuItem_Click);
      // 
      // soldermaskToolStripMenuItem
      // 
      this.soldermaskToolStripMenuItem.Checked = true;
      this.soldermaskToolStripMenuItem.CheckOnClick = true;
      this.soldermaskToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
      this.soldermaskToolStripMenuItem.Name = "soldermaskToolStripMenuItem";
      this.soldermaskToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
      this.soldermaskToolStripMenuItem.Text = "Solder&mask";
      this.soldermaskToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.layersToolStripMenuItem_Click);
      // 
      // pasteToolStripMenuItem
      // 
      this.pasteToolStripMenuItem.Checked = true;
      this.pasteToolStripMenuItem.CheckOnClick = true;
      this.pasteToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
      this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
      this.pasteToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
      this.pasteToolStripMenuItem.Text = "&Paste";
      this.pasteToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.layersToolStripMenuItem_Click);
      // 
      // stencilToolStripMenuItem
      // 
      this.stencilToolStripMenuItem.Checked = false;
      this.stencilToolStripMenuItem.CheckOnClick = true;
      this.stencilToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Unchecked;
      this.stencilToolStripMenuItem.Name = "stencilToolStripMenuItem";
      this.stencilToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
      this.stencilToolStripMenuItem.Text = "&Stencil";
      this.stencilToolStripMenuItem.CheckStateChanged += new System.EventHandler(this.layersToolStripMenuItem_Click);
      // 
      // settingsToolStripMenuItem
      // 
      this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.boardWidthToolStripMenuItem});
      this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
      this.settingsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
      this.settingsToolStripMenuItem.Text = "&Settings";
      // 
      // boardWidthToolStripMenuItem
      // 
      this.boardWidthToolStripMenuItem.Name = "boardWidthToolStripMenuItem";
      this.boardWidthToolStripMenuItem.Size = new System.Drawing.Size(168, 22);
      this.boardWidthToolStripMenuItem.Text = "Board &Thickness...";
      this.boardWidthToolStripMenuItem.Click += new System.EventHandler(this.boardThicknessToolStripMenuItem_Click);
      // 
      // navigateToolStripMenuItem
      // 
      this.navigateToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.frontHometHomeToolStripMenuItem,
            this.backHomeEndKeyToolStripMenuItem,
            this.switchToOtherSizeoKeyToolStripMenuItem,
            this.zoomInPgUpKeyToolStripMenuItem,
            this.zoomOutPgDnKeyToolStripMenuItem,
            this.shortcutKeysToolStripMenuItem});
      this.navigateToolStripMenuItem.Name = "navigateToolStripMenuItem";
      this.navigateToolStripMenuItem.Size = new System.Drawing.Size(66, 20);
      this.navigateToolStripMenuItem.Text = "&Navigate";
      // 
      // frontHometHomeToolStripMenuItem
      // 
      this.frontHometHomeToolStripMenuItem.Name = "frontHometHomeToolStripMenuItem";
      this.frontHometHomeToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
      this.frontHometHomeToolStripMenuItem.Text = "Front &Home (Home key)";
      this.frontHometHomeToolStripMenuItem.Click += new System.EventHandler(this.frontHomeToolStripMenuItem_Click);
      // 
      // backHomeEndKeyToolStripMenuItem
      // 
      this.backHomeEndKeyToolStripMenuItem.Name = "backHomeEndKeyToolStripMenuItem";
      this.backHomeEndKeyToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
      this.backHomeEndKeyToolStripMenuItem.Text = "&Back Home (End key)";
      this.backHomeEndKeyToolStripMenuItem.Click += new System.EventHandler(this.backHomeToolStripMenuItem_Click);
      // 
      // switchToOtherSizeoKeyToolStripMenuItem
      // 
      this.switchToOtherSizeoKeyToolStripMenuItem.Name = "switchToOtherSizeoKeyToolStripMenuItem";
      this.switchToOtherSizeoKeyToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
      this.switchToOtherSizeoKeyToolStripMenuItem.Text = "Switch To &Other Side (o key)";
      this.switchToOtherSizeoKeyToolStripMenuItem.Click += new System.EventHandler(this.switchToOtherSideToolStripMenuItem_Click);
      // 
      // zoomInPgUpKeyToolStripMenuItem
      // 
      this.zoomInPgUpKeyToolStripMenuItem.Name = "zoomInPgUpKeyToolStripMenuItem";
      this.zoomInPgUpKeyToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
      this.zoomInPgUpKeyToolStripMenuItem.Text = "Zoom &In (PgUp key)";
      this.zoomInPgUpKeyToolStripMenuItem.Click += new System.EventHandler(this.zoomInToolStripMenuItem_Click);
      // 
      // zoomOutPgDnKeyToolStripMenuItem
      // 
      this.zoomOutPgDnKeyToolStripMenuItem.Name = "zoomOutPgDnKeyToolStripMenuItem";
      this.zoomOutPgDnKeyToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
      this.zoomOutPgDnKeyToolStripMenuItem.Text = "Zoom Ou&t (PgDn key)";
      this.zoomOutPgDnKeyToolStripMenuItem.Click += new System.EventHandler(this.zoomOutToolStripMenuItem_Click);
      // 
      // shortcutKeysToolStripMenuItem
      // 
      this.shortcutKeysToolStripMenuItem.Name = "shortcutKeysToolStripMenuItem";
      this.shortcutKeysToolStripMenuItem.Size = new System.Drawing.Size(221, 22);
      this.shortcutKeysToolStripMenuItem.Text = "Shortcut &Keys...";
      this.shortcutKeysToolStripMenuItem.Click += new System.EventHandler(this.shortcutKeysToolStripMenuItem_Click);
      // 
      // aboutToolStripMenuItem
      // 
      this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
      this.aboutToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
      this.aboutToolStripMenuItem.Text = "About...";
      this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
      // 
      // panel1
      // 
      this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.panel1.Controls.Add(this.renderWindowControl1);
      this.panel1.Location = new System.Drawing.Point(10, 31);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(1278, 638);
      this.panel1.TabIndex = 3;
      // 
      // renderWindowControl1
      // 
      this.renderWindowControl1.AddTestActors = false;
      this.renderWindowControl1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      this.renderWindowControl1.Location = new System.Drawing.Point(6, 6);
      this.renderWindowControl1.Name = "renderWindowControl1";
      this.renderWindowControl1.Size = new System.Drawing.Size(1265, 625);
      this.renderWindowControl1.TabIndex = 0;
      this.renderWindowControl1.TestText = null;
      this.renderWindowControl1.Load += new System.EventHandler(this.renderWindowControl1_Load);
      // 
      // saveFileDialog1
      // 
      this.saveFileDialog1.DefaultExt = "zip";
      this.saveFileDialog1.Filter = "Zipped image|*.zip|All files|*.*";
      this.saveFileDialog1.Title = "Zip File with Saved Image";
      this.saveFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.saveFileDialog1_FileOk);
      // 
      // openFileDialog1
      // 
      this.openFileDialog1.DefaultExt = "zip";
      this.openFileDialog1.Filter = "Zipped image|*.zip";
      this.openFileDialog1.Title = "Zip File with Previously Saved Image";
      this.openFileDialog1.FileOk += new System.ComponentModel.CancelEventHandler(this.openFileDialog1_FileOk);
      // 
      // _boardInfoLabel
      // 
      this._boardInfoLabel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this._boardInfoLabel.AutoSize = true;
      this._boardInfoLabel.Location = new System.Drawing.Point(13, 677);
      this._boardInfoLabel.Name = "_boardInfoLabel";
      this._boardInfoLabel.Size = new System.Drawing.Size(55, 13);
      this._boardInfoLabel.TabIndex = 4;
      this._boardInfoLabel.Text = "Board info";
      // 
      // pictureBox1
      // 
      this.pictureBox1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
      this.pictureBox1.Image = global::BoardViewer.Properties.Resources.TeldeVanLogo;
      this.pictureBox1.Location = new System.Drawing.Point(1120, 673);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(158, 24);
      this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
      this.pictureBox1.TabIndex = 5;
      this.pictureBox1.TabStop = false;
      // 
      // srlFolderBrowserDialog
      // 
      this.srlFolderBrowserDialog.Description = "Select Folder For .stl Files";
      // 
      // Form1
      // 
      this.AllowDrop = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1294, 698);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this._boardInfoLabel);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.mainMenu);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MainMenuStrip = this.mainMenu;
      this.Name = "Form1";
      this.Text = "TeldeVan PCB Viewer";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
      this.Load += new System.EventHandler(this.Form1_Load);
      this.DragDrop += new System.Windows.Forms.DragEventHandler(this.Form1_DragDrop);
      this.DragOver += new System.Windows.Forms.DragEventHandler(this.Form1_DragOver);
      this.mainMenu.ResumeLayout(false);
      this.mainMenu.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.MenuStrip mainMenu;
    private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
    private System.Windows.Forms.Panel panel1;
    private Kitware.VTK.RenderWindowControl renderWindowControl1;
    private System.Windows.Forms.SaveFileDialog saveFileDialog1;
    private System.Windows.Forms.OpenFileDialog openFileDialog1;
    private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem layersToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem loadToolStripMenuItem1;
    private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem1;
    private System.Windows.Forms.Label _boardInfoLabel;
    private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem boardWidthToolStripMenuItem;
    private System.Windows.Forms.PictureBox pictureBox1;
    private System.Windows.Forms.FolderBrowserDialog srlFolderBrowserDialog;
    private System.Windows.Forms.ToolStripMenuItem exportSTLToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem navigateToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem frontHometHomeToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem backHomeEndKeyToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem switchToOtherSizeoKeyToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem zoomInPgUpKeyToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem zoomOutPgDnKeyToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem shortcutKeysToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem copperToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem silkscreenToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem soldermaskToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
    private System.Windows.Forms.ToolStripMenuItem stencilToolStripMenuItem;
  }
}
