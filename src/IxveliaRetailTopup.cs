/*
 * Holds a retail top-up result as a mutable value type. It carries an error code and message,
 * top-up details, sales limits and running totals, three extra strings, agent and affiliation
 * data, and two spare strings. The constructor copies each of its 28 arguments into the matching
 * field, and InstanceToString builds a short label from the transaction id.
 */
namespace NorbeVel
{
    public struct IxveliaRetailTopup
    {
        /// <summary>
        /// The fields are public on a struct, so assigning an instance copies all 28 of them;
        /// changing ErrorCode on a copy leaves the source unchanged.
        /// </summary>
        public int ErrorCode;
        public string ErrorMessage;
        public string TopupDate;
        public string TopupTime;
        public string TopupProductDescription;
        public string TopupSerial;
        public string TopupPin;
        /// <summary>
        /// TopupPrice is a double while the limits and running totals are decimal, so combining
        /// them needs an explicit conversion.
        /// </summary>
        public double TopupPrice;
        public string TopupExpirationDate;
        public int TopupTrnId;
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
        public int AgentId;
        public string AgentCode;
        public int AffilCodeDisplayType;
        public string AffiliationCode;
        public string Spare1;
        public string Spare2;
        #region constructor
        public IxveliaRetailTopup(int errorCode, string errorMessage, string topupDate, string topupTime,
            string topupProductDescription, string topupSerial, string topupPin, double topupPrice,
            string topupExpirationDate, int topupTrnId, decimal dayLimit, decimal weekLimit, decimal lastPayable, 
            decimal runningWeekSales, decimal runningPayments, decimal runningDaySales, 
            decimal runningCredit, decimal weekLimitBalance, decimal dayLimitBalance, string extraInfo1, string extraInfo2, string extraInfo3, 
            int agentId, string agentCode, int affilCodeDisplayType, string affiliationCode, string spare1, string spare2)
        {
            // Every field is assigned here, as a struct constructor requires. Because the
            // parameter names differ from the field names in case, this. is not needed, though it
            // does no harm.
            this.ErrorCode = errorCode;
            this.ErrorMessage = errorMessage;
            this.TopupDate = topupDate;
            this.TopupTime = topupTime;
            this.TopupProductDescription = topupProductDescription;
            this.TopupSerial = topupSerial;
            this.TopupPin = topupPin;
            this.TopupPrice = topupPrice;
            this.TopupExpirationDate = topupExpirationDate;
            this.TopupTrnId = topupTrnId;
            this.DayLimit = dayLimit;
            this.WeekLimit = weekLimit;
            this.LastPayable = lastPayable;
            this.RunningWeekSales = runningWeekSales;
            this.RunningPayments = runningPayments;
            this.RunningDaySales = runningDaySales;
            this.RunningCredit = runningCredit;
            this.WeekLimitBalance = weekLimitBalance;
            this.DayLimitBalance = dayLimitBalance;
            this.ExtraInfo1 = extraInfo1;
            this.ExtraInfo2 = extraInfo2;
            this.ExtraInfo3 = extraInfo3;
            this.AgentId = agentId;
            this.AgentCode = agentCode;
            this.AffilCodeDisplayType = affilCodeDisplayType;
            this.AffiliationCode = affiliationCode;
            this.Spare1 = spare1;
            this.Spare2 = spare2;
        }
        #endregion constructor
        #region methods
        /// <summary>
        /// The instance arrives by value and cannot be null: TopupTrnId 4512 yields "t-4512", and a
        /// default-constructed instance yields "t-0".
        /// </summary>
        public static string InstanceToString(IxveliaRetailTopup instance)
        {
            return "t-" + instance.TopupTrnId.ToString();
        }
        #endregion methods
    }
}
