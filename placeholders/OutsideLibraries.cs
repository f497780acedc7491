// PLACEHOLDER (compile-only skeleton, to be replaced): Firestore, Algolia, Cognito, ReportViewer, WaveFormRendererLib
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
namespace Microsoft.Reporting.WinForms
{
    public class ReportParameter { public ReportParameter(string name, string value) { } }
}
namespace WaveFormRendererLib
{
    public interface IPeakProvider { }
    public class MaxPeakProvider : IPeakProvider { }
    public class AveragePeakProvider : IPeakProvider { public AveragePeakProvider(int blockSize) { } }
    public class WaveFormRendererSettings
    {
        public int Width { get; set; }
        public int TopHeight { get; set; }
        public int BottomHeight { get; set; }
        public Color BackgroundColor { get; set; }
        public Pen TopPeakPen { get; set; }
        public Pen BottomPeakPen { get; set; }
    }
    public class StandardWaveFormRendererSettings : WaveFormRendererSettings { }
    public class WaveFormRenderer { public Image Render(string selectedFile, IPeakProvider peakProvider, WaveFormRendererSettings settings) { throw new NotImplementedException(); } }
}
