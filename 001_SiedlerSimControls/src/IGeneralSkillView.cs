/*
 * View contract for a GeneralSkillPresenter. It fills and reads the custom-general selection and
 * name, pushes the general's icon, name, tooltip and skill sum, and toggles whether skilling is
 * enabled. It also places ISkillView controls at given pixel positions.
 */
using SiedlerSim.Common;
using System.Drawing;

namespace SiedlerSim.Controls
{
    public interface IGeneralSkillView : IView<GeneralSkillPresenter>
    {
        CustomGeneralCollection CustomGenerals
        {
            set;
        }

        CustomGeneral SelectedCustomGeneral
        {
            get;
            set;
        }

        string CustomGeneralName
        {
            get;
            set;
        }

        /// <summary>
        /// The skill sum arrives as already formatted text, not as a number.
        /// </summary>
        string CustomGeneralSkillSum
        {
            set;
        }

        Image GeneralIcon
        {
            set;
        }

        string GeneralName
        {
            set;
        }

        string GeneralToolTipText
        {
            set;
        }

        bool IsSkillingEnabled
        {
            set;
        }

        void BeginAddControls();

        void EndAddControls();

        void AddSkillControl(ISkillView skillView, int left, int top);
    }
}
