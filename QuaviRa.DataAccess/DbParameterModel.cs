using System.Runtime.Serialization;

namespace QuaviRa.DataAccess
{
    /// <summary>
    /// Pairs a column or parameter name with its value, for inserts, updates and commands; the same
    /// name and value pair as a filter's WhereParameter.
    /// </summary>
    [DataContract]
    public class DbParameterModel : WhereParameter
    {
    }
}
