/*
 * Carries an organization's name, id, license, log level and data access provider type as a
 * serializable data contract. LogManager reads only OrganizationId from it and stamps it on each
 * log row. LogManager's own threshold does not come from LogEventLevel.
 */
using System;
using System.Runtime.Serialization;

namespace QuaviRa.DataAccess
{
    /// <summary>
    /// The settings a caller sends with every call; each property is a [DataMember], so data contract
    /// serialization sends them all.
    /// </summary>
    [DataContract]
    public class OrganizationSetting
    {
        int logEventLevel;
        string organizationName;
        Guid organizationId;
        Guid organizationLicense;
        /// <summary>
        /// DataAccessProviderType is a plain string, and nothing here checks it against any set of
        /// provider names.
        /// </summary>
        string dataAccessProviderType; 

        [DataMember]
        public int LogEventLevel
        {
            get { return logEventLevel; }
            set { logEventLevel = value; }
        }
        [DataMember]
        public string OrganizationName
        {
            get { return organizationName; }
            set { organizationName = value; }
        }
        [DataMember]
        public Guid OrganizationId
        {
            get { return organizationId; }
            set { organizationId = value; }
        }
        [DataMember]
        public Guid OrganizationLicense
        {
            get { return organizationLicense; }
            set { organizationLicense = value; }
        }
        [DataMember]
        public string DataAccessProviderType
        {
            get { return dataAccessProviderType; }
            set { dataAccessProviderType = value; }
        } 
    }
}
