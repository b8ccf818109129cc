namespace SiedlerSim.Common;

/// <summary>
/// A presenter that owns one view of the matching type.
/// </summary>
public interface IPresenter<TView, TPresenter>
    where TView : IView<TPresenter>
    where TPresenter : class, IPresenter<TView, TPresenter>
{
    TView View { get; set; }
}
