/*
 * Shows one buff as a bordered 32-pixel icon with a tooltip inside a 36-pixel control. When the
 * control loads, it asks its presenter to initialize. Clicking the icon asks the presenter to
 * remove the buff.
 */
using System.ComponentModel;

namespace SiedlerSim.Controls;

public class BuffControl : UserControl, IBuffView
{
    private IContainer? components;
    private Icon icon;
    private ToolTip toolTip;

    /// <summary>
    /// Must be assigned before the control loads or is clicked, because the Load and Click handlers
    /// call it directly.
    /// </summary>
    public BuffPresenter Presenter { private get; set; }

    public Image? Icon { set => icon.Image = value; }

    public string? ToolTipTitle { set => toolTip.ToolTipTitle = value; }

    public string? ToolTipText { set => toolTip.SetToolTip(icon, value); }

    public BuffControl() => InitializeComponent();

    private void Initialize(object? sender, EventArgs e) => Presenter.Initialize();

    private void RemoveBuff(object? sender, EventArgs e) => Presenter.RemoveBuff();

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            components?.Dispose();

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.toolTip = new System.Windows.Forms.ToolTip(this.components);
        this.icon = new Icon();
        ((System.ComponentModel.ISupportInitialize)(this.icon)).BeginInit();
        this.SuspendLayout();
        this.toolTip.AutoPopDelay = 20000;
        this.toolTip.InitialDelay = 100;
        this.toolTip.ReshowDelay = 100;
        this.toolTip.ShowAlways = true;
        this.icon.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.icon.Location = new System.Drawing.Point(0, 0);
        this.icon.Name = "icon";
        this.icon.Size = new System.Drawing.Size(32, 32);
        this.icon.TabIndex = 0;
        this.icon.TabStop = false;
        this.icon.Click += new System.EventHandler(this.RemoveBuff);
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.icon);
        this.DoubleBuffered = true;
        this.Name = "BuffControl";
        this.Size = new System.Drawing.Size(36, 36);
        this.Load += new System.EventHandler(this.Initialize);
        ((System.ComponentModel.ISupportInitialize)(this.icon)).EndInit();
        this.ResumeLayout(false);
    }
}
