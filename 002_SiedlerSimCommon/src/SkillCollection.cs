/*
 * Indexes skills by SkillType; adding a null item or a duplicate SkillType throws.
 */
using System.Collections.ObjectModel;

namespace SiedlerSim.Common
{
    public class SkillCollection : KeyedCollection<string, Skill>
    {
        protected override string GetKeyForItem(Skill item)
        {
            ArgumentNullException.ThrowIfNull(item);
            return item.SkillType;
        }
    }
}
