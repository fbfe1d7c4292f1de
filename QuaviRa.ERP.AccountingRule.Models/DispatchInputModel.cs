/*
 * Serializable triple of a group string, a label string and a decimal value, with no identifier of
 * its own.
 */
using System.Runtime.Serialization;

namespace QuaviRa.ERP.AccountingRule.Models
{
    [DataContract]
    public class DispatchInputModel
    {
     
        [DataMember]
        public string Group { get; set; }
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public decimal Value { get; set; }
    }
}
