/*
 * Manages the list of custom generals and their skill points. Initialize resolves one
 * SkillPresenter per configured skill through the Autofac scope, lays out their views and
 * subscribes to skill and count events. Switching, creating, renaming and deleting a general
 * refresh the general display and hand each SkillPresenter the selected general's matching skill.
 * Skill presenters report level changes back through events, which update the selected general's
 * skill list and the shown sum. CustomGeneralCountChanged is published when the list becomes empty
 * or gains its first entry, which turns skilling off or on.
 */
using Autofac;
using SiedlerSim.Common;
using SiedlerSim.Common.Events;

namespace SiedlerSim.Controls
{
    public class GeneralSkillPresenter(
        IEventAggregator eventAggregator,
        Configuration configuration,
        ILifetimeScope lifetimeScope) : AbstractPresenter<IGeneralSkillView, GeneralSkillPresenter>
    {
        private readonly IEventAggregator eventAggregator = eventAggregator;

        private readonly Configuration configuration = configuration;
        private readonly ILifetimeScope lifetimeScope = lifetimeScope;

        /// <summary>
        /// While false, SwitchCustomGeneral does nothing, so the selection changes caused by
        /// re-sorting in RenameCustomGeneral do not reload the general.
        /// </summary>
        private bool isCustomGeneralReloadEnabled = true;

        /// <summary>
        /// Keyed by skill type, so two configured skills with the same type make Dictionary.Add
        /// throw during InitializeSkills.
        /// </summary>
        private readonly Dictionary<string, SkillPresenter> addedSkillPresenter = [];

        public void Initialize()
        {
            InitializeSkills();
            View.CustomGenerals = configuration.CustomGenerals;
            eventAggregator.GetEvent<CustomGeneralSkillChanged>().Subscribe(CustomGeneralSkillChanged);
            eventAggregator.GetEvent<CustomGeneralSkillRemoved>().Subscribe(CustomGeneralSkillRemoved);
            eventAggregator.GetEvent<CustomGeneralCountChanged>().Subscribe(CustomGeneralCountChanged);

            // The handlers are subscribed first, so this presenter's own handler also receives the
            // false and disables skilling.
            if (configuration.CustomGenerals.Count == 0)
            {
                eventAggregator.GetEvent<CustomGeneralCountChanged>().Publish(false);
            }
        }

        private void InitializeSkills()
        {
            View.BeginAddControls();

            for (int i = 0; i < configuration.Skills.Count; ++i)
            {
                var skillPresenter = lifetimeScope.Resolve<SkillPresenter>(new TypedParameter(typeof(Skill), configuration.Skills[i]));
                // Four controls per row, x = 76 + 80 * column. Rows are counted from the end, so
                // the last skills sit on the top row. With 6 skills, skill 0 goes to (76, 176) and
                // skill 5 to (156, 136).
                View.AddSkillControl(skillPresenter.View, 76 + (i % 4) * 80, 136 + 40 * ((configuration.Skills.Count - i - 1) / 4));
                addedSkillPresenter.Add(configuration.Skills[i].SkillType, skillPresenter);
            }

            View.EndAddControls();
        }

        public void SwitchCustomGeneral()
        {
            if (isCustomGeneralReloadEnabled)
            {
                // With nothing selected, a temporary general of type "General" with no skills is
                // shown. It is never added to the configuration.
                var customGeneral = View.SelectedCustomGeneral ?? new CustomGeneral { GeneralType = "General" };
                View.CustomGeneralName = customGeneral.Name;
                var general = configuration.Generals[customGeneral.GeneralType];
                UpdateGeneral(general);
                UpdateCustomGeneralSkills(customGeneral);
            }
        }

        public void RenameCustomGeneral()
        {
            if (View.SelectedCustomGeneral is not null)
            {
                View.SelectedCustomGeneral.Name = View.CustomGeneralName;

                // Sorting can move the selected entry in the list. The selection is saved and
                // restored while reloading is off, so only the order changes.
                isCustomGeneralReloadEnabled = false;
                var selection = View.SelectedCustomGeneral;
                configuration.CustomGenerals.Sort();
                View.SelectedCustomGeneral = selection;
                isCustomGeneralReloadEnabled = true;
            }
        }

        public void CreateCustomGeneral()
        {
            var customGeneral = new CustomGeneral { Name = "General", GeneralType = "General" };
            configuration.CustomGenerals.Add(customGeneral);
            View.SelectedCustomGeneral = customGeneral;

            // A count of 1 means the list has just gone from empty to non-empty, so skilling is
            // enabled only on that step.
            if (configuration.CustomGenerals.Count == 1)
            {
                eventAggregator.GetEvent<CustomGeneralCountChanged>().Publish(true);
            }

            SwitchCustomGeneral();
        }

        public void DeleteCustomGeneral()
        {
            configuration.CustomGenerals.Remove(View.SelectedCustomGeneral);
            // After removal the view's selection may be another general or none. The reload then
            // shows that general, or the temporary default one.
            SwitchCustomGeneral();

            if (configuration.CustomGenerals.Count == 0)
            {
                eventAggregator.GetEvent<CustomGeneralCountChanged>().Publish(false);
            }
        }

        public void SwitchGeneralTypeUp()
        {
            SwitchGeneralType(1);
        }

        public void SwitchGeneralTypeDown()
        {
            SwitchGeneralType(-1);
        }

        public void SwitchGeneralType(int direction)
        {
            var general = configuration.Generals[View.SelectedCustomGeneral.GeneralType];
            // Wraps around both ends. With 3 generals, going up from index 2 gives 3 and becomes
            // 0, and going down from 0 gives -1 and becomes 2.
            int index = configuration.Generals.IndexOf(general) + direction;

            if (index >= configuration.Generals.Count)
            {
                index = 0;
            }

            if (index < 0)
            {
                index = configuration.Generals.Count - 1;
            }

            general = configuration.Generals[index];
            View.SelectedCustomGeneral.GeneralType = general.Type;
            // Only the general type and its display change here; the custom general's skills are
            // kept.
            eventAggregator.GetEvent<CustomGeneralTypeChanged>().Publish(general);
            UpdateGeneral(general);
        }

        private void UpdateCustomGeneralSkills(CustomGeneral customGeneral)
        {
            foreach (var skillPresenter in addedSkillPresenter)
            {
                // A skill the general lacks yields null, which SetCustomGeneralSkill replaces with
                // a fresh level-0 skill.
                var customGeneralSkill = customGeneral.Skills.SingleOrDefault(s => s.SkillType == skillPresenter.Key);
                skillPresenter.Value.SetCustomGeneralSkill(customGeneralSkill);
            }

            UpdateSkillSum(customGeneral);
        }

        private void UpdateGeneral(General general)
        {
            View.GeneralIcon = configuration.Icons[general.IconNumber];
            View.GeneralName = general.DisplayName;
            View.GeneralToolTipText = general.GetToolTipText();
        }

        private void UpdateSkillSum(CustomGeneral customGeneral)
        {
            int sum = customGeneral.Skills.Sum(s => s.Level);
            // The sum is shown against a fixed 21, which this method does not enforce.
            View.CustomGeneralSkillSum = $"{sum} / 21";
        }

        private void CustomGeneralSkillChanged(CustomGeneralSkill customGeneralSkill)
        {
            if (View.SelectedCustomGeneral is not null)
            {
                // Contains takes the skill type. The object is added only the first time; later
                // changes alter that same object held by the SkillPresenter, so only the sum needs
                // refreshing.
                if (!View.SelectedCustomGeneral.Skills.Contains(customGeneralSkill.SkillType))
                {
                    View.SelectedCustomGeneral.Skills.Add(customGeneralSkill);
                }

                UpdateSkillSum(View.SelectedCustomGeneral);
            }
        }

        private void CustomGeneralSkillRemoved(string skillType)
        {
            // Expects a selected general that already holds this skill type, as SkillPresenter
            // publishes this event only when a level drops to 0.
            var skill = View.SelectedCustomGeneral.Skills[skillType];
            View.SelectedCustomGeneral.Skills.Remove(skill);
            UpdateSkillSum(View.SelectedCustomGeneral);
        }

        private void CustomGeneralCountChanged(bool isGeneralSelectable)
        {
            View.IsSkillingEnabled = isGeneralSelectable;
        }
    }
}
