/*
 * Keyed list of buff groups indexed by type, which BuffCollection.SetBuffGroupDisplayNames uses to
 * find each buff's group name.
 */
using System;
using System.Collections.ObjectModel;

namespace SiedlerSim.Common;

public class BuffGroupCollection : KeyedCollection<string, BuffGroup>
{
	/// <inheritdoc />
	protected override string GetKeyForItem(BuffGroup item)
	{
		ArgumentNullException.ThrowIfNull(item);

		return item.BuffGroupType;
	}
}
