/*
 * Keyed list of camps looked up by CampType; adding null throws.
 */
using System;
using System.Collections.ObjectModel;

namespace SiedlerSim.Common;

public class CampCollection : KeyedCollection<string, Camp>
{
	protected override string GetKeyForItem(Camp item)
	{
		ArgumentNullException.ThrowIfNull(item);

		return item.CampType;
	}
}
