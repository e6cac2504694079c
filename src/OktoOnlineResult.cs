/*
 * Represents one online payment result with its error status, amount, fee breakdown, identifiers,
 * status and timestamps, all kept as strings except the integer error code. A caller fills it
 * through the full constructor, and the properties are read-only from outside. InstanceToString
 * gives a key based on transId.
 */
using NorbeVel;

namespace NorbeVel
{
    public class OktoOnlineResult
    {
        public int errorCode { get; private set; }
        public string errorMessage { get; private set; }

        public string amount { get; private set; }
        public string cashierId { get; private set; }
        public string fee { get; private set; }
        public string merchantFee { get; private set; }
        public string operatorCommission { get; private set; }
        public string date { get; private set; }
        public string time { get; private set; }
        public string paymentRequestId { get; private set; }
        public string referenceId { get; private set; }
        public string transId { get; private set; }
        public string status { get; private set; }
        public string type { get; private set; }
        public string requestDate { get; private set; }
        public string reqNo { get; private set; }

        /// <summary>
        /// Leaves every string null and errorCode at 0.
        /// </summary>
        public OktoOnlineResult() { }
        /// <summary>
        /// Assigns each argument to its same-named property unchanged; amount, fee, merchantFee and
        /// operatorCommission stay as strings, so any arithmetic on them needs parsing by the
        /// caller.
        /// </summary>
        public OktoOnlineResult(
            int errorCode,
            string errorMessage,
            string amount,
            string cashierId,
            string fee,
            string merchantFee,
            string operatorCommission,
            string date,
            string time,
            string paymentRequestId,
            string referenceId,
            string transId,
            string status,
            string type,
            string requestDate,
            string reqNo)
        {
            this.errorCode = errorCode;
            this.errorMessage = errorMessage;

            this.amount = amount;
            this.cashierId = cashierId;
            this.fee = fee;
            this.merchantFee = merchantFee;
            this.operatorCommission = operatorCommission;
            this.date = date;
            this.time = time;

            this.paymentRequestId = paymentRequestId;
            this.referenceId = referenceId;
            this.transId = transId;
            this.status = status;

            this.type = type;
            this.requestDate = requestDate;
            this.reqNo = reqNo;
        }

        /// <summary>
        /// Concatenates "t-" with transId without calling ToString, so a null transId gives just
        /// "t-" instead of throwing, and transId "555" gives "t-555"; the instance itself must be
        /// non-null.
        /// </summary>
        public static string InstanceToString(OktoOnlineResult instance)
        {
            return "t-" + instance.transId;
        }
    }
}
