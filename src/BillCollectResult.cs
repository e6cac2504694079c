namespace NorbeVel
{
    /// <summary>
    /// Container object for [BillCollect] method output data.
    /// </summary>
    public class BillCollectResult
    {
        /// <summary>
        /// Gets barcode which does include payment code.
        /// </summary>
        public string Barcode1 { get; private set; }
        /// <summary>
        /// Gets barcode which does not include payment code.
        /// </summary>
        public string Barcode2 { get; private set; }
        /// <summary>
        /// Gets payment code.
        /// </summary>
        public string PaymentCode { get; private set; }
        /// <summary>
        /// Gets payment amount.
        /// </summary>
        public decimal PaymentAmount { get; private set; }
        /// <summary>
        /// Gets customer name.
        /// </summary>
        public string CustomerName { get; private set; }
        /// <summary>
        /// Gets customer phone number.
        /// </summary>
        public string CustomerPhone { get; private set; }
        /// <summary>
        /// Gets supply number.
        /// </summary>
        public string SupplyNumber { get; private set; }
        /// <summary>
        /// Gets bill amount to be paid excluding fees and taxes.
        /// </summary>
        public decimal ScanValue { get; private set; }
        /// <summary>
        /// Gets bill fee.
        /// </summary>
        public decimal ScanFee { get; private set; }
        /// <summary>
        /// Gets fee tax.
        /// </summary>
        public decimal ScanFeeTax { get; private set; }
        /// <summary>
        /// Gets paid amount.
        /// </summary>
        public decimal PaidTotal { get; private set; }
        /// <summary>
        /// Gets station user code.
        /// </summary>
        public string StationUserCode { get; private set; }
        /// <summary>
        /// Gets transaction date.
        /// </summary>
        public string Date { get; private set; }
        /// <summary>
        /// Gets transaction time.
        /// </summary>
        public string Time { get; private set; }
        /// <summary>
        /// Gets transaction ID.
        /// </summary>
        public int TransactionId { get; private set; }

        /// <summary>
        /// Initializes instance with the specified parameters.
        /// </summary>
        public BillCollectResult(string barcode1, string barcode2, string paymentCode, decimal paymentAmount,
            string customerName, string customerPhone, string supplyNumber, decimal scanValue, decimal scanFee, decimal scanFeeTax,
            decimal paidTotal, string stationUserCode, string date, string time, int transactionId)
        {
            Barcode1 = barcode1;
            Barcode2 = barcode2;
            PaymentCode = paymentCode;
            PaymentAmount = paymentAmount;
            CustomerName = customerName;
            CustomerPhone = customerPhone;
            SupplyNumber = supplyNumber;
            ScanValue = scanValue;
            ScanFee = scanFee;
            ScanFeeTax = scanFeeTax;
            PaidTotal = paidTotal;
            StationUserCode = stationUserCode;
            Date = date;
            Time = time;
            TransactionId = transactionId;
        }

        public static string InstanceToString(BillCollectResult instance)
        {
            if (instance == null)
            {
                return null;
            }
            return "t-" + instance.TransactionId.ToString();
        }
    }
}
