/*
 * Base record for the Firestore-mapped data classes: a record ID, a timestamp and a deleted flag.
 * It also holds a reflection copy that the derived classes' copy constructors use, and helpers
 * that stamp or relabel the timestamp as UTC.
 */
using System;
using System.Reflection;
using Google.Cloud.Firestore;

namespace ZalbeRel.DataModel
{
    [FirestoreData]
    public class BaseDataClass
    {
        [FirestoreProperty]
        public string RecID { get; set; }
        [FirestoreProperty]
        public DateTime Timestamp { get; set; }
        [FirestoreProperty]
        public bool WasDeleted { get; set; }

        /// <summary>
        /// Copies, by name, each public property of copyFrom whose value is non-null onto this
        /// object, when this object's type has a property of that name. Null strings leave the
        /// target's value unchanged, while value types are boxed and so always copied.
        /// </summary>
        public void CopyFrom(BaseDataClass copyFrom)
        {
            if (copyFrom != null)
            {
                PropertyInfo[] properties = copyFrom.GetType().GetProperties();

                foreach (PropertyInfo propertyInfo in properties)
                {
                    if (propertyInfo.GetValue(copyFrom) != null)
                    {
                        if (this.GetType().GetProperty(propertyInfo.Name) != null)
                        {
                            this.GetType().GetProperty(propertyInfo.Name).SetValue(this, propertyInfo.GetValue(copyFrom));
                        }
                    }
                }
            }
        }

        public void RefreshTimestamp()
        {
            // Stamps the current time converted to UTC, with its Kind set to Utc explicitly.
            Timestamp = DateTime.SpecifyKind(DateTime.Now.ToUniversalTime(), DateTimeKind.Utc);
        }

        public virtual void SetUpTimestamp()
        {
            // Relabels the stored value as UTC without shifting its clock time, so a value read
            // back with another Kind keeps its digits.
            Timestamp = DateTime.SpecifyKind(Timestamp, DateTimeKind.Utc);
        }
    }
}
