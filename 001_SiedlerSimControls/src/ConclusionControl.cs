/*
 * Shows result rows in a five-column details list view: unit, start, average, best and worst. The
 * presenter fills the rows and is asked to initialize when the control loads. Each row and each
 * cell gets its own Font, built from the list's font and the cell's style. These fonts are
 * collected in a list so that ClearResults can dispose them along with the rows.
 */
using System.ComponentModel;
using SiedlerSim.Common;

namespace SiedlerSim.Controls;

public class ConclusionControl : UserControl, IConclusionView
{
    private IContainer? components;
    private ListView lvResults;
    private ColumnHeader colUnit;
    private ColumnHeader colInitialCount;
    private ColumnHeader colAverageResult;
    private ColumnHeader colBestResult;
    private ColumnHeader colWorstResult;
    private readonly List<Font> fonts = [];

    public ConclusionPresenter Presenter { private get; set; }

    public ConclusionControl() => InitializeComponent();

    /// <summary>
    /// The fonts of the cleared rows are released with them.
    /// </summary>
    public void ClearResults()
    {
        lvResults.Items.Clear();
        fonts.ForEach(f => f.Dispose());
        fonts.Clear();
    }

    public void AddResultRow(ResultCell[] cells)
    {
        ArgumentNullException.ThrowIfNull(cells, nameof(cells));

        // The first cell becomes the item text. An empty array fails here with an index error, and
        // a null array is rejected just above.
        ResultCell cell = cells[0];
        // UseItemStyleForSubItems is turned off so that each sub-item shows its own font and color
        // rather than the item's.
        var lvItem = new ListViewItem()
        {
            Text = cell.Value,
            Font = new Font(lvResults.Font, cell.FontStyle),
            UseItemStyleForSubItems = false
        };
        fonts.Add(lvItem.Font);

        for (int i = 1; i < cells.Length; i++)
        {
            cell = cells[i];
            var font = new Font(lvResults.Font, cell.FontStyle);
            fonts.Add(font);
            // Color.Empty as the back color leaves the list's default background.
            var lvSubItem = new ListViewItem.ListViewSubItem(lvItem, cell.Value, cell.Color, Color.Empty, font);
            lvItem.SubItems.Add(lvSubItem);
        }

        lvResults.Items.Add(lvItem);
    }

    private void Initialize(object? sender, EventArgs e) => Presenter.Initialize();

    protected override void Dispose(bool disposing)
    {
        if (disposing)
            components?.Dispose();

        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.lvResults = new System.Windows.Forms.ListView();
        this.colUnit = new System.Windows.Forms.ColumnHeader();
        this.colInitialCount = new System.Windows.Forms.ColumnHeader();
        this.colAverageResult = new System.Windows.Forms.ColumnHeader();
        this.colBestResult = new System.Windows.Forms.ColumnHeader();
        this.colWorstResult = new System.Windows.Forms.ColumnHeader();
        this.SuspendLayout();
        this.lvResults.Columns.AddRange([this.colUnit, this.colInitialCount, this.colAverageResult, this.colBestResult, this.colWorstResult]);
        this.lvResults.Dock = System.Windows.Forms.DockStyle.Fill;
        this.lvResults.FullRowSelect = true;
        this.lvResults.GridLines = true;
        this.lvResults.HideSelection = false;
        this.lvResults.Location = new System.Drawing.Point(0, 0);
        this.lvResults.Name = "lvResults";
        this.lvResults.Size = new System.Drawing.Size(431, 69);
        this.lvResults.TabIndex = 1;
        this.lvResults.UseCompatibleStateImageBehavior = false;
        this.lvResults.View = System.Windows.Forms.View.Details;
        this.colUnit.Text = "Einheit";
        this.colUnit.Width = 120;
        this.colInitialCount.Text = "Start";
        this.colInitialCount.Width = 50;
        this.colAverageResult.Text = "Durchschnitt";
        this.colAverageResult.Width = 80;
        this.colBestResult.Text = "Bestes";
        this.colBestResult.Width = 75;
        this.colWorstResult.Text = "Schlechtestes";
        this.colWorstResult.Width = 75;
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.lvResults);
        this.DoubleBuffered = true;
        this.Name = "ConclusionControl";
        this.Size = new System.Drawing.Size(431, 69);
        this.Load += new System.EventHandler(this.Initialize);
        this.ResumeLayout(false);
    }
}
