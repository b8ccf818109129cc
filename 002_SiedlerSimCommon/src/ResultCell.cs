/*
 * Immutable display cell that holds text, font style and colour for a result grid. The
 * constructors chain down to the primary one, with regular style and black as defaults, and
 * numbers become text in the current culture. Equality, both operators and the hash look only at
 * Value, compared case-insensitively with invariant rules. For example, "Abc" in bold red equals
 * "ABC" in regular black.
 */
using System.Drawing;

namespace SiedlerSim.Common
{
    public readonly struct ResultCell(string value, FontStyle fontStyle, Color color) : IEquatable<ResultCell>
    {   
        /// <summary>
        /// new ResultCell() gives an empty string, but default(ResultCell) skips constructors and
        /// leaves Value null, which GetHashCode maps to 0.
        /// </summary>
        public ResultCell() : this(string.Empty)
        {
        }
        public ResultCell(int value) : this(value.ToString())
        {
        }
        public ResultCell(double value) : this(value.ToString())
        {
        }
        public ResultCell(string value)
            : this(value, FontStyle.Regular)
        {
        }
        public ResultCell(string value, FontStyle fontStyle)
            : this(value, fontStyle, Color.Black)
        {
        }
        public string Value { get; } = value;
        public FontStyle FontStyle { get; } = fontStyle;
        public Color Color { get; } = color;
        public override bool Equals(object obj)
        {
            if (obj is ResultCell other)
            {
                return Equals(other);
            }
            return false;
        }
        /// <summary>
        /// Compares only Value, ignoring case, as GetHashCode does.
        /// </summary>
        public bool Equals(ResultCell other)
        {
            return string.Equals(Value, other.Value, StringComparison.InvariantCultureIgnoreCase);
        }
        public override int GetHashCode()
        {
            return Value is null ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(Value);
        }
        public static bool operator ==(ResultCell left, ResultCell right)
        {
            return left.Equals(right);
        }
        public static bool operator !=(ResultCell left, ResultCell right)
        {
            return !(left == right);
        }
    }
}
