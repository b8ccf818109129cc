/*
 * View contract for a UnitPresenter: it pushes icon, name, tooltip and visibility, and both sets
 * and reads back the numeric-selection mode, unit count and checked state.
 */
using SiedlerSim.Common;
using System.Drawing;

namespace SiedlerSim.Controls
{
    public interface IUnitView : IView<UnitPresenter>
    {
        Image Icon
        {
            set;
        }

        string UnitName
        {
            set;
        }

        string ToolTip
        {
            set;
        }

        bool IsVisible
        {
            set;
        }

        bool IsNumericSelection
        {
            get;
            set;
        }

        decimal UnitCount
        {
            get;
            set;
        }

        bool IsChecked
        {
            get;
            set;
        }
    }
}
