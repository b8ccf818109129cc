/*
 * Write-only view contract a SkillPresenter uses to show a skill's icon, level text (optionally
 * bold), tooltip and enabled state.
 */
using SiedlerSim.Common;
using System.Drawing;

namespace SiedlerSim.Controls
{
    public interface ISkillView : IView<SkillPresenter>
    {
        Image Icon
        {
            set;
        }

        string Level
        {
            set;
        }

        bool HasBoldLevelText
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

        bool IsEnabled
        {
            set;
        }
    }
}
