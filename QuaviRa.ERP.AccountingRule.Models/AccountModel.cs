/*
 * Serializable account record holding a Guid id, number and label strings, three boolean flags and
 * two decimal totals. Every property carries DataMember, and with no Order set,
 * DataContractSerializer writes them alphabetically rather than in declaration order.
 */
using System;
using System.Runtime.Serialization;

namespace QuaviRa.ERP.AccountingRule.Models
{
    [DataContract]
    public class AccountModel
    {
        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public String Numero { get; set; }
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public bool IsContactAccount { get; set; }
        [DataMember]
        public bool IsProductAccount { get; set; }
        [DataMember]
        public bool IsVTAAccount { get; set; }

        [DataMember]
        public decimal TotalD { get; set; }
        [DataMember]
        public decimal TotalC { get; set; }
        
    }
}
