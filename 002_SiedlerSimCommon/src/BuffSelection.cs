/*
 * Bindable list of the buffs that are not activated, kept in the same order as the configuration's
 * buff list. The constructor fills it from the last selected adventure and leaves out that
 * adventure's buffs. GetActivatedBuffs returns the complement, also in configuration order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace SiedlerSim.Common;

public class BuffSelection : BindingList<Buff>
{
	private readonly BuffCollection allBuffs;

	public BuffSelection(Configuration configuration)
	{
		ArgumentNullException.ThrowIfNull(configuration);

		allBuffs = configuration.Buffs;
		Reset(configuration.Adventures[configuration.LastSelectedAdventure].Buffs);
	}

	public new void Add(Buff buff)
	{
		ArgumentNullException.ThrowIfNull(buff);

		int buffIndex = allBuffs.IndexOf(buff);
		
		// Inserts before the first selected buff that comes later in allBuffs. Example: allBuffs
		// A,B,C and selection A,C; adding B inserts at index 1, giving A,B,C.
		for (int selectionIndex = 0; selectionIndex < Count; selectionIndex++)
		{
			if (buffIndex < allBuffs.IndexOf(this[selectionIndex]))
			{
				Insert(selectionIndex, buff);
				return;
			}
		}

		base.Add(buff);
	}

	public void Reset(IList<string> buffs)
	{
		ArgumentNullException.ThrowIfNull(buffs);

		// Skips the rebuild when every buff is already listed and none is to be excluded.
		if (Count == allBuffs.Count && buffs.Count == 0)
		{
			return;
		}

		Clear();

		foreach (Buff buff in allBuffs)
		{
			if (!buffs.Contains(buff.BuffType))
			{
				base.Add(buff);
			}
		}
	}

	public IEnumerable<Buff> GetActivatedBuffs()
	{
		foreach (Buff buff in allBuffs)
		{
			if (!Contains(buff))
			{
				yield return buff;
			}
		}
	}
}
