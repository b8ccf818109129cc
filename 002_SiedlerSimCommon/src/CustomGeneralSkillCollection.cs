/*
 * Skills of one custom general keyed by skill type; adding a second entry with the same type
 * throws.
 */
using System;
using System.Collections.ObjectModel;

namespace SiedlerSim.Common;

public class CustomGeneralSkillCollection : KeyedCollection<string, CustomGeneralSkill>
{
	protected override string GetKeyForItem(CustomGeneralSkill item)
	{
		ArgumentNullException.ThrowIfNull(item);

		return item.SkillType;
	}
}
