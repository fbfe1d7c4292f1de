/*
 * Converts objects to and from a flat XML form and fills objects from CSV lines or from other
 * objects by property name. In the XML form each object is one self-closing element named after
 * its type, and its scalar properties are attributes. The elements sit under a root named by a
 * plural of the type name, and every reader and writer here builds that root name the same way.
 * Writers turn values into text with ToString, or the round-trip "o" format for dates. Readers
 * turn attribute or field text back into values through parseValue.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.Xml;

namespace QuaviRa.DataAccess.Wcf
{
    public class DataSerializer
    {
        public static string SerializeList(List<object> list, Type type)
        {
            var name = type.Name;
            var XMLString = new StringBuilder();
            // The root name adds "s" unless the name already ends in s, x or z. For example
            // "Order" becomes "Orders", while "Address" and "Box" stay as they are.
            XMLString.AppendLine(string.Format("<{0}>", name + (name.EndsWith("s") || name.EndsWith("x") || name.EndsWith("z") ? "" : "s")));
            foreach (var item in list)
            {
                XMLString.Append(string.Format("<{0} ", name));
                foreach (var property in item.GetType().GetProperties())
                {
                    // Only value types (enums included) and strings are written; collections and
                    // other object properties are left out.
                    if (property.PropertyType.IsValueType || property.PropertyType.Name == "String")
                    {
                        // A boxed DateTime is written in the "o" format so that parseValue's
                        // RoundtripKind parse keeps its kind. A null value becomes an empty
                        // attribute, which parseValue reads back as null for Nullable properties.
                        // Escape keeps quotes, ampersands and angle brackets from breaking the
                        // attribute.
                        XMLString.AppendFormat("{0}=\"{1}\" ", property.Name, System.Security.SecurityElement.Escape((property.GetValue(item) as DateTime?)?.ToString("o") ?? property.GetValue(item)?.ToString()));
                    }
                }
                XMLString.AppendLine(@"/>");
            }
            XMLString.AppendLine(string.Format("</{0}>", name + (name.EndsWith("s") || name.EndsWith("x") || name.EndsWith("z") ? "" : "s")));
            return XMLString.ToString();
        }

        public static List<T> DeserializeData<T>(string xml) where T : new()
        {
            var data = new List<T>();
            var name = typeof(T).Name;
            XmlDocument xdoc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities.
            xdoc.XmlResolver = null;
            xdoc.LoadXml(xml);
            var xpath = name + (name.EndsWith("s") || name.EndsWith("x") || name.EndsWith("z") ? "" : "s");
            // Only direct children of the root whose element name equals T's name are read; other
            // elements are ignored.
            var collection = xdoc.SelectNodes("/" + xpath + "/" + name);
            foreach (XmlNode node in collection)
            {
                var item = parseItem<T>(node);
                data.Add(item);
            }


            return data;
        }

        public static object DeserializeItem(string xml, string objType)
        {
            // Searches every loaded assembly for a type whose full or short name matches, and
            // takes the first one found.
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(x => x.DefinedTypes.Any(t => t.FullName == objType || t.Name == objType));
            if (assembly != null)
            {
                var type = assembly.DefinedTypes.FirstOrDefault(x => x.FullName == objType || x.Name == objType);
                var item = Activator.CreateInstance(type);

                XmlDocument xdoc = new XmlDocument();
                xdoc.XmlResolver = null;
                xdoc.LoadXml(xml);
                // The plural check runs on objType, while the element names come from type.Name.
                var xpath = type.Name + (objType.EndsWith("s") || objType.EndsWith("x") || objType.EndsWith("z") ? "" : "s");
                // Only the first matching element is read, even if the XML holds several.
                var node = xdoc.SelectSingleNode("/" + xpath + "/" + type.Name);
                foreach (var property in type.GetProperties())
                {
                    // Properties with no matching attribute keep the values the parameterless
                    // constructor gave them.
                    if (node.Attributes[property.Name] != null)
                    {
                        var value = node.Attributes[property.Name].Value;
                        property.SetValue(item, parseValue(property, value));
                    }
                }

                return item;
            }
            else
                throw new IndexOutOfRangeException("impossible de trouver l'objet " + objType);
        }

        private static T parseItem<T>(XmlNode xNode) where T : new()
        {
            var item = new T();

            foreach (var property in item.GetType().GetProperties())
            {
                if (xNode.Attributes[property.Name] != null)
                {
                    var value = xNode.Attributes[property.Name].Value;
                    property.SetValue(item, parseValue(property, value));
                }
            }

            return item;
        }
        private static object parseValue(PropertyInfo property, string value)
        {
            var propType = property.PropertyType;
            // For Nullable properties, "NULL" or an empty string gives null. Otherwise the value
            // is parsed as the underlying type, so "5" for an int? gives 5.
            if (Nullable.GetUnderlyingType(property.PropertyType) != null)
            {
                if (value == "NULL" || value == "") return null;
                propType = Nullable.GetUnderlyingType(property.PropertyType);
            }
            // The switch matches on the short type name, so any type named DateTime, Int32 and so
            // on takes these branches.
            switch (propType.Name)
            {
                case "DateTime":
                    return DateTime.Parse(value, null, System.Globalization.DateTimeStyles.RoundtripKind);
                case "Int32":
                    return Int32.Parse(value);
                case "Decimal":
                    return Decimal.Parse(value);
                case "Int64":
                    return Int64.Parse(value);
                case "Guid":
                    return Guid.Parse(value);
                case "Boolean":
                    // Accepts "0" and "1" as well as the text Boolean.Parse takes, such as "True"
                    // or "false".
                    if (value == "0") return false;
                    if (value == "1") return true;
                    return Boolean.Parse(value);
                default:
                    // Other value types (double, float, short, byte, enums...) are read from their text.
                    if (propType.IsEnum) return Enum.Parse(propType, value);
                    // Reference types other than strings get the raw text, so SetValue fails
                    // unless the property can hold a string.
                    return propType.IsValueType ? Convert.ChangeType(value, propType) : value;
            }
        }
        /// <summary>
        /// Builds the same layout as SerializeList for a single object. The element name comes from
        /// objtype, not from the object's runtime type.
        /// </summary>
        public static string SerializeItem(object obj, string objtype)
        {
            var XMLString = new StringBuilder();
            XMLString.AppendLine(string.Format("<{0}>", objtype + (objtype.EndsWith("s") || objtype.EndsWith("x") || objtype.EndsWith("z") ? "" : "s")));
            XMLString.Append(string.Format("<{0} ", objtype));
            foreach (var property in obj.GetType().GetProperties())
            {
                if (property.PropertyType.IsValueType || property.PropertyType.Name == "String")
                {
                    XMLString.AppendFormat("{0}=\"{1}\" ", property.Name, System.Security.SecurityElement.Escape((property.GetValue(obj) as DateTime?)?.ToString("o") ?? property.GetValue(obj)?.ToString()));
                }
            }

            XMLString.AppendLine(@"/>");
            XMLString.AppendLine(string.Format("</{0}>", objtype + (objtype.EndsWith("s") || objtype.EndsWith("x") || objtype.EndsWith("z") ? "" : "s")));

            return XMLString.ToString();
        }

        public static XmlNode ParseXmlToNode(string xmlContent)
        {
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xmlContent);
            // Returns the root element; the owning document stays reachable through the node.
            return doc.DocumentElement;
        }

        /// <summary>
        /// Copies the values of same-named properties from source into a new T without converting
        /// them. Each pair of types must be assignable or SetValue throws. Target properties with
        /// no source match keep their defaults.
        /// </summary>
        public static T CopyObject<T>(object source) where T : new()
        {
            var target = new T();
            var sourceType = source.GetType();
            var targetType = target.GetType();
            var targetPropertyNames = targetType.GetProperties().Select(x => x.Name).ToList();
            foreach (var item in targetPropertyNames)
            {
                if (sourceType.GetProperties().Any(x => x.Name == item))
                {
                    var sourceProperty = sourceType.GetProperty(item);
                    var targetProperty = targetType.GetProperty(item);
                    var value = sourceProperty.GetValue(source);
                    targetProperty.SetValue(target, value);
                }
            }

            return target;
        }

        public static List<DbParameterModel> DeserializeItemFromCSV(string[] columns, string textLine, char[] separators)
        {
            List<DbParameterModel> items = new List<DbParameterModel>();
            // Fields are paired with columns by position: column i gets field i. A line with fewer
            // fields than columns throws IndexOutOfRangeException; extra fields are ignored.
            var line = textLine.Split(separators);
            for (int i = 0; i < columns.Length; i++)
            {
                // Values stay as raw strings here; no parsing is done.
                items.Add(new DbParameterModel { Name = columns[i], Value = line[i] });
            }
            return items;

        }

        public static T DeserializeItemFromCSV<T>(string[] columns, string textLine, char[] separators) where T : new()
        { 
            var item = new T();
            var type = item.GetType();
            var properties = type.GetProperties();
            var values = textLine.Split(separators);
            foreach (var property in properties)
            {
                // Matching ignores case, and the first matching column wins. For example, columns
                // ["ID","Name"] with the line "5;Bob" and separator ';' set an int Id to 5 and
                // Name to "Bob". Columns that match no property are skipped.
                for (int i = 0; i < columns.Length; i++)
                {
                    if (columns[i].Equals(property.Name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        property.SetValue(item, parseValue(property, values[i]));
                        break;
                    }
                }
            }
            return item;
        }
        /// <summary>
        /// Maps attributes to properties just as parseItem does, but on a node the caller supplies,
        /// such as one returned by ParseXmlToNode.
        /// </summary>
        public static T DeserializeItemFromXml<T>(XmlNode xNode) where T : new()
        {
            var item = new T();
            var properties = item.GetType().GetProperties();
            foreach (var property in properties)
            {
                if (xNode.Attributes[property.Name] != null)
                {
                    property.SetValue(item, parseValue(property, xNode.Attributes[property.Name].Value));
                }
            }

            return item;
        }
    }
}
