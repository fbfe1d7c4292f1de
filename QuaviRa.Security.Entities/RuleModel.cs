/*
 * Data-contract record for a rule: a Guid identifier, a rule name and a rule description, each
 * serialized as a data member.
 */
using System;
using System.Runtime.Serialization;

namespace QuaviRa.Security.Entities
{
    [DataContract]
    public class RuleModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string RuleName { get; set; }

        [DataMember]
        public string RuleDescription { get; set; }
    }
}
