/*
 * Serializable row of a label with two decimal totals, TotalMonth and TotalYear. It has the same
 * layout as TotalTresoreryModel.
 */
using System.Runtime.Serialization;

namespace QuaviRa.ERP.AccountingRule.Models
{
    [DataContract]
    public class TotalInputOutputModel
    {
        [DataMember]
        public string Label { get; set; }

        [DataMember]
        public decimal TotalMonth { get; set; }

        [DataMember]
        public decimal TotalYear { get; set; }
    }
}
