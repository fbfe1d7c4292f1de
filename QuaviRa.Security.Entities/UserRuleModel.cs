/*
 * Plain link record that ties a user Guid to a rule Guid, without data-contract attributes.
 */
using System;

namespace QuaviRa.Security.Entities
{
    public class UserRuleModel
    {
        public Guid Id { get; set; }
        public Guid UserId { get; set; }
        public Guid RuleId { get; set; }
    }
}
