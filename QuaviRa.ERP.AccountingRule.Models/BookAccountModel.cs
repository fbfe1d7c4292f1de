/*
 * Flat serializable row that puts account fields (id, number, name, two flags) beside book fields
 * (id, name, description), plus a section, a line number and two decimal totals. No member sets
 * IsRequired, so a member missing from the input keeps its default.
 */
using System;
using System.Runtime.Serialization;

namespace QuaviRa.ERP.AccountingRule.Models
{
    [DataContract]
    public class BookAccountModel
    {
        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public String Section { get; set; }

        /// <summary>
        /// If absent on deserialization, Line stays 0, the Guids stay Guid.Empty, the strings stay
        /// null and both totals stay 0.
        /// </summary>
        [DataMember]
        public int Line { get; set; }

        [DataMember]
        public Guid AccountId { get; set; }

        [DataMember]
        public String Numero { get; set; }

        [DataMember]
        public String AccountName { get; set; }

        [DataMember]
        public bool IsContactAccount { get; set; }

        [DataMember]
        public bool IsProductAccount { get; set; }

        [DataMember]
        public Guid BookId { get; set; }

        [DataMember]
        public String BookName { get; set; }

        [DataMember]
        public String BookDescription { get; set; }

        [DataMember]
        public decimal TotalD { get; set; }

        [DataMember]
        public decimal TotalC { get; set; }

    }
}
