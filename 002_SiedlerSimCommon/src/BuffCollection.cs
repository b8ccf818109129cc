using System;
using System.Collections.ObjectModel;

namespace SiedlerSim.Common;

public class BuffCollection : KeyedCollection<string, Buff>
{
	/// <summary>
	/// Keyed by buff type; a duplicate type in the file makes loading throw.
	/// </summary>
	protected override string GetKeyForItem(Buff item)
	{
		ArgumentNullException.ThrowIfNull(item);

		return item.BuffType;
	}

	/// <summary>
	/// Setzt die Anzeigenamen der Buff-Gruppen.
	/// </summary>
	/// <remarks>
	/// Die Methode sucht bei jedem Buff die zugehörige Gruppe und setzt den Anzeigenamen dieser Gruppe als Eigenschaft des Buffs.
	/// </remarks>
	public void SetBuffGroupDisplayNames(BuffGroupCollection buffGroups)
	{
		ArgumentNullException.ThrowIfNull(buffGroups);

		for (int i = 0; i < Count; i++)
		{
			// Every buff's Group must exist in buffGroups, otherwise the indexer throws
			// KeyNotFoundException.
			this[i].BuffGroupDisplayName = buffGroups[this[i].Group].DisplayName;
		}
	}
}
