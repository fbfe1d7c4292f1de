/*
 * EntryModel plus two decimal totals; DataContractSerializer writes the inherited members before
 * these two.
 */
using System.Runtime.Serialization;

namespace QuaviRa.ERP.AccountingRule.Models
{
    [DataContract]
    public class EntryWithTotalModel : EntryModel
    {
        [DataMember]
        public decimal TotalD { get; set; }

        [DataMember]
        public decimal TotalC { get; set; }
    }
}
