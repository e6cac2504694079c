using System.Globalization;
using System.Reflection;

namespace NorbeVel
{
    /// <summary>
    /// Parses the texts that online services return.
    /// </summary>
    public static class ParsingUtils
    {
        /// <summary>
        /// Parses a decimal with the invariant culture.
        /// </summary>
        /// <exception cref="IxveliaException">The text is null or cannot be parsed.</exception>
        public static decimal ParseDecimal(string text, string fieldName)
        {
            decimal value;

            if (text == null || !decimal.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out value))
            {
                throw new IxveliaException("Value '" + text + "' of field '" + fieldName + "' cannot be parsed as Decimal.", MethodBase.GetCurrentMethod());
            }

            return value;
        }
    }
}
