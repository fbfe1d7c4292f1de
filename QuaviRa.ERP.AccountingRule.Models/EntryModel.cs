/*
 * Serializable accounting entry with an id, a date, an optional guide id, descriptive strings, an
 * attached-file string and the event, product and contact-category strings. It also holds a
 * validation flag, date and author.
 */
using System;
using System.Runtime.Serialization;

namespace QuaviRa.ERP.AccountingRule.Models
{
    [DataContract]
    public class EntryModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public DateTime EntryDate { get; set; }

        /// <summary>
        /// This Guid is nullable, so an entry can exist without a guide, and a null value
        /// serializes as nil rather than Guid.Empty.
        /// </summary>
        [DataMember]
        public Guid? GuideId { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string AttachedFile { get; set; }

        [DataMember]
        public string EventType { get; set; }

        [DataMember]
        public string ProductType { get; set; }

        [DataMember]
        public string ContactCategory { get; set; }
        [DataMember]
        public bool IsValid { get; set; }
        /// <summary>
        /// Nothing here ties ValidateDate or ValidateBy to IsValid, so callers must keep the three
        /// consistent.
        /// </summary>
        [DataMember]
        public DateTime? ValidateDate { get; set; }
        [DataMember]
        public String ValidateBy { get; set; }
    }
}
