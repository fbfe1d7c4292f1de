/*
 * Serializable entry line with an id, line number, entry id, account id, a decimal amount and a
 * direction string.
 */
using System;
using System.Runtime.Serialization;

namespace QuaviRa.ERP.AccountingRule.Models
{
    [DataContract]
    public class EntryLineModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public int LineNumber { get; set; }

        [DataMember]
        public Guid EntryId { get; set; }

        [DataMember]
        public Guid AccountId { get; set; }

        /// <summary>
        /// The amount and its direction are kept as two separate members rather than as one signed
        /// value.
        /// </summary>
        [DataMember]      
        public decimal Amount { get; set; }

        [DataMember]
        public string AmountDirection { get; set; }
    }
}
