using System;

namespace NorbeVel
{
    /// <summary>
    /// Container object for [BillValidate] method output data.
    /// </summary>
    public class BillValidateResult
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
        /// Gets previously entered bill expiration date.
        /// </summary>
        public DateTime ExpirationDateInput { get; private set; }
        /// <summary>
        /// Gets customer name.
        /// </summary>
        public string CustomerName { get; private set; }
        /// <summary>
        /// Gets customer phone number.
        /// </summary>
        public string CustomerPhone { get; private set; }
        /// <summary>
        /// Gets or sets payer name.
        /// </summary>
        public string PayerName { get; set; }
        /// <summary>
        /// Gets or sets payer phone number.
        /// </summary>
        public string PayerPhone { get; set; }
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
        /// Gets final bill amount to be paid.
        /// </summary>
        public decimal ScanTotal { get; private set; }
        /// <summary>
        /// Gets expiration date.
        /// </summary>
        public string ExpirationDateResponse { get; private set; }

        /// <summary>
        /// Initializes instance with the specified parameters.
        /// </summary>
        public BillValidateResult(string barcode1, string barcode2, string paymentCode, decimal paymentAmount,
            DateTime expirationDateInput, string customerName, string customerPhone, string payerName, string payerPhone,
            string supplyNumber, decimal scanValue, decimal scanFee, decimal scanFeeTax, decimal scanTotal, string expirationDateResponse)
        {
            Barcode1 = barcode1;
            Barcode2 = barcode2;
            PaymentCode = paymentCode;
            PaymentAmount = paymentAmount;
            ExpirationDateInput = expirationDateInput;
            CustomerName = customerName;
            CustomerPhone = customerPhone;
            PayerName = payerName;
            PayerPhone = payerPhone;
            SupplyNumber = supplyNumber;
            ScanValue = scanValue;
            ScanFee = scanFee;
            ScanFeeTax = scanFeeTax;
            ScanTotal = scanTotal;
            ExpirationDateResponse = expirationDateResponse;
        }
    }
}
