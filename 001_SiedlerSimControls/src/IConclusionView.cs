/*
 * Lets a ConclusionPresenter clear the results and append rows of result cells.
 */
using SiedlerSim.Common;

namespace SiedlerSim.Controls
{
    public interface IConclusionView : IView<ConclusionPresenter>
    {
        void AddResultRow(ResultCell[] cells);

        void ClearResults();
    }
}
