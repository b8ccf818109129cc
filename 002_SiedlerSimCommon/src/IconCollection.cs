using System.Collections.ObjectModel;
using Image = System.Drawing.Image;

namespace SiedlerSim.Common
{
    /// <summary>
    /// Index-tolerant icon list, so a stale IconNumber never throws.
    /// </summary>
    public class IconCollection : Collection<Image>
    {
        /// <summary>
        /// Gets a icon image from the collection. If the index is wrong, an 'unknown' icon is returned.
        /// </summary>
        /// <param name="index">A zero based index that represents the index of the icon.</param>
        /// <returns>The icon given.</returns>
        public new Image this[int index]
        {
            get
            {
                if (index < Count && index >= 0)
                {
                    return base[index];
                }
                else
                {
                    return Properties.Resources.unknown;
                }
            }
        }
    }
}
