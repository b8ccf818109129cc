/*
 * Bindable list of custom generals that can be sorted by name in place.
 */
using System;
using System.ComponentModel;

namespace SiedlerSim.Common;

public class CustomGeneralCollection : BindingList<CustomGeneral>
{
	public void Sort()
	{
		CustomGeneral[] items = new CustomGeneral[Count];
		CopyTo(items, 0);
		Array.Sort(items);

		// Change events are muted while the list is rebuilt, so listeners get a single reset
		// notification instead of one per cleared or added item. The finally block restores the
		// previous setting even if the rebuild fails.
		bool raiseListChangedEvents = RaiseListChangedEvents;
		RaiseListChangedEvents = false;

		try
		{
			ClearItems();

			foreach (CustomGeneral item in items)
			{
				Add(item);
			}
		}
		finally
		{
			RaiseListChangedEvents = raiseListChangedEvents;
			ResetBindings();
		}
	}
}
