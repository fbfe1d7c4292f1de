/*
 * Serializable guide record tied to a book id. It has a name, a description, a required-file flag
 * and four strings for entry code, event type, product type and contact category.
 */
using System;
using System.Runtime.Serialization;

namespace QuaviRa.ERP.AccountingRule.Models
{
    [DataContract]
    public class EntryGuideModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public Guid BookId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool IsRequiredFile { get; set; }

        [DataMember]
        public string EntryCode { get; set; }

        /// <summary>
        /// EntryModel carries the same three strings, EventType, ProductType and ContactCategory.
        /// </summary>
        [DataMember]
        public string EventType { get; set; }

        [DataMember]
        public string ProductType { get; set; }

        [DataMember]
        public string ContactCategory { get; set; }
    }
}
