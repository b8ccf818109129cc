/*
 * Starts the main window the way the program does and gives tests lookups over its control tree.
 * Because no message loop runs, Pump and Wait call Application.DoEvents so that posted calls and
 * finished tasks get handled on the test thread. Tests run one at a time because each App deletes
 * or reuses the same custom settings file in the working directory.
 */
using Autofac;
using SiedlerSim.Common;
using SiedlerSim.Controls;
using SiedlerSim.Main;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SiedlerSim.Tests;

/// <summary>
/// The program's main window, built from Program's container as Program.Main builds it, shown
/// without a message loop of its own: tests pump the window's messages.
/// </summary>
internal sealed class App : IDisposable
{
    public App(bool keepCustomConfiguration = false)
    {
        if (!keepCustomConfiguration)
            File.Delete("SiedlerSimCustom.xml");
        // Installed before the container and presenter are built, so that calls posted to this
        // thread run during DoEvents.
        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
        Container = Program.InitializeContainer();
        Presenter = Container.Resolve<MainPresenter>();
        Form = (MainForm)Presenter.View;
        Form.Show();
        Pump();
    }

    public IContainer Container { get; }
    public MainPresenter Presenter { get; }
    public MainForm Form { get; }

    public static void Pump()
    {
        for (var i = 0; i < 10; i++)
            Application.DoEvents();
    }

    /// <summary>
    /// Loops instead of blocking so the window keeps handling posted continuations; GetResult
    /// rethrows the task's exception, and the final Pump handles what its completion posted.
    /// </summary>
    public static void Wait(Task task)
    {
        while (!task.IsCompleted)
        {
            Application.DoEvents();
            Thread.Sleep(5);
        }
        task.GetAwaiter().GetResult();
        Pump();
    }

    public static TPresenter PresenterOf<TPresenter>(Control view) =>
        (TPresenter)view.GetType().GetProperty("Presenter")!.GetValue(view)!;

    public T Find<T>(string name) where T : Control => (T)Form.Controls.Find(name, true).Single();

    public IEnumerable<T> All<T>() where T : Control => All(Form).OfType<T>();

    public Configuration Configuration => Container.Resolve<Configuration>();

    /// <summary>
    /// Relies on the player group coming first in the control tree, matching Player = 0 and Enemy =
    /// 1.
    /// </summary>
    public UnitGroupControl Group(Team team) => All<UnitGroupControl>().ElementAt((int)team);

    public T PresenterOf<T>(Team team) => PresenterOf<T>(Group(team));

    public IEnumerable<UnitControl> Units(Team team) => All(Group(team)).OfType<UnitControl>();

    public string[] Rows() => Find<ListView>("lvResults").Items.Cast<ListViewItem>()
        .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();

    public static void Count(UnitControl unit, decimal count) => ((IUnitView)unit).UnitCount = count;

    public UnitControl Unit(string name) => All<UnitControl>().Single(c => c.Controls["lblUnit"]!.Text == name);

    public void Dispose() => Form.Dispose();

    public static IEnumerable<Control> All(Control parent) =>
        parent.Controls.Cast<Control>().SelectMany(c => All(c).Prepend(c));
}
