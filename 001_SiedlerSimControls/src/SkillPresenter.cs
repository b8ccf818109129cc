/*
 * Controls one skill's level for the selected custom general. It holds a CustomGeneralSkill that
 * SetCustomGeneralSkill replaces, using a fresh level-0 skill when given null. The level can move
 * from 0 up to the count of the skill's levels. Each step refreshes the "level/maximum" text and
 * publishes CustomGeneralSkillChanged, or CustomGeneralSkillRemoved when the level reaches 0. The
 * view is enabled or disabled on CustomGeneralCountChanged.
 */
using SiedlerSim.Common;
using SiedlerSim.Common.Events;

namespace SiedlerSim.Controls
{
    public class SkillPresenter(
        IEventAggregator eventAggregator,
        Configuration configuration,
        Skill skill) : AbstractPresenter<ISkillView, SkillPresenter>
    {
        private readonly IEventAggregator eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

        private readonly Configuration configuration = configuration ?? throw new ArgumentNullException(nameof(configuration));

        private readonly Skill skill = skill ?? throw new ArgumentNullException(nameof(skill));

        /// <summary>
        /// A level-0 placeholder that stays in use until a general's skill is handed in.
        /// </summary>
        private CustomGeneralSkill customGeneralSkill = new CustomGeneralSkill { SkillType = skill.SkillType };

        /// <summary>
        /// With 3 entries in SkillLevels, the level can range from 0 to 3.
        /// </summary>
        private int MaximumLevel
        {
            get { return skill.SkillLevels.Count; }
        }

        public void Initialize()
        {
            View.Icon = configuration.Icons[skill.IconNumber];
            View.ToolTipTitle = skill.DisplayName;
            View.ToolTipText = skill.ToolTipText;
            UpdateLevel();
            eventAggregator.GetEvent<CustomGeneralCountChanged>().Subscribe(CustomGeneralCountChanged);
        }

        public void SetCustomGeneralSkill(CustomGeneralSkill? customGeneralSkill)
        {
            this.customGeneralSkill = customGeneralSkill ?? new CustomGeneralSkill { SkillType = skill.SkillType };
            UpdateLevel();
        }

        public void IncreaseLevel()
        {
            if (customGeneralSkill.Level < MaximumLevel)
            {
                // The held object is changed in place, so a skill already in the general's list
                // updates there too. The event lets GeneralSkillPresenter add a new skill and
                // refresh the sum.
                ++customGeneralSkill.Level;
                UpdateLevel();

                eventAggregator.GetEvent<CustomGeneralSkillChanged>().Publish(customGeneralSkill);
            }
        }

        public void DecreaseLevel()
        {
            if (customGeneralSkill.Level > 0)
            {
                --customGeneralSkill.Level;
                UpdateLevel();

                // Dropping to 0 removes the skill instead of updating it, so the general keeps
                // only skills with points.
                if (customGeneralSkill.Level == 0)
                {
                    eventAggregator.GetEvent<CustomGeneralSkillRemoved>().Publish(skill.SkillType);
                }
                else
                {
                    eventAggregator.GetEvent<CustomGeneralSkillChanged>().Publish(customGeneralSkill);
                }
            }
        }

        private void UpdateLevel()
        {
            // Shows, for example, "2/3", and the text is bold whenever at least one point is
            // spent.
            View.Level = $"{customGeneralSkill.Level}/{MaximumLevel}";
            View.HasBoldLevelText = customGeneralSkill.Level > 0;
        }

        private void CustomGeneralCountChanged(bool isGeneralSelectable)
        {
            View.IsEnabled = isGeneralSelectable;
        }
    }
}
