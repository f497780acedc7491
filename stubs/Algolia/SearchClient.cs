// Stand-in for Algolia.Search (the hosted search index; not served here). An index holds the documents of the
// collection of the same name in the Firestore stand-in (default project), as the online index mirrors that
// collection; so "master_stash" searches the shared master stash. Search: every word of the query must begin a
// word of some text field of the entry (case does not matter); an empty query finds every entry. Hits come in
// name order, at most 20 (one page), converted to T through their JSON fields.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Algolia.Search.Models.Search;
using FirestoreDb = Google.Cloud.Firestore.FirestoreDb;
using QuerySnapshot = Google.Cloud.Firestore.QuerySnapshot;
using Timestamp = Google.Cloud.Firestore.Timestamp;
using Newtonsoft.Json.Linq;

namespace Algolia.Search.Models.Search
{
    public class Query
    {
        internal string SearchQuery { get; }

        public Query(string searchQuery = null)
        {
            SearchQuery = searchQuery;
        }
    }

    public class SearchResponse<T>
    {
        public List<T> Hits { get; set; }
    }
}

namespace Algolia.Search.Clients
{
    public class SearchClient
    {
        public SearchClient(string applicationId, string apiKey)
        {
        }

        public SearchIndex InitIndex(string indexName)
        {
            return new SearchIndex(indexName);
        }
    }

    public class SearchIndex
    {
        private const int HitsPerPage = 20;

        private static readonly char[] wordSeparators = " \t\r\n.,;:!?\"'()[]{}-_/\\|".ToCharArray();

        private readonly string indexName;

        internal SearchIndex(string indexName)
        {
            this.indexName = indexName;
        }

        public async Task<SearchResponse<T>> SearchAsync<T>(Query query, object requestOptions = null, CancellationToken ct = default(CancellationToken)) where T : class
        {
            QuerySnapshot snapshot = await FirestoreDb.Create().Collection(indexName).GetSnapshotAsync();
            string[] queryWords = Words(query?.SearchQuery);

            List<Dictionary<string, object>> matches = snapshot.Documents
                .Select(d => d.ToDictionary())
                .Where(record => Matches(record, queryWords))
                .OrderBy(record => record.TryGetValue("Name", out object name) ? name as string ?? "" : "", StringComparer.OrdinalIgnoreCase)
                .ToList();

            return new SearchResponse<T>()
            {
                Hits = matches.Take(HitsPerPage).Select(record => ToJson(record).ToObject<T>()).ToList()
            };
        }

        private static string[] Words(string text)
        {
            return (text ?? "").ToLower(CultureInfo.InvariantCulture).Split(wordSeparators, StringSplitOptions.RemoveEmptyEntries);
        }

        private static bool Matches(Dictionary<string, object> record, string[] queryWords)
        {
            List<string> recordWords = record.Values.OfType<string>().SelectMany(Words).ToList();
            return queryWords.All(q => recordWords.Any(w => w.StartsWith(q, StringComparison.Ordinal)));
        }

        private static JObject ToJson(Dictionary<string, object> record)
        {
            JObject json = new JObject();
            foreach (KeyValuePair<string, object> field in record)
            {
                object value = field.Value is Timestamp timestamp ? timestamp.ToDateTime() : field.Value;
                json[field.Key] = value == null ? JValue.CreateNull() : JToken.FromObject(value);
            }
            return json;
        }
    }
}
