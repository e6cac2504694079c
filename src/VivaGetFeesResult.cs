using NorbeVel;
using System.Globalization;

namespace NorbeVel
{
    /// <summary>
    /// Container object for [GetFees] method output data.
    /// </summary>
    public class VivaGetFeesResult
    {
        /// <summary>
        /// Gets respond code.
        /// </summary>
        public int RespondCode { get; private set; }
        /// <summary>
        /// Gets respond description.
        /// </summary>
        public string RespondDescription { get; private set; }
        /// <summary>
        /// Gets calculated fee amount.
        /// </summary>
        public decimal Fee { get; private set; }
        /// <summary>
        /// Gets time stamp for the response.
        /// </summary>
        public string TimeStamp { get; private set; }

        /// <summary>
        /// Initializes instance with the specified parameters.
        /// </summary>
        public VivaGetFeesResult(int respondCode, string respondDescription, string fee, string timeStamp)
        {
            RespondCode = respondCode;
            RespondDescription = respondDescription;
            Fee = ParsingUtils.ParseDecimal(fee, "fee");
            TimeStamp = timeStamp;
        }

        public static string InstanceToString(VivaGetFeesResult instance)
        {
            if (instance == null)
            {
                return null;
            }
            return instance.Fee.ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
