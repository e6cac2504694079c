/*
 * Models an online result that nests two helper objects: BeneficiaryInfo with a person's name and
 * identity document fields, and Other with merchant and external-system text. OktoQrOnlineResult
 * exposes read-only properties set through its full constructor, while the nested objects keep
 * public setters. InstanceToString builds a key from referenceId.
 */
using NorbeVel;

namespace NorbeVel
{
    /// <summary>
    /// Public setters let any holder change these fields after construction, including an instance
    /// already attached to an OktoQrOnlineResult.
    /// </summary>
    public class BeneficiaryInfo
    {
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string iDType { get; set; }
        public string iDNumber { get; set; }
        public string iDExpire { get; set; }

        public BeneficiaryInfo() { }
        public BeneficiaryInfo(string firstName, string lastName, string iDType, string iDNumber, string iDExpire)
        {
            this.firstName = firstName;
            this.lastName = lastName;
            this.iDType = iDType;
            this.iDNumber = iDNumber;
            this.iDExpire = iDExpire;
        }
    }
    /// <summary>
    /// Groups two free-text fields; the parameterless constructor leaves both null.
    /// </summary>
    public class Other
    {
        public string merchantInfo { get; set; }
        public string extSysData { get; set; }
        public Other() { }
        public Other(string merchantInfo, string extSysData)        
        {
            this.merchantInfo = merchantInfo;
            this.extSysData = extSysData;
        }
    }

    public class OktoQrOnlineResult
    {
        public int errorCode { get; private set; }
        public string errorMessage { get; private set; }
        public string merchantId { get; private set; }
        public string classId { get; private set; }
        public string operationId { get; private set; }
        public string totalAmount { get; private set; }
        public string totalFee { get; private set; }
        public string currency { get; private set; }
        public string referenceId { get; private set; }
        public BeneficiaryInfo benInfo { get; private set; }
        public Other other { get; private set; }

        public OktoQrOnlineResult() { }
        public OktoQrOnlineResult(
            int errorCode,
            string errorMessage,
            string merchantId,
            string classId,
            string operationId,
            string totalAmount,
            string totalFee,
            string currency,
            string referenceId,
            BeneficiaryInfo benInfo,
            Other other)
        {
            this.errorCode = errorCode;
            this.errorMessage = errorMessage;
            this.merchantId = merchantId;
            this.classId = classId;
            this.operationId = operationId;
            this.totalAmount = totalAmount;
            this.totalFee = totalFee;
            this.currency = currency;
            this.referenceId = referenceId;
            // Stores the passed BeneficiaryInfo and Other by reference, so later changes made
            // through their public setters show up in this result.
            this.benInfo = benInfo;
            this.other = other;
        }

        /// <summary>
        /// Appends referenceId to "t-"; a null referenceId yields "t-", and referenceId "R10"
        /// yields "t-R10".
        /// </summary>
        public static string InstanceToString(OktoQrOnlineResult instance)
        {
            return "t-" + instance.referenceId;
        }
    }
}
