/*
 * Indexes units by their Type string; adding a null item or a duplicate Type throws.
 */
using System.Collections.ObjectModel;

namespace SiedlerSim.Common
{
    public class UnitCollection : KeyedCollection<string, Unit>
    {
        protected override string GetKeyForItem(Unit item)
        {
            ArgumentNullException.ThrowIfNull(item);
            return item.Type;
        }
    }
}
