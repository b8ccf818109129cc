/*
 * Pairs a presenter with its view: setting View also stores this presenter in the view's Presenter
 * property.
 */
namespace SiedlerSim.Common;

public abstract class AbstractPresenter<TView, TPresenter> : IPresenter<TView, TPresenter>
	where TView : IView<TPresenter>
	where TPresenter : class, IPresenter<TView, TPresenter>
{
	private TView view;

	public TView View
	{
		get => view;
		set
		{
			view = value;
			view.Presenter = this as TPresenter;
		}
	}
}
