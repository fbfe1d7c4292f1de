/*
 * Same layout as TotalInputOutputModel, except that the label member is named AccountLabel, so the
 * two serialize under different element names.
 */
using System.Runtime.Serialization;

namespace QuaviRa.ERP.AccountingRule.Models
{
    [DataContract]
    public class TotalTresoreryModel
    {
        [DataMember]
        public string AccountLabel { get; set; }

        [DataMember]
        public decimal TotalMonth { get; set; }

        [DataMember]
        public decimal TotalYear { get; set; }
    }
}
