/*
 * Indexes generals by their Type string; adding a null item or a duplicate Type throws.
 */
using System.Collections.ObjectModel;

namespace SiedlerSim.Common
{
    public class GeneralCollection : KeyedCollection<string, General>
    {
        protected override string GetKeyForItem(General item)
        {
            ArgumentNullException.ThrowIfNull(item);
            return item.Type;
        }
    }
}
