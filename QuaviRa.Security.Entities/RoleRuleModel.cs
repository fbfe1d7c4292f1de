/*
 * Data-contract link record that pairs one role Guid with one rule Guid, under its own Guid
 * identifier.
 */
using System;
using System.Runtime.Serialization;

namespace QuaviRa.Security.Entities
{
    [DataContract]
    public class RoleRuleModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public Guid RoleId { get; set; }

        [DataMember]
        public Guid RuleId { get; set; }
    }
}
