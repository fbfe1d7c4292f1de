/*
 * Serializable point pairing a Month, kept as a string, with two decimal totals, TotalInput and
 * TotalOutput.
 */
using System.Runtime.Serialization;

namespace QuaviRa.ERP.AccountingRule.Models
{
    [DataContract]
    public class TotalInputOutputEvolModel
    {
        [DataMember]
        public string Month { get; set; }

        [DataMember]
        public decimal TotalInput { get; set; }

        [DataMember]
        public decimal TotalOutput { get; set; }
    }
}
