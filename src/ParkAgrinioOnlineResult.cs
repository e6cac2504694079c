/*
 * Holds one online result with position, plate, amount, start and stop times, hours, an integer
 * transaction id, messages and error fields. Values come in through the full constructor and are
 * read-only from outside. InstanceToString returns the transaction id as text.
 */
namespace NorbeVel
{
    public class ParkAgrinioOnlineResult
    {        
        public string position { get; private set; }
        public string plate { get; private set; }
        public string amount { get; private set; }
        public string startDt { get; private set; }
        public string stopDt { get; private set; }
        public string RequestType { get; private set; }
        public int transactionId { get; private set; }
        public int errorCode { get; private set; }
        public string errorMessage { get; private set; }
        public string message { get; private set; }
        public string date { get; private set; }
        public string time { get; private set; }
        public string reqNo { get; private set; }
        public string hours { get; private set; }
        public string id { get; private set; }
        /// <summary>
        /// Returns null for a null instance; otherwise the integer transactionId as text with no
        /// "t-" prefix, unlike the other result classes here, so 42 gives "42" and a
        /// default-constructed instance gives "0".
        /// </summary>
        public static string InstanceToString(ParkAgrinioOnlineResult instance)
        {
            if (instance == null)
            {
                return null;
            }

            return instance.transactionId.ToString();
        }


        public ParkAgrinioOnlineResult()
        {

        }

        /// <summary>
        /// Copies all fifteen arguments unchanged; transactionId and errorCode are adjacent int
        /// parameters, so swapping them at a call site still compiles.
        /// </summary>
        public ParkAgrinioOnlineResult(string position, string plate, string amount, string startDt, string stopDt, string RequestType, int transactionId, int errorCode, string errorMessage, string message, string date, string time, string reqNo, string hours, string id)
        {
            this.position = position;
            this.plate = plate;
            this.amount = amount;
            this.startDt = startDt;
            this.stopDt = stopDt;
            this.RequestType = RequestType;
            this.transactionId = transactionId;
            this.errorCode = errorCode;
            this.errorMessage = errorMessage;
            this.message = message;
            this.date = date;
            this.time = time;
            this.reqNo = reqNo;
            this.hours = hours;
            this.id = id;
        }
    }
}
