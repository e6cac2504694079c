/*
 * Holds one outcome of an online operation as a set of text fields plus an integer error code,
 * filled once through the full constructor. InstanceToString turns a result into a key built from
 * its refcode.
 */
using NorbeVel;

namespace NorbeVel
{
    public class Cash2CodeOnlineResult
  {
      public Cash2CodeOnlineResult() { }
      public int errorCode { get; private set; }
        public string errorMessage { get; private set; }
        
        public string amount { get; private set; }
        public string cashierId { get; private set; }
        public string merchantId { get; private set; }
        public string trefcode { get; private set; }
      public string refcode { get; private set; }
      public string date { get; private set; }
        public string time { get; private set; }
        public string productDescr { get; private set; }
        public string reqNo { get; private set; }
      
      
      
      /// <summary>
      /// Copies each argument into the property of the same name without checks; because the
      /// setters are private and no other member assigns them, this constructor is the only place
      /// values are set.
      /// </summary>
      public Cash2CodeOnlineResult(int errorCode, string errorMessage,string amount, string cashierId, string merchantId,
          string trefcode, string refcode,
          string date, string time, string productDescr, string reqNo)
      {
          this.errorCode = errorCode;
          this.errorMessage = errorMessage;

          this.amount = amount;
          this.cashierId = cashierId;
          this.merchantId = merchantId;
          this.trefcode = trefcode;
          this.refcode = refcode;
          this.date = date;
          this.time = time;
          this.productDescr = productDescr;
          this.reqNo = reqNo;
      }

      /// <summary>
      /// Prefixes refcode with "t-", so refcode "12345" yields "t-12345"; instance and refcode must
      /// be non-null because both are dereferenced.
      /// </summary>
      public static string InstanceToString(Cash2CodeOnlineResult instance)
      {
          return "t-" + instance.refcode.ToString();
      }
    }
}
