using System;
using System.Runtime.Serialization;

namespace QuaviRa.DataAccess
{
    /// <summary>
    /// Only the types in this document are marked [DataMember], and no property here carries it, so
    /// data contract serialization sends none of these values.
    /// </summary>
    [DataContract]
    public class OrganizationSetting
    {
        /// <summary>
        /// The value is only held here. LogManager filters by its own static threshold and never
        /// reads this one.
        /// </summary>
        int logEventLevel;
        string organizationName;
        Guid organizationId;
        Guid organizationLicense;
        string dataAccessProviderType; 

        public int LogEventLevel
        {
            get { return logEventLevel; }
            set { logEventLevel = value; }
        }
        public string OrganizationName
        {
            get { return organizationName; }
            set { organizationName = value; }
        }
        public Guid OrganizationId
        {
            get { return organizationId; }
            set { organizationId = value; }
        }
        public Guid OrganizationLicense
        {
            get { return organizationLicense; }
            set { organizationLicense = value; }
        }
        public string DataAccessProviderType
        {
            get { return dataAccessProviderType; }
            set { dataAccessProviderType = value; }
        } 
    }
}
