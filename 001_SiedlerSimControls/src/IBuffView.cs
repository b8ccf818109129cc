/*
 * Write-only view contract through which a BuffPresenter pushes an icon, a tooltip title and
 * tooltip text.
 */
using SiedlerSim.Common;
using System.Drawing;

namespace SiedlerSim.Controls
{
    public interface IBuffView : IView<BuffPresenter>
    {
        Image Icon
        {
            set;
        }

        string ToolTipTitle
        {
            set;
        }

        string ToolTipText
        {
            set;
        }
    }
}
