/*
 * Data-contract link record that ties one user Guid to one role Guid, with its own Guid
 * identifier.
 */
using System;
using System.Runtime.Serialization;

namespace QuaviRa.Security.Entities
{
    [DataContract]
    public class UserRoleModel
    {
        [DataMember]
        public Guid Id { get; set; }
        [DataMember]
        public Guid UserId { get; set; }
        [DataMember]
        public Guid RoleId { get; set; }
    }
}
