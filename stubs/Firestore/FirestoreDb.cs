// Stand-in for Google.Cloud.Firestore (not served here): the database, collection and document references,
// queries and snapshots that DataSyncManager uses, keeping the documents in a local folder (see
// LocalDocumentStore.cs for the folder and the environment variable ZALBEREL_ONLINE_DIR that sets it).
// Calls complete at once; they return tasks as the online client does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Google.Cloud.Firestore
{
    public sealed class FirestoreDb
    {
        private const string DefaultProjectId = "default";

        internal string ProjectFolder { get; }

        private FirestoreDb(string projectId)
        {
            ProjectFolder = LocalDocumentStore.ProjectFolder(projectId);
            MasterStashSeed.SeedNewProject(ProjectFolder);
        }

        /// <summary>
        /// Without a project id the default project is used.
        /// </summary>
        public static FirestoreDb Create(string projectId = null)
        {
            return new FirestoreDb(string.IsNullOrEmpty(projectId) ? DefaultProjectId : projectId);
        }

        public CollectionReference Collection(string path)
        {
            return new CollectionReference(this, CheckPath(path, true));
        }

        /// <summary>
        /// Collection paths have an odd number of segments, document paths an even number.
        /// </summary>
        internal static string CheckPath(string path, bool collection)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentException("A path is required", nameof(path));
            }
            string[] segments = path.Split('/');
            if (segments.Any(s => s.Length == 0 || s == "." || s == ".."))
            {
                throw new ArgumentException("Invalid path: " + path, nameof(path));
            }
            if ((segments.Length % 2 == 1) != collection)
            {
                throw new ArgumentException((collection ? "Not a collection path: " : "Not a document path: ") + path, nameof(path));
            }
            return path;
        }
    }

    /// <summary>
    /// A query over the documents directly in one collection. Filters combine with AND; results are in
    /// document id order, or by the field of a range filter first.
    /// </summary>
    public class Query
    {
        private readonly List<Func<Dictionary<string, object>, bool>> filters;
        private readonly string rangeField;

        internal FirestoreDb Database { get; }

        internal string CollectionPath { get; }

        internal Query(FirestoreDb database, string collectionPath, List<Func<Dictionary<string, object>, bool>> filters, string rangeField)
        {
            Database = database;
            CollectionPath = collectionPath;
            this.filters = filters;
            this.rangeField = rangeField;
        }

        public Query WhereEqualTo(string fieldPath, object value)
        {
            object expected = FirestoreMapper.ToValue(value);
            return Where(fields => Compare(FieldValue(fields, fieldPath), expected) == 0, rangeField);
        }

        public Query WhereGreaterThanOrEqualTo(string fieldPath, object value)
        {
            object bound = FirestoreMapper.ToValue(value);
            return Where(fields => Compare(FieldValue(fields, fieldPath), bound) >= 0, fieldPath);
        }

        private Query Where(Func<Dictionary<string, object>, bool> filter, string range)
        {
            List<Func<Dictionary<string, object>, bool>> combined = new List<Func<Dictionary<string, object>, bool>>(filters) { filter };
            return new Query(Database, CollectionPath, combined, range);
        }

        public Task<QuerySnapshot> GetSnapshotAsync()
        {
            IEnumerable<KeyValuePair<string, Dictionary<string, object>>> documents = LocalDocumentStore.List(Database.ProjectFolder, CollectionPath)
                .Where(d => filters.All(f => f(d.Value)))
                .OrderBy(d => d.Key, StringComparer.Ordinal);
            if (rangeField != null)
            {
                documents = documents.OrderBy(d => FieldValue(d.Value, rangeField), Comparer<object>.Create(Compare));
            }
            CollectionReference collection = new CollectionReference(Database, CollectionPath);
            List<DocumentSnapshot> snapshots = documents
                .Select(d => new DocumentSnapshot(collection.Document(d.Key), d.Value))
                .ToList();
            return Task.FromResult(new QuerySnapshot(snapshots));
        }

        // What FieldValue gives for a field the document does not have.
        internal static readonly object NoValue = new object();

        internal static object FieldValue(Dictionary<string, object> fields, string fieldPath)
        {
            object value = fields;
            foreach (string name in fieldPath.Split('.'))
            {
                Dictionary<string, object> map = value as Dictionary<string, object>;
                if (map == null || !map.TryGetValue(name, out value))
                {
                    return NoValue;
                }
            }
            return value;
        }

        /// <summary>
        /// Values of different kinds never match a filter: such pairs compare as unequal and unordered
        /// (int.MinValue), as does a missing field.
        /// </summary>
        private static int Compare(object a, object b)
        {
            if (a == NoValue || b == NoValue)
            {
                return int.MinValue;
            }
            if (a == null || b == null)
            {
                return a == null && b == null ? 0 : int.MinValue;
            }
            if ((a is long || a is double) && (b is long || b is double))
            {
                return Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
            }
            if (a is string sa && b is string sb)
            {
                return string.CompareOrdinal(sa, sb);
            }
            if (a is Timestamp ta && b is Timestamp tb)
            {
                return ta.CompareTo(tb);
            }
            if (a is bool ba && b is bool bb)
            {
                return ba.CompareTo(bb);
            }
            return int.MinValue;
        }
    }

    public sealed class CollectionReference : Query
    {
        private const string AutoIdCharacters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789";

        internal string Path { get; }

        internal CollectionReference(FirestoreDb database, string path)
            : base(database, path, new List<Func<Dictionary<string, object>, bool>>(), null)
        {
            Path = path;
        }

        public DocumentReference Document(string documentId)
        {
            if (string.IsNullOrEmpty(documentId) || documentId.Contains("/"))
            {
                throw new ArgumentException("Invalid document id: " + documentId, nameof(documentId));
            }
            return new DocumentReference(Database, Path + "/" + documentId);
        }

        /// <summary>
        /// A reference to a new document with a random 20-character id.
        /// </summary>
        public DocumentReference Document()
        {
            char[] id = new char[20];
            byte[] random = new byte[id.Length];
            using (RandomNumberGenerator generator = RandomNumberGenerator.Create())
            {
                generator.GetBytes(random);
            }
            for (int i = 0; i < id.Length; i++)
            {
                id[i] = AutoIdCharacters[random[i] % AutoIdCharacters.Length];
            }
            return Document(new string(id));
        }
    }

    public sealed class DocumentReference
    {
        internal FirestoreDb Database { get; }

        internal string Path { get; }

        public string Id { get; }

        internal DocumentReference(FirestoreDb database, string path)
        {
            Database = database;
            Path = path;
            Id = path.Substring(path.LastIndexOf('/') + 1);
        }

        public CollectionReference Collection(string path)
        {
            return new CollectionReference(Database, FirestoreDb.CheckPath(Path + "/" + path, true));
        }

        public Task<DocumentSnapshot> GetSnapshotAsync()
        {
            return Task.FromResult(new DocumentSnapshot(this, LocalDocumentStore.Read(Database.ProjectFolder, Path)));
        }

        /// <summary>
        /// Creates the document or replaces all of its fields.
        /// </summary>
        public Task<WriteResult> SetAsync(object documentData)
        {
            Dictionary<string, object> fields = FirestoreMapper.ToFields(documentData);
            LocalDocumentStore.Write(Database.ProjectFolder, Path, fields);
            return Task.FromResult(new WriteResult());
        }

        /// <summary>
        /// Sets one field of an existing document; fails when there is no document.
        /// </summary>
        public Task<WriteResult> UpdateAsync(string field, object value)
        {
            Dictionary<string, object> fields = LocalDocumentStore.Read(Database.ProjectFolder, Path);
            if (fields == null)
            {
                throw new InvalidOperationException("No document to update: " + Path);
            }
            fields[field] = FirestoreMapper.ToValue(value);
            LocalDocumentStore.Write(Database.ProjectFolder, Path, fields);
            return Task.FromResult(new WriteResult());
        }

        /// <summary>
        /// Deleting a document that does not exist succeeds.
        /// </summary>
        public Task<WriteResult> DeleteAsync()
        {
            LocalDocumentStore.Delete(Database.ProjectFolder, Path);
            return Task.FromResult(new WriteResult());
        }
    }

    public sealed class DocumentSnapshot
    {
        private readonly Dictionary<string, object> fields;

        internal DocumentReference Reference { get; }

        public string Id => Reference.Id;

        public bool Exists => fields != null;

        internal DocumentSnapshot(DocumentReference reference, Dictionary<string, object> fields)
        {
            Reference = reference;
            this.fields = fields;
        }

        /// <summary>
        /// The document as an object of T, or null when there is no document.
        /// </summary>
        public T ConvertTo<T>()
        {
            if (!Exists)
            {
                return default(T);
            }
            return FirestoreMapper.FromFields<T>(fields);
        }

        public Dictionary<string, object> ToDictionary()
        {
            return Exists ? new Dictionary<string, object>(fields) : null;
        }

        /// <summary>
        /// The value of a (dotted) field path; fails when the document or the field is missing.
        /// </summary>
        public T GetValue<T>(string fieldPath)
        {
            object value = Exists ? Query.FieldValue(fields, fieldPath) : null;
            if (!Exists || value == Query.NoValue)
            {
                throw new InvalidOperationException("Field " + fieldPath + " not found in document " + Reference.Path);
            }
            return (T)FirestoreMapper.FromValue(value, typeof(T));
        }
    }

    public sealed class QuerySnapshot
    {
        public IReadOnlyList<DocumentSnapshot> Documents { get; }

        public int Count => Documents.Count;

        internal QuerySnapshot(IReadOnlyList<DocumentSnapshot> documents)
        {
            Documents = documents;
        }
    }

    /// <summary>
    /// The outcome of a write (nothing the program reads).
    /// </summary>
    public sealed class WriteResult
    {
        internal WriteResult()
        {
        }
    }
}
