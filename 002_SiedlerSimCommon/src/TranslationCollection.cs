/*
 * Indexes translations by Key; adding a null item or a duplicate Key throws an exception.
 */
using System.Collections.ObjectModel;

namespace SiedlerSim.Common
{
    public class TranslationCollection : KeyedCollection<string, Translation>
    {
        protected override string GetKeyForItem(Translation item)
        {
            ArgumentNullException.ThrowIfNull(item);
            return item.Key;
        }
    }
}
