/*
 * Json.NET contract resolver that keeps every property whose JSON name begins with an underscore
 * out of serialized output. The resolver stays a DefaultContractResolver in all other respects.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace ZalbeRel.DataSync
{

    public class IgnorableSerializerContractResolver : DefaultContractResolver
    {
        public IgnorableSerializerContractResolver() : base()
        {
        }
        public bool IsIgnored(string propertyName)
        {
            return propertyName.StartsWith("_");
        }
        protected override JsonProperty CreateProperty(System.Reflection.MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);

            if (IsIgnored(property.PropertyName))
            {
                // The property stays in the contract and only writing it is suppressed, so it can
                // still be filled during deserialization.
                property.ShouldSerialize = instance => { return false; };
            }

            return property;
        }
    }

}
