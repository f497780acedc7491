// PLACEHOLDER (compile-only skeleton, to be replaced): Firestore, Algolia, Cognito
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Threading.Tasks;
namespace Google.Cloud.Firestore
{
    [AttributeUsage(AttributeTargets.Class)] public sealed class FirestoreDataAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Property)] public sealed class FirestorePropertyAttribute : Attribute { }
    public struct Timestamp
    {
        public static Timestamp FromDateTime(DateTime dateTime) { throw new NotImplementedException(); }
        public DateTime ToDateTime() { throw new NotImplementedException(); }
    }
}
namespace Algolia.Search.Models.Search
{
    public class SearchResponse<T> { public List<T> Hits { get; set; } }
    public class Query { public Query(string searchQuery = null) { } }
}
namespace Algolia.Search.Clients
{
    using Algolia.Search.Models.Search;
    public class SearchIndex { public Task<SearchResponse<T>> SearchAsync<T>(Query query) where T : class { throw new NotImplementedException(); } }
    public class SearchClient { public SearchClient(string applicationId, string apiKey) { } public SearchIndex InitIndex(string indexName) { return new SearchIndex(); } }
}
namespace Amazon.CognitoIdentity
{
    public class CognitoAWSCredentials : Amazon.Runtime.AWSCredentials
    {
        public CognitoAWSCredentials(string identityPoolId, Amazon.RegionEndpoint region) { }
        public string GetIdentityId() { throw new NotImplementedException(); }
        public override Amazon.Runtime.ImmutableCredentials GetCredentials() { throw new NotImplementedException(); }
    }
}
