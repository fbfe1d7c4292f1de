/*
 * Serializable holder of two decimal properties, D and C, both zero by default.
 */
using System.Runtime.Serialization;

namespace QuaviRa.ERP.AccountingRule.Models
{
    [DataContract]
    public class TotalAmountModel
    {
        [DataMember]
        public decimal D { get; set; }

        [DataMember]
        public decimal C { get; set; }
    }
}
