namespace SiedlerSim.Main;

partial class MainForm
{
    private System.ComponentModel.IContainer components = null;

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
        sStripStatus = new System.Windows.Forms.StatusStrip();
        sStripMessage = new System.Windows.Forms.ToolStripStatusLabel();
        sStripTime = new System.Windows.Forms.ToolStripStatusLabel();
        sStripOptimization = new System.Windows.Forms.ToolStripStatusLabel();
        sStripProgress = new System.Windows.Forms.ToolStripProgressBar();
        tabMain = new System.Windows.Forms.TabControl();
        tabUnits = new System.Windows.Forms.TabPage();
        tabConfiguration = new System.Windows.Forms.TabPage();
        boxCustomGenerals = new System.Windows.Forms.GroupBox();
        boxConfiguration = new System.Windows.Forms.GroupBox();
        cmbAddBuff = new System.Windows.Forms.Button();
        cbxBuff = new System.Windows.Forms.ComboBox();
        lblBuff = new System.Windows.Forms.Label();
        lblCamp = new System.Windows.Forms.Label();
        cbxCamp = new System.Windows.Forms.ComboBox();
        nudPasses = new SiedlerSim.Controls.ExtendedNumericUpDown();
        lblPasses = new System.Windows.Forms.Label();
        boxOptimization = new System.Windows.Forms.GroupBox();
        lvOptimization = new System.Windows.Forms.ListView();
        colUnits = new System.Windows.Forms.ColumnHeader();
        colCosts = new System.Windows.Forms.ColumnHeader();
        colPasses = new System.Windows.Forms.ColumnHeader();
        boxExample = new System.Windows.Forms.GroupBox();
        lbxExample = new System.Windows.Forms.ListBox();
        boxResults = new System.Windows.Forms.GroupBox();
        cmbStop = new System.Windows.Forms.Button();
        cmbStart = new System.Windows.Forms.Button();
        sStripStatus.SuspendLayout();
        tabMain.SuspendLayout();
        tabConfiguration.SuspendLayout();
        boxConfiguration.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)nudPasses).BeginInit();
        boxOptimization.SuspendLayout();
        boxExample.SuspendLayout();
        SuspendLayout();
        // 
        // sStripStatus
        // 
        sStripStatus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { sStripMessage, sStripTime, sStripOptimization, sStripProgress });
        sStripStatus.Location = new System.Drawing.Point(0, 762);
        sStripStatus.Name = "sStripStatus";
        sStripStatus.Padding = new System.Windows.Forms.Padding(1, 0, 16, 0);
        sStripStatus.Size = new System.Drawing.Size(1143, 24);
        sStripStatus.SizingGrip = false;
        sStripStatus.TabIndex = 6;
        // 
        // sStripMessage
        // 
        sStripMessage.Name = "sStripMessage";
        sStripMessage.Size = new System.Drawing.Size(373, 19);
        sStripMessage.Spring = true;
        sStripMessage.TextAlign = System.Drawing.ContentAlignment.TopLeft;
        // 
        // sStripTime
        // 
        sStripTime.AutoSize = false;
        sStripTime.Name = "sStripTime";
        sStripTime.Size = new System.Drawing.Size(80, 19);
        sStripTime.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // sStripOptimization
        // 
        sStripOptimization.AutoSize = false;
        sStripOptimization.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.All;
        sStripOptimization.BorderStyle = System.Windows.Forms.Border3DStyle.RaisedInner;
        sStripOptimization.Name = "sStripOptimization";
        sStripOptimization.Size = new System.Drawing.Size(88, 19);
        sStripOptimization.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        sStripOptimization.Click += SwitchSimulationMode;
        // 
        // sStripProgress
        // 
        sStripProgress.Name = "sStripProgress";
        sStripProgress.Size = new System.Drawing.Size(583, 18);
        sStripProgress.Step = 1;
        // 
        // tabMain
        // 
        tabMain.Alignment = System.Windows.Forms.TabAlignment.Left;
        tabMain.Controls.Add(tabUnits);
        tabMain.Controls.Add(tabConfiguration);
        tabMain.Location = new System.Drawing.Point(4, 13);
        tabMain.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        tabMain.Multiline = true;
        tabMain.Name = "tabMain";
        tabMain.SelectedIndex = 0;
        tabMain.Size = new System.Drawing.Size(600, 740);
        tabMain.TabIndex = 11;
        // 
        // tabUnits
        // 
        tabUnits.Location = new System.Drawing.Point(27, 4);
        tabUnits.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        tabUnits.Name = "tabUnits";
        tabUnits.Padding = new System.Windows.Forms.Padding(9, 9, 8, 8);
        tabUnits.Size = new System.Drawing.Size(569, 732);
        tabUnits.TabIndex = 1;
        tabUnits.Text = "Einheiten";
        tabUnits.UseVisualStyleBackColor = true;
        // 
        // tabConfiguration
        // 
        tabConfiguration.Controls.Add(boxCustomGenerals);
        tabConfiguration.Controls.Add(boxConfiguration);
        tabConfiguration.Location = new System.Drawing.Point(27, 4);
        tabConfiguration.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        tabConfiguration.Name = "tabConfiguration";
        tabConfiguration.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
        tabConfiguration.Size = new System.Drawing.Size(569, 732);
        tabConfiguration.TabIndex = 0;
        tabConfiguration.Text = "Einstellungen";
        tabConfiguration.UseVisualStyleBackColor = true;
        // 
        // boxCustomGenerals
        // 
        boxCustomGenerals.Location = new System.Drawing.Point(9, 222);
        boxCustomGenerals.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        boxCustomGenerals.Name = "boxCustomGenerals";
        boxCustomGenerals.Padding = new System.Windows.Forms.Padding(5);
        boxCustomGenerals.Size = new System.Drawing.Size(551, 480);
        boxCustomGenerals.TabIndex = 4;
        boxCustomGenerals.TabStop = false;
        boxCustomGenerals.Text = "Generäle";
        // 
        // boxConfiguration
        // 
        boxConfiguration.Controls.Add(cmbAddBuff);
        boxConfiguration.Controls.Add(cbxBuff);
        boxConfiguration.Controls.Add(lblBuff);
        boxConfiguration.Controls.Add(lblCamp);
        boxConfiguration.Controls.Add(cbxCamp);
        boxConfiguration.Controls.Add(nudPasses);
        boxConfiguration.Controls.Add(lblPasses);
        boxConfiguration.Location = new System.Drawing.Point(9, 9);
        boxConfiguration.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        boxConfiguration.Name = "boxConfiguration";
        boxConfiguration.Padding = new System.Windows.Forms.Padding(4, 3, 4, 3);
        boxConfiguration.Size = new System.Drawing.Size(551, 205);
        boxConfiguration.TabIndex = 1;
        boxConfiguration.TabStop = false;
        boxConfiguration.Text = "Einstellungen";
        // 
        // cmbAddBuff
        // 
        cmbAddBuff.Location = new System.Drawing.Point(330, 103);
        cmbAddBuff.Name = "cmbAddBuff";
        cmbAddBuff.Size = new System.Drawing.Size(20, 26);
        cmbAddBuff.TabIndex = 25;
        cmbAddBuff.Text = "+";
        cmbAddBuff.UseVisualStyleBackColor = true;
        cmbAddBuff.Click += AddBuff;
        // 
        // cbxBuff
        // 
        cbxBuff.DisplayMember = "DisplayName";
        cbxBuff.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        cbxBuff.FormattingEnabled = true;
        cbxBuff.Location = new System.Drawing.Point(93, 104);
        cbxBuff.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        cbxBuff.Name = "cbxBuff";
        cbxBuff.Size = new System.Drawing.Size(233, 23);
        cbxBuff.TabIndex = 24;
        // 
        // lblBuff
        // 
        lblBuff.AutoSize = true;
        lblBuff.Location = new System.Drawing.Point(16, 108);
        lblBuff.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        lblBuff.Name = "lblBuff";
        lblBuff.Size = new System.Drawing.Size(62, 15);
        lblBuff.TabIndex = 23;
        lblBuff.Text = "Förderung";
        // 
        // lblCamp
        // 
        lblCamp.AutoSize = true;
        lblCamp.Location = new System.Drawing.Point(16, 69);
        lblCamp.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        lblCamp.Name = "lblCamp";
        lblCamp.Size = new System.Drawing.Size(36, 15);
        lblCamp.TabIndex = 2;
        lblCamp.Text = "Lager";
        // 
        // cbxCamp
        // 
        cbxCamp.DisplayMember = "DisplayName";
        cbxCamp.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        cbxCamp.FormattingEnabled = true;
        cbxCamp.Location = new System.Drawing.Point(93, 65);
        cbxCamp.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        cbxCamp.Name = "cbxCamp";
        cbxCamp.Size = new System.Drawing.Size(233, 23);
        cbxCamp.TabIndex = 0;
        // 
        // nudPasses
        // 
        nudPasses.Increment = new decimal(new int[] { 100, 0, 0, 0 });
        nudPasses.Location = new System.Drawing.Point(93, 28);
        nudPasses.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        nudPasses.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
        nudPasses.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
        nudPasses.Name = "nudPasses";
        nudPasses.Size = new System.Drawing.Size(65, 23);
        nudPasses.TabIndex = 1;
        nudPasses.Value = new decimal(new int[] { 1, 0, 0, 0 });
        // 
        // lblPasses
        // 
        lblPasses.AutoSize = true;
        lblPasses.Location = new System.Drawing.Point(16, 32);
        lblPasses.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
        lblPasses.Name = "lblPasses";
        lblPasses.Size = new System.Drawing.Size(65, 15);
        lblPasses.TabIndex = 0;
        lblPasses.Text = "Durchläufe";
        lblPasses.DoubleClick += SetPasses;
        // 
        // boxOptimization
        // 
        boxOptimization.Controls.Add(lvOptimization);
        boxOptimization.Location = new System.Drawing.Point(614, 7);
        boxOptimization.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        boxOptimization.Name = "boxOptimization";
        boxOptimization.Padding = new System.Windows.Forms.Padding(12);
        boxOptimization.Size = new System.Drawing.Size(523, 400);
        boxOptimization.TabIndex = 12;
        boxOptimization.TabStop = false;
        boxOptimization.Text = "Optimierungsergebnisse";
        boxOptimization.Visible = false;
        // 
        // lvOptimization
        // 
        lvOptimization.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { colUnits, colCosts, colPasses });
        lvOptimization.Dock = System.Windows.Forms.DockStyle.Fill;
        lvOptimization.FullRowSelect = true;
        lvOptimization.GridLines = true;
        lvOptimization.Location = new System.Drawing.Point(12, 28);
        lvOptimization.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        lvOptimization.MultiSelect = false;
        lvOptimization.Name = "lvOptimization";
        lvOptimization.Size = new System.Drawing.Size(499, 360);
        lvOptimization.TabIndex = 1;
        lvOptimization.UseCompatibleStateImageBehavior = false;
        lvOptimization.View = System.Windows.Forms.View.Details;
        lvOptimization.SelectedIndexChanged += SelectOptimizationResult;
        // 
        // colUnits
        // 
        colUnits.Text = "Einheiten";
        colUnits.Width = 240;
        // 
        // colCosts
        // 
        colCosts.Text = "Kosten";
        colCosts.Width = 80;
        // 
        // colPasses
        // 
        colPasses.Text = "Durchläufe";
        colPasses.Width = 80;
        // 
        // boxExample
        // 
        boxExample.Controls.Add(lbxExample);
        boxExample.Location = new System.Drawing.Point(614, 7);
        boxExample.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        boxExample.Name = "boxExample";
        boxExample.Padding = new System.Windows.Forms.Padding(12);
        boxExample.Size = new System.Drawing.Size(523, 400);
        boxExample.TabIndex = 13;
        boxExample.TabStop = false;
        boxExample.Text = "Beispielsimulation";
        // 
        // lbxExample
        // 
        lbxExample.Dock = System.Windows.Forms.DockStyle.Fill;
        lbxExample.FormattingEnabled = true;
        lbxExample.ItemHeight = 15;
        lbxExample.Location = new System.Drawing.Point(12, 28);
        lbxExample.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        lbxExample.Name = "lbxExample";
        lbxExample.Size = new System.Drawing.Size(499, 360);
        lbxExample.TabIndex = 0;
        // 
        // boxResults
        // 
        boxResults.Location = new System.Drawing.Point(614, 414);
        boxResults.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        boxResults.Name = "boxResults";
        boxResults.Padding = new System.Windows.Forms.Padding(12);
        boxResults.Size = new System.Drawing.Size(523, 302);
        boxResults.TabIndex = 14;
        boxResults.TabStop = false;
        boxResults.Text = "Verlorene Einheiten";
        boxResults.DoubleClick += SelectWorstSimulationResult;
        // 
        // cmbStop
        // 
        cmbStop.Location = new System.Drawing.Point(1034, 723);
        cmbStop.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        cmbStop.Name = "cmbStop";
        cmbStop.Size = new System.Drawing.Size(103, 30);
        cmbStop.TabIndex = 15;
        cmbStop.Text = "Stop";
        cmbStop.UseVisualStyleBackColor = true;
        cmbStop.Visible = false;
        cmbStop.Click += StopSimulation;
        // 
        // cmbStart
        // 
        cmbStart.Location = new System.Drawing.Point(1034, 723);
        cmbStart.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        cmbStart.Name = "cmbStart";
        cmbStart.Size = new System.Drawing.Size(103, 30);
        cmbStart.TabIndex = 16;
        cmbStart.Text = "Start";
        cmbStart.UseVisualStyleBackColor = true;
        cmbStart.Click += StartSimulation;
        // 
        // MainForm
        // 
        AcceptButton = cmbStart;
        AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        ClientSize = new System.Drawing.Size(1143, 786);
        Controls.Add(boxExample);
        Controls.Add(cmbStart);
        Controls.Add(cmbStop);
        Controls.Add(boxResults);
        Controls.Add(boxOptimization);
        Controls.Add(tabMain);
        Controls.Add(sStripStatus);
        FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
        Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
        Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
        MaximizeBox = false;
        Name = "MainForm";
        Text = "SiedlerSim - Kampfsimulator für Siedler Online";
        FormClosing += SaveCustomConfiguration;
        Load += Initialize;
        sStripStatus.ResumeLayout(false);
        sStripStatus.PerformLayout();
        tabMain.ResumeLayout(false);
        tabConfiguration.ResumeLayout(false);
        boxConfiguration.ResumeLayout(false);
        boxConfiguration.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)nudPasses).EndInit();
        boxOptimization.ResumeLayout(false);
        boxExample.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }

    #endregion

    private System.Windows.Forms.StatusStrip sStripStatus;
    private System.Windows.Forms.ToolStripStatusLabel sStripMessage;
    private System.Windows.Forms.ToolStripProgressBar sStripProgress;
    private System.Windows.Forms.ToolStripStatusLabel sStripTime;
    private System.Windows.Forms.ToolStripStatusLabel sStripOptimization;
    private System.Windows.Forms.TabControl tabMain;
    private System.Windows.Forms.TabPage tabUnits;
    private System.Windows.Forms.TabPage tabConfiguration;
    private System.Windows.Forms.GroupBox boxCustomGenerals;
    private System.Windows.Forms.GroupBox boxConfiguration;
    private System.Windows.Forms.Label lblBuff;
    private System.Windows.Forms.Label lblCamp;
    private System.Windows.Forms.ComboBox cbxCamp;
    private SiedlerSim.Controls.ExtendedNumericUpDown nudPasses;
    private System.Windows.Forms.Label lblPasses;
    private System.Windows.Forms.GroupBox boxOptimization;
    private System.Windows.Forms.ListView lvOptimization;
    private System.Windows.Forms.ColumnHeader colUnits;
    private System.Windows.Forms.ColumnHeader colCosts;
    private System.Windows.Forms.ColumnHeader colPasses;
    private System.Windows.Forms.GroupBox boxExample;
    private System.Windows.Forms.ListBox lbxExample;
    private System.Windows.Forms.GroupBox boxResults;
    private System.Windows.Forms.Button cmbStop;
    private System.Windows.Forms.Button cmbStart;
    private System.Windows.Forms.ComboBox cbxBuff;
    private System.Windows.Forms.Button cmbAddBuff;
}
