/*
 * Joins abilities after a prefix, then breaks the text into lines of up to 60 characters at
 * whitespace, replacing each separating whitespace with CRLF.
 */
using System.Text.RegularExpressions;

namespace SiedlerSim.Common;

public static class ToolTipHelper
{
    public static string GetWrappedText(string preText, IEnumerable<string> abilities)
    {
        var text = string.Join(", ", abilities);
        text = preText + text;

        return GetWrappedText(text);
    }

    public static string GetWrappedText(string line)
    {
        return WrapRegex.Replace(line, "$1\r\n");
    }

    private static readonly Regex WrapRegex = new(@"(.{1,60})(?:\s|$)");
}
