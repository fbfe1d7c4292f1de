/*
 * Serializable item with a section, id, two flags, label, number, line and two decimal totals. It
 * follows BookAccountModel's section, line and totals layout but has no book fields and no
 * separate account id.
 */
using System;
using System.Runtime.Serialization;

namespace QuaviRa.ERP.AccountingRule.Models
{
    [DataContract]
    public class BookAcountComputedItemModel
    {
        [DataMember]
        public String Section { get; set; }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public bool IsContactAccount { get; set; }

        [DataMember]
        public bool IsProductAccount { get; set; }

        [DataMember]
        public String Label { get; set; }

        [DataMember]
        public String Numero { get; set; }

        [DataMember]
        public int Line { get; set; }

        [DataMember]
        public decimal TotalC { get; set; }

        [DataMember]
        public decimal TotalD { get; set; }
    }
}
