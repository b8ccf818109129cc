/*
 * Keyed list of adventures looked up by their Type element; adding null throws.
 */
using System;
using System.Collections.ObjectModel;

namespace SiedlerSim.Common;

public class AdventureCollection : KeyedCollection<string, Adventure>
{
	protected override string GetKeyForItem(Adventure item)
	{
		ArgumentNullException.ThrowIfNull(item);

		return item.AdventureType;
	}
}
