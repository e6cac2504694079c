/*
 * Describes one ticket reservation result and the individual tickets in it. Ticket365OnlineResult
 * carries error status, reservation, event and payment details, and an array of Ticket365ticket
 * lines, each naming a holder, seat position, ticket type and barcode. Both types are filled
 * through full constructors and expose read-only properties. InstanceToString maps a result to a
 * key built from transactionId.
 */
namespace NorbeVel
{
  public class Ticket365OnlineResult
  {
        public int errorCode { get; private set; }
        public string errorMessage { get; private set; }
        public string reservation { get; private set; }
        public string eventName { get; private set; }
        public string requestType { get; private set; }
        public string transactionId { get; private set; }
      public string auth { get; private set; }
      public string numoftickets { get; private set; }
      public string amount { get; private set; }
      public string venue { get; private set; }
      public string eventdate { get; private set; }
      public string expiredate { get; private set; }
      public string reqNo { get; private set; }
      public string date { get; private set; }
      public string time { get; private set; }

      public string fee { get; private set; }
      public string fname { get; private set; }
      public string lname { get; private set; }
      
      /// <summary>
      /// payment_completed and code are integers, unlike the text fields around them; with the
      /// parameterless constructor both are 0.
      /// </summary>
      public int payment_completed { get; private set; }
      public int code { get; private set; }
      public string totalAmount { get; private set; }
      /// <summary>
      /// Holds the array passed to the constructor itself, not a copy, so the caller and this
      /// result share its elements; numoftickets is stored separately and is not checked against
      /// the array length.
      /// </summary>
      public Ticket365ticket[] lines { get; private set; }

      public Ticket365OnlineResult()
      {
      }
      /// <summary>
      /// The parameter order differs from the properties: fee, totalAmount, fname and lname come
      /// before code and payment_completed, and the RequestType argument maps to requestType.
      /// </summary>
      public Ticket365OnlineResult(int errorCode, string errorMessage,
          string reservation, 
          string eventName, 
          string RequestType,
          string transactionId,
          string auth,
          string numoftickets,
          string amount,
          string venue,
          string eventdate,
          string expiredate,
          string reqNo,
          string date,
          string time, 
          string fee,
          string totalAmount, 
          string fname, 
          string lname,
          int code,
          int payment_completed,
          Ticket365ticket[] lines
          )
      {
          this.errorCode = errorCode;
          this.errorMessage = errorMessage;

          this.reservation = reservation;
          this.eventName = eventName;
          this.requestType = RequestType;
          this.transactionId = transactionId;
          this.auth = auth;
          this.numoftickets = numoftickets;
          this.amount = amount;
          this.venue = venue;
          this.eventdate = eventdate;
          this.expiredate = expiredate;
          this.reqNo = reqNo;
          this.date = date;
          this.time = time;
          
          this.fee = fee;
          this.totalAmount = totalAmount;
          this.fname = fname;
          this.lname = lname;
          
          this.code = code;
          this.payment_completed = payment_completed;         

          this.lines = lines;
      }

      /// <summary>
      /// Returns "t-" plus transactionId, for example "t-3001"; transactionId must be non-null
      /// because ToString is called on it.
      /// </summary>
      public static string InstanceToString(Ticket365OnlineResult instance)
      {
          return "t-" + instance.transactionId.ToString();
      }
    }

  public class Ticket365ticket
  {
      public string name { get; private set; }
      public string surname { get; private set; }
      public string area { get; private set; }
      public string row { get; private set; }
      public string seat { get; private set; }
      public string tickettype { get; private set; }
      public string barcode { get; private set; }

      public Ticket365ticket()
      {
      }
      /// <summary>
      /// Copies the seven strings unchanged; fname and lname on the parent result are separate from
      /// each ticket's name and surname.
      /// </summary>
      public Ticket365ticket(string name, string surname, string area, string row, string seat, string tickettype, string barcode)
      {

          this.name = name;
          this.surname = surname;
          this.area = area;
          this.row = row;
          this.seat = seat;
          this.tickettype = tickettype;
          this.barcode = barcode;
      }
  }

   
}
