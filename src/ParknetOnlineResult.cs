/*
 * Holds one online result describing a plate, zone, department, validity period and end time,
 * along with error fields, identifiers, date and time. The full constructor sets every property
 * once, and outside code can only read them. InstanceToString derives a key from transactionId.
 */
namespace NorbeVel
{
    public class ParknetOnlineResult
    {
        public int errorCode { get; private set; }
        public string errorMessage { get; private set; }
        public string id { get; private set; }
        public string department_name { get; private set; }
        public string zone { get; private set; }
        public string plate { get; private set; }
        /// <summary>
        /// valid_period is the only integer among the data fields; this class sets no unit or range
        /// for it.
        /// </summary>
        public int valid_period { get; private set; }
        public string end_time { get; private set; }
        public string value { get; private set; }
        public string plate_type { get; private set; }
        public string date { get; private set; }
        public string time { get; private set; }        
        public string transactionId { get; private set; }
        public string reqNo { get; private set; }

        public ParknetOnlineResult()
        {
        }
        /// <summary>
        /// Properties are assigned in a different order than the parameters, which has no effect
        /// since each is a plain copy.
        /// </summary>
        public ParknetOnlineResult(int errorCode,
            string errorMessage,
            string id,
            string department_name,
            string zone,
            string plate,
            int valid_period,
            string end_time,
            string value,
            string plate_type,
            string date,
            string time,            
            string transactionId,
            string reqNo)
        {
            this.errorCode = errorCode;
            this.errorMessage = errorMessage;

            this.id = id;
            this.department_name = department_name;
            this.zone = zone;
            this.plate = plate;
            this.valid_period = valid_period;
            this.date = date;
            this.time = time;
            this.end_time = end_time;
            this.value = value;
            this.plate_type = plate_type;
            this.transactionId = transactionId;
            this.reqNo = reqNo;            
        }

        /// <summary>
        /// Prefixes transactionId with "t-"; a null transactionId yields "t-", and "700" yields
        /// "t-700".
        /// </summary>
        public static string InstanceToString(ParknetOnlineResult instance)
        {
            return "t-" + instance.transactionId;
        }
    }
}
