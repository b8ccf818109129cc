/*
 * Starts the Windows Forms application. It checks that the configuration file exists, builds the
 * Autofac container, resolves the main presenter and runs its view as the main form. The container
 * pairs each presenter with its control interface and shares one event aggregator, one
 * configuration and one main form.
 */
using Autofac;
using SiedlerSim.Common;
using SiedlerSim.Common.Events;
using SiedlerSim.Controls;
using SiedlerSim.Simulation;

namespace SiedlerSim.Main;

public static class Program
{
    [STAThread]
    public static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        // Without the configuration file a message is shown and the application exits before the
        // container is built.
        if (!File.Exists("SiedlerSim.xml"))
        {
            MessageBox.Show(Properties.Resources.ConfigurationNotFound, "SiedlerSim");
            return;
        }
        // Missing icons only produce a warning; startup continues when neither the png nor the gif
        // file exists.
        if (!File.Exists("SiedlerSim.png") && !File.Exists("SiedlerSim.gif"))
        {
            MessageBox.Show(Properties.Resources.IconsNotFound, "SiedlerSim");
        }
        var container = InitializeContainer();
        var presenter = container.Resolve<MainPresenter>();
        // The cast holds because IMainView is registered to MainForm.
        Application.Run((Form)presenter.View);
    }

    internal static IContainer InitializeContainer()
    {
        var builder = new ContainerBuilder();
        // One aggregator and one configuration are shared, so events published by one presenter
        // reach subscribers in all others.
        builder.RegisterType<EventAggregator>()
               .As<IEventAggregator>()
               .SingleInstance();
        builder.RegisterType<Configuration>()
               .SingleInstance();
        // Types without a lifetime clause get a new instance per resolve, which gives
        // MainPresenter separate player and enemy group presenters and one presenter per buff
        // control.
        builder.RegisterType<FightOptimization>();
        builder.RegisterType<FightSimulation>();
        builder.RegisterType<Fight>();
        builder.RegisterType<SimulationResult>();
        builder.RegisterType<SimulationCostResult>();
        // PropertiesAutowired fills public settable properties whose types are registered, after
        // construction.
        builder.RegisterType<MainPresenter>().PropertiesAutowired();
        // As a single instance, every resolve of IMainView returns the same form that
        // Application.Run shows.
        builder.RegisterType<MainForm>().As<IMainView>().SingleInstance();
        builder.RegisterType<GeneralSkillPresenter>().PropertiesAutowired();
        builder.RegisterType<GeneralSkillControl>().As<IGeneralSkillView>();
        builder.RegisterType<ConclusionPresenter>().PropertiesAutowired();
        builder.RegisterType<ConclusionControl>().As<IConclusionView>();
        builder.RegisterType<UnitGroupPresenter>().PropertiesAutowired();
        builder.RegisterType<UnitGroupControl>().As<IUnitGroupView>();
        builder.RegisterType<UnitPresenter>().PropertiesAutowired();
        builder.RegisterType<UnitControl>().As<IUnitView>();
        builder.RegisterType<SkillPresenter>().PropertiesAutowired();
        builder.RegisterType<SkillControl>().As<ISkillView>();
        builder.RegisterType<BuffPresenter>().PropertiesAutowired();
        builder.RegisterType<BuffControl>().As<IBuffView>();
        return builder.Build();
    }
}
