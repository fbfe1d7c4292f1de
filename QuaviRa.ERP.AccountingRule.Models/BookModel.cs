/*
 * Serializable book summary with an id, a name, a description, two decimal totals and an integer
 * EntryCount.
 */
using System;
using System.Runtime.Serialization;

namespace QuaviRa.ERP.AccountingRule.Models
{
    [DataContract]
    public class BookModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public decimal TotalD { get; set; }

        [DataMember]
        public decimal TotalC { get; set; }

        /// <summary>
        /// A plain settable int; nothing in this class keeps it in step with any actual list of
        /// entries.
        /// </summary>
        [DataMember]
        public int EntryCount { get; set; }
    }
}
