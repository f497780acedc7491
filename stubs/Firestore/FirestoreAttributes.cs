// Stand-in for Google.Cloud.Firestore (not served here): the attributes that mark the program's data classes
// and the Timestamp struct that TimestampJSONConverter converts. The documents themselves are kept by the
// stand-in's FirestoreDb (FirestoreDb.cs beside this file) in a local folder.
using System;

namespace Google.Cloud.Firestore
{
    /// <summary>
    /// Marks a class whose [FirestoreProperty] properties are written to and read from documents.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class FirestoreDataAttribute : Attribute
    {
    }

    /// <summary>
    /// Marks a property stored as a document field under the property's own name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class FirestorePropertyAttribute : Attribute
    {
    }

    /// <summary>
    /// A point in time (UTC) as documents store it, to the precision of a DateTime tick.
    /// </summary>
    public struct Timestamp : IEquatable<Timestamp>, IComparable<Timestamp>
    {
        private readonly long ticks;

        private Timestamp(long ticks)
        {
            this.ticks = ticks;
        }

        /// <summary>
        /// Only UTC values are taken, as documents hold no time zone.
        /// </summary>
        public static Timestamp FromDateTime(DateTime dateTime)
        {
            if (dateTime.Kind != DateTimeKind.Utc)
            {
                throw new ArgumentException("Conversion from DateTime to Timestamp requires the DateTime kind to be Utc", nameof(dateTime));
            }
            return new Timestamp(dateTime.Ticks);
        }

        public DateTime ToDateTime()
        {
            return new DateTime(ticks, DateTimeKind.Utc);
        }

        public int CompareTo(Timestamp other)
        {
            return ticks.CompareTo(other.ticks);
        }

        public bool Equals(Timestamp other)
        {
            return ticks == other.ticks;
        }

        public override bool Equals(object obj)
        {
            return obj is Timestamp && Equals((Timestamp)obj);
        }

        public override int GetHashCode()
        {
            return ticks.GetHashCode();
        }

        public override string ToString()
        {
            return ToDateTime().ToString("yyyy-MM-dd'T'HH:mm:ss.fffffff'Z'", System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
