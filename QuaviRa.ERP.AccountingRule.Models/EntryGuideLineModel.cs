/*
 * Serializable guide line that holds its own id, a guide id, an account id, a line number and two
 * strings for amount type and direction.
 */
using System;
using System.Runtime.Serialization;

namespace QuaviRa.ERP.AccountingRule.Models
{
    [DataContract]
    public class EntryGuideLineModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public Guid GuideId { get; set; }

        [DataMember]
        public Guid AccountId { get; set; }

        [DataMember]
        public int LineNumber { get; set; }

        /// <summary>
        /// Both are free strings, so no set of allowed values is enforced at this level.
        /// </summary>
        [DataMember]
        public string AmmountType { get; set; }

        [DataMember]
        public string AmmountDirection { get; set; }
    }
}
