/*
 * Pairs a parameter name with a value, so filter arguments for where clauses can cross a data
 * contract boundary alongside the where string.
 */
using System.Runtime.Serialization;

namespace QuaviRa.DataAccess
{
    [DataContract]
    public class WhereParameter
    {
        string name;
        object val;

        [DataMember]
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        [DataMember]
        public object Value
        {
            get { return val; }
            set { val = value; }
        }
    }
}
