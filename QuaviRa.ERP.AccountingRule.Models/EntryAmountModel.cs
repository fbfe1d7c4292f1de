/*
 * Serializable pairing of an amount-type string with a decimal amount.
 */
using System.Runtime.Serialization;

namespace QuaviRa.ERP.AccountingRule.Models
{
    [DataContract]
    public class EntryAmountModel
    {
        [DataMember]
        public string AmountType { get; set; }

        [DataMember]
        public decimal Amount { get; set; }
    }
}
