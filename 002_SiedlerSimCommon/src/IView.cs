namespace SiedlerSim.Common;

/// <summary>
/// A view that is handed its presenter by AbstractPresenter.View.
/// </summary>
public interface IView<TPresenter>
{
    TPresenter Presenter { set; }
}
