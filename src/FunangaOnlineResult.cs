/*
 * Carries the fields of one online result: error status, pay and voucher codes, PIN, identifiers,
 * amount with currency, and dates and times, all as text except the integer error code. Values are
 * set once through the full constructor and read through properties with private setters.
 * InstanceToString derives a key from transaction_id.
 */
namespace NorbeVel
{
  public class FunangaOnlineResult
  {
      /// <summary>
      /// Leaves every string null and errorCode at 0; such an instance cannot be passed to
      /// InstanceToString, which calls ToString on transaction_id.
      /// </summary>
      public FunangaOnlineResult() { }
        public int errorCode { get; private set; }
        public string errorMessage { get; private set; }
        public string paycode { get; private set; }
        public string vouchercode { get; private set; }
        public string requestType { get; private set; }
        public string transaction_id { get; private set; }
        public string business_id { get; private set; }
        public string device_id { get; private set; }
        public string amount { get; private set; }
        public string currency { get; private set; }
        public string date { get; private set; }
        public string time { get; private set; }
        public string productDescr { get; private set; }
        public string expireDate { get; private set; }
        public string reqNo { get; private set; }
        public string pin { get; private set; }
        public string country { get; private set; }

        /// <summary>
        /// The parameter order differs from the property order: pin comes right after vouchercode
        /// here but is assigned near the end, so callers must follow this signature, not the
        /// property list.
        /// </summary>
        public FunangaOnlineResult(int errorCode, string errorMessage,
            string paycode, string vouchercode, string pin,
            string requestType, string transaction_id, string business_id,
            string device_id, string amount, string currency, string date, string time,
            string productDescr, string expireDate ,string reqNo, string country)
        {
            this.errorCode = errorCode;
            this.errorMessage = errorMessage;

            this.paycode = paycode;
            this.vouchercode = vouchercode;
           
            this.requestType = requestType;
            this.transaction_id = transaction_id;
            this.business_id = business_id;
            this.device_id = device_id;

            this.amount = amount;
            this.currency = currency;
            this.date = date;
            this.time = time;
            this.productDescr = productDescr;
            this.expireDate = expireDate;
            this.reqNo = reqNo;
            this.pin = pin;
            this.country = country;
        }

        /// <summary>
        /// Returns "t-" followed by transaction_id, for example "t-98765" for transaction_id
        /// "98765".
        /// </summary>
        public static string InstanceToString(FunangaOnlineResult instance)
        {
            return "t-" + instance.transaction_id.ToString();
        }
    }
}
