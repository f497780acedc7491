// Stand-in for Google.Cloud.Firestore (not served here): where the stand-in keeps its documents, and how a
// [FirestoreData] object becomes document fields and back.
//
// Folder: the environment variable ZALBEREL_ONLINE_DIR names the folder that stands in for the online services
// (Firestore documents under "firestore/", accounts of the sign-in stand-in under "accounts/", and the S3
// stand-in's files under "s3/" when started by stubs/s3/start-s3.sh). Unset, it is
// <data folder>/Online, i.e. $HOME/ZalbeRel/Online under mono. Two data folders that share one account must share
// this folder. A document "a/b/c/d" is the file firestore/<project>/a/b/c/d.json; its fields are kept typed
// ({"stringValue": ...}, {"integerValue": ...}, {"timestampValue": ...}, ...).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Google.Cloud.Firestore
{
    internal static class LocalDocumentStore
    {
        public const string OnlineFolderVariable = "ZALBEREL_ONLINE_DIR";

        private const string TimestampFormat = "yyyy-MM-dd'T'HH:mm:ss.fffffff'Z'";

        public static string OnlineFolder()
        {
            string folder = Environment.GetEnvironmentVariable(OnlineFolderVariable);
            if (string.IsNullOrEmpty(folder))
            {
                folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "ZalbeRel", "Online");
            }
            return folder;
        }

        public static string ProjectFolder(string projectId)
        {
            return Path.Combine(OnlineFolder(), "firestore", projectId);
        }

        private static string DocumentFile(string projectFolder, string documentPath)
        {
            return Path.Combine(projectFolder, documentPath.Replace('/', Path.DirectorySeparatorChar) + ".json");
        }

        /// <summary>
        /// The fields of the document, or null when there is no such document.
        /// </summary>
        public static Dictionary<string, object> Read(string projectFolder, string documentPath)
        {
            return ReadFile(DocumentFile(projectFolder, documentPath));
        }

        private static Dictionary<string, object> ReadFile(string file)
        {
            string text;
            try
            {
                text = File.ReadAllText(file);
            }
            catch (FileNotFoundException)
            {
                return null;
            }
            catch (DirectoryNotFoundException)
            {
                return null;
            }
            // Timestamps stay text here; DecodeValue reads them.
            using (JsonTextReader reader = new JsonTextReader(new StringReader(text)) { DateParseHandling = DateParseHandling.None })
            {
                return DecodeFields((JObject)JObject.Load(reader)["fields"]);
            }
        }

        /// <summary>
        /// Replaces the whole document. The file is written beside its place and then renamed over it, so a
        /// reader in another process sees either the old or the new document.
        /// </summary>
        public static void Write(string projectFolder, string documentPath, Dictionary<string, object> fields)
        {
            string file = DocumentFile(projectFolder, documentPath);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // The updateTime written here comes from this machine's clock, unlike Firestore, where
            // the server sets the update time.
            JObject document = new JObject
            {
                ["fields"] = EncodeFields(fields),
                ["updateTime"] = DateTime.UtcNow.ToString(TimestampFormat, CultureInfo.InvariantCulture)
            };
            string temporary = file + "." + Guid.NewGuid().ToString("N") + ".tmp";
            File.WriteAllText(temporary, document.ToString(Formatting.Indented));
            if (File.Exists(file))
            {
                File.Replace(temporary, file, null);
            }
            else
            {
                try
                {
                    File.Move(temporary, file);
                }
                catch (IOException)
                {
                    // Another writer created it in the meantime.
                    File.Replace(temporary, file, null);
                }
            }
        }

        public static void Delete(string projectFolder, string documentPath)
        {
            // Deleting a document whose collection folder does not exist throws
            // DirectoryNotFoundException from File.Delete, unlike Firestore, where deleting a
            // document that is not there succeeds. When the folder exists but the file does not,
            // nothing happens, as in Firestore.
            File.Delete(DocumentFile(projectFolder, documentPath));
        }

        /// <summary>
        /// The documents directly in a collection, by document id.
        /// </summary>
        public static List<KeyValuePair<string, Dictionary<string, object>>> List(string projectFolder, string collectionPath)
        {
            List<KeyValuePair<string, Dictionary<string, object>>> documents = new List<KeyValuePair<string, Dictionary<string, object>>>();
            string folder = Path.Combine(projectFolder, collectionPath.Replace('/', Path.DirectorySeparatorChar));
            if (!Directory.Exists(folder))
            {
                return documents;
            }
            foreach (string file in Directory.GetFiles(folder, "*.json"))
            {
                Dictionary<string, object> fields = ReadFile(file);
                if (fields != null)
                {
                    documents.Add(new KeyValuePair<string, Dictionary<string, object>>(Path.GetFileNameWithoutExtension(file), fields));
                }
            }
            return documents;
        }

        #region Typed JSON

        private static JObject EncodeFields(Dictionary<string, object> fields)
        {
            JObject encoded = new JObject();
            foreach (KeyValuePair<string, object> field in fields)
            {
                encoded[field.Key] = EncodeValue(field.Value);
            }
            return encoded;
        }

        private static JObject EncodeValue(object value)
        {
            switch (value)
            {
                case null:
                    return new JObject { ["nullValue"] = JValue.CreateNull() };
                case bool b:
                    return new JObject { ["booleanValue"] = b };
                case long l:
                    return new JObject { ["integerValue"] = l };
                case double d:
                    return new JObject { ["doubleValue"] = d };
                case string s:
                    return new JObject { ["stringValue"] = s };
                case Timestamp t:
                    return new JObject { ["timestampValue"] = t.ToString() };
                case Dictionary<string, object> map:
                    return new JObject { ["mapValue"] = new JObject { ["fields"] = EncodeFields(map) } };
                case List<object> list:
                    return new JObject { ["arrayValue"] = new JObject { ["values"] = new JArray(list.Select(EncodeValue)) } };
                default:
                    throw new ArgumentException("Unsupported document value of type " + value.GetType());
            }
        }

        private static Dictionary<string, object> DecodeFields(JObject encoded)
        {
            Dictionary<string, object> fields = new Dictionary<string, object>();
            if (encoded != null)
            {
                foreach (JProperty property in encoded.Properties())
                {
                    fields[property.Name] = DecodeValue((JObject)property.Value);
                }
            }
            return fields;
        }

        private static object DecodeValue(JObject encoded)
        {
            JProperty typed = encoded.Properties().First();
            switch (typed.Name)
            {
                case "nullValue":
                    return null;
                case "booleanValue":
                    return typed.Value.Value<bool>();
                case "integerValue":
                    return typed.Value.Value<long>();
                case "doubleValue":
                    return typed.Value.Value<double>();
                case "stringValue":
                    return typed.Value.Value<string>();
                case "timestampValue":
                    DateTime time = DateTime.ParseExact(typed.Value.Value<string>(), TimestampFormat, CultureInfo.InvariantCulture,
                        DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
                    return Timestamp.FromDateTime(DateTime.SpecifyKind(time, DateTimeKind.Utc));
                case "mapValue":
                    return DecodeFields((JObject)typed.Value["fields"]);
                case "arrayValue":
                    return ((JArray)typed.Value["values"]).Select(v => DecodeValue((JObject)v)).ToList();
                default:
                    throw new InvalidDataException("Unknown document value type " + typed.Name);
            }
        }

        #endregion
    }

    /// <summary>
    /// Converts between objects and document values. A [FirestoreData] class is stored as the fields of its
    /// [FirestoreProperty] properties, named as the properties; integers and enums as 64-bit integers, float and
    /// double as doubles, DateTime (which must be UTC) as a Timestamp.
    /// </summary>
    internal static class FirestoreMapper
    {
        public static Dictionary<string, object> ToFields(object data)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }
            object value = ToValue(data);
            Dictionary<string, object> fields = value as Dictionary<string, object>;
            if (fields == null)
            {
                throw new ArgumentException("Unable to use a value of type " + data.GetType() + " as document data", nameof(data));
            }
            return fields;
        }

        public static object ToValue(object value)
        {
            if (value == null)
            {
                return null;
            }
            Type type = value.GetType();
            switch (value)
            {
                case string s:
                    return s;
                case bool b:
                    return b;
                case Enum e:
                    return Convert.ToInt64(e, CultureInfo.InvariantCulture);
                case sbyte _:
                case byte _:
                case short _:
                case ushort _:
                case int _:
                case uint _:
                case long _:
                    return Convert.ToInt64(value, CultureInfo.InvariantCulture);
                case float f:
                    return (double)f;
                case double d:
                    return d;
                case DateTime dt:
                    return Timestamp.FromDateTime(dt);
                case DateTimeOffset dto:
                    return Timestamp.FromDateTime(dto.UtcDateTime);
                case Timestamp t:
                    return t;
                case IDictionary dictionary:
                    Dictionary<string, object> map = new Dictionary<string, object>();
                    foreach (DictionaryEntry entry in dictionary)
                    {
                        map[(string)entry.Key] = ToValue(entry.Value);
                    }
                    return map;
            }
            if (type.GetCustomAttribute<FirestoreDataAttribute>() != null)
            {
                Dictionary<string, object> fields = new Dictionary<string, object>();
                foreach (PropertyInfo property in StoredProperties(type))
                {
                    // The field is always named after the property itself, unlike
                    // Google.Cloud.Firestore, where a name given to the FirestoreProperty
                    // attribute is used as the field name. FromValue below matches fields to
                    // properties the same way.
                    fields[property.Name] = ToValue(property.GetValue(value));
                }
                return fields;
            }
            if (value is IEnumerable enumerable)
            {
                return enumerable.Cast<object>().Select(ToValue).ToList();
            }
            throw new ArgumentException("Unable to create converter for type " + type);
        }

        public static T FromFields<T>(Dictionary<string, object> fields)
        {
            return (T)FromValue(fields, typeof(T));
        }

        public static object FromValue(object value, Type targetType)
        {
            Type underlying = Nullable.GetUnderlyingType(targetType);
            if (value == null)
            {
                if (targetType.IsValueType && underlying == null)
                {
                    throw new ArgumentException("Unable to convert null value to " + targetType);
                }
                return null;
            }
            if (underlying != null)
            {
                targetType = underlying;
            }
            if (targetType == typeof(object))
            {
                return value;
            }
            if (targetType.IsInstanceOfType(value) && !(value is Dictionary<string, object>) && !(value is List<object>))
            {
                return value;
            }
            if (targetType.IsEnum && value is long)
            {
                return Enum.ToObject(targetType, value);
            }
            if ((value is long || value is double) && IsNumeric(targetType))
            {
                return Convert.ChangeType(value, targetType, CultureInfo.InvariantCulture);
            }
            if (value is Timestamp timestamp)
            {
                if (targetType == typeof(DateTime))
                {
                    return timestamp.ToDateTime();
                }
                if (targetType == typeof(DateTimeOffset))
                {
                    return new DateTimeOffset(timestamp.ToDateTime());
                }
            }
            if (value is Dictionary<string, object> map)
            {
                if (targetType.GetCustomAttribute<FirestoreDataAttribute>() != null)
                {
                    object result = Activator.CreateInstance(targetType, true);
                    Dictionary<string, PropertyInfo> properties = StoredProperties(targetType).ToDictionary(p => p.Name);
                    foreach (KeyValuePair<string, object> field in map)
                    {
                        // Fields the class has no property for are left out.
                        if (properties.TryGetValue(field.Key, out PropertyInfo property))
                        {
                            property.SetValue(result, FromValue(field.Value, property.PropertyType));
                        }
                    }
                    return result;
                }
                Type valueType = DictionaryValueType(targetType);
                if (valueType != null)
                {
                    IDictionary result = (IDictionary)Activator.CreateInstance(typeof(Dictionary<,>).MakeGenericType(typeof(string), valueType));
                    foreach (KeyValuePair<string, object> field in map)
                    {
                        result[field.Key] = FromValue(field.Value, valueType);
                    }
                    return result;
                }
            }
            if (value is List<object> list)
            {
                Type elementType = targetType.IsArray ? targetType.GetElementType() : EnumerableElementType(targetType);
                if (elementType != null)
                {
                    IList items = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(elementType));
                    foreach (object item in list)
                    {
                        items.Add(FromValue(item, elementType));
                    }
                    if (targetType.IsArray)
                    {
                        Array array = Array.CreateInstance(elementType, items.Count);
                        items.CopyTo(array, 0);
                        return array;
                    }
                    return items;
                }
            }
            throw new ArgumentException("Unable to convert value of type " + value.GetType() + " to " + targetType);
        }

        private static IEnumerable<PropertyInfo> StoredProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                .Where(p => p.GetCustomAttribute<FirestorePropertyAttribute>() != null && p.GetIndexParameters().Length == 0)
                .GroupBy(p => p.Name)
                .Select(g => g.First());
        }

        private static bool IsNumeric(Type type)
        {
            switch (Type.GetTypeCode(type))
            {
                case TypeCode.SByte:
                case TypeCode.Byte:
                case TypeCode.Int16:
                case TypeCode.UInt16:
                case TypeCode.Int32:
                case TypeCode.UInt32:
                case TypeCode.Int64:
                case TypeCode.UInt64:
                case TypeCode.Single:
                case TypeCode.Double:
                case TypeCode.Decimal:
                    return true;
                default:
                    return false;
            }
        }

        private static Type DictionaryValueType(Type type)
        {
            if (type.IsGenericType)
            {
                Type definition = type.GetGenericTypeDefinition();
                if ((definition == typeof(Dictionary<,>) || definition == typeof(IDictionary<,>) || definition == typeof(IReadOnlyDictionary<,>))
                    && type.GetGenericArguments()[0] == typeof(string))
                {
                    return type.GetGenericArguments()[1];
                }
            }
            return null;
        }

        private static Type EnumerableElementType(Type type)
        {
            if (type.IsGenericType)
            {
                Type definition = type.GetGenericTypeDefinition();
                if (definition == typeof(List<>) || definition == typeof(IList<>) || definition == typeof(IEnumerable<>)
                    || definition == typeof(IReadOnlyList<>) || definition == typeof(ICollection<>))
                {
                    return type.GetGenericArguments()[0];
                }
            }
            return null;
        }
    }
}
