/*
 * Picks the text for the current UI language by an exact two-letter code match, e.g. "de";
 * otherwise it takes the first entry, or "<unnamed>" when the collection is empty.
 */
using System.Collections.ObjectModel;
using System.Globalization;

namespace SiedlerSim.Common
{
    public class LocalizedValueCollection : Collection<LocalizedValue>
    {
        public string CurrentValue
        {
            get
            {
                string currentLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
                var result = this.FirstOrDefault(n => n.Language == currentLanguage) ?? this.FirstOrDefault();

                return result != null ? result.Value : "<unnamed>";
            }
        }
    }
}
