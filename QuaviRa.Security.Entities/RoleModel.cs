/*
 * Serializable data-contract record for a role: a Guid identifier, a name and a description, each
 * marked as a data member.
 */
using System;
using System.Runtime.Serialization;

namespace QuaviRa.Security.Entities
{
    [DataContract]
    public class RoleModel
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
