/*
 * Holds the outcome of a retail ACS request as a mutable value type. It carries an error code and
 * message, top-up details, ACS station, branch and response text, sales limits and running totals,
 * and three extra strings, plus string constants for shipment and activation codes. The
 * constructor copies each of its 25 arguments into the matching field, and InstanceToString labels
 * the instance by its transaction id.
 */
namespace NorbeVel
{
    public struct IxveliaRetailACSResult
    {
      public int ErrorCode;
      public string ErrorMessage;
      public string TopupDate;
      public string TopupTime;
      public string TopupProductDescription;
      public string TopupSerial;
      public string TopupPin;
      /// <summary>
      /// TopupPrice is a double while the limit and running-total fields are decimal, so arithmetic
      /// mixing them needs an explicit conversion.
      /// </summary>
      public double TopupPrice;
      public string TopupExpirationDate;
      public int TopupTrnId;
      public string ACSStation;
      public string ACSBranch;
      public string ACSResponse;
      public decimal DayLimit;
      public decimal WeekLimit;
      public decimal LastPayable;
      public decimal RunningWeekSales;
      public decimal RunningPayments;
      public decimal RunningDaySales;
      public decimal RunningCredit;
      public decimal WeekLimitBalance;
      public decimal DayLimitBalance;
      public string ExtraInfo1;
      public string ExtraInfo2;
      public string ExtraInfo3;

      /// <summary>
      /// The groups reuse the same strings: ACS_SHIPMENT_TYPE1, ACS_ACTIVATION_TYPE1 and
      /// ACS_SHIPMENT_ENERGA all equal "1", so a raw value alone does not show which group it came
      /// from.
      /// </summary>
      public const string ACS_SHIPMENT_TYPE1 = "1";
      public const string ACS_SHIPMENT_TYPE2 = "2";
      public const string ACS_ACTIVATION_TYPE1 = "1";
      public const string ACS_ACTIVATION_TYPE2 = "2";
      public const string ACS_SHIPMENT_ANENERGA = "0";
      public const string ACS_SHIPMENT_ENERGA = "1";
      public const string ACS_SHIPMENT_AKIRA = "2";
        #region constructor
        public IxveliaRetailACSResult(int errorCode, string errorMessage, string topupDate, string topupTime,
            string topupProductDescription, string topupSerial, string topupPin, double topupPrice, string topupExpirationDate,
            int topupTrnId, string ACSStation, string ACSBranch, string ACSResponse, decimal dayLimit, decimal weekLimit, decimal lastPayable,
            decimal runningWeekSales, decimal runningPayments, decimal runningDaySales, 
            decimal runningCredit, decimal weekLimitBalance, decimal dayLimitBalance, string extraInfo1, string extraInfo2, string extraInfo3)
        {
            ErrorCode = errorCode;
            ErrorMessage = errorMessage;
            TopupDate = topupDate;
            TopupTime = topupTime;
            TopupProductDescription = topupProductDescription;
            TopupSerial = topupSerial;
            TopupPin = topupPin;
            TopupPrice = topupPrice;
            TopupExpirationDate = topupExpirationDate;
            TopupTrnId = topupTrnId;
            // These three parameters share their field names, so the this. prefix is what sends
            // the value to the field instead of back to the parameter.
            this.ACSStation = ACSStation;
            this.ACSBranch = ACSBranch;
            this.ACSResponse = ACSResponse;
            DayLimit = dayLimit;
            WeekLimit = weekLimit;
            LastPayable = lastPayable;
            RunningWeekSales = runningWeekSales;
            RunningPayments = runningPayments;
            RunningDaySales = runningDaySales;
            RunningCredit = runningCredit;
            WeekLimitBalance = weekLimitBalance;
            DayLimitBalance = dayLimitBalance;
            ExtraInfo1 = extraInfo1;
            ExtraInfo2 = extraInfo2;
            ExtraInfo3 = extraInfo3;
        }
        #endregion constructor
        #region methods
        /// <summary>
        /// The struct is passed by value, so there is no null case: TopupTrnId 4512 gives "t-4512",
        /// and a default instance gives "t-0".
        /// </summary>
        public static string InstanceToString(IxveliaRetailACSResult instance)
        {
            return "t-" + instance.TopupTrnId.ToString();
        }
        #endregion methods
    }
}
