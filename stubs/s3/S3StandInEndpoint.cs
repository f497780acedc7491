// Points the real AWSSDK.S3 client at the S3 stand-in server (npm's s3rver on 127.0.0.1, started by
// stubs/s3/start-s3.sh) instead of the online S3 service.
// - Endpoint: the SDK's own environment variable AWS_ENDPOINT_URL_S3; when it is unset, it is set here to
//   http://127.0.0.1:4568 (the port start-s3.sh uses by default) for this process.
// - The program names its S3 folder as part of the bucket ("example-show-files/<onlineDbId>"), which the online
//   service took as bucket "example-show-files" with keys under "<onlineDbId>/"; this SDK version sends the slash
//   escaped inside the bucket name instead. A step added to every S3 client's request pipeline moves the part after
//   the slash to the front of the key before the request is built.
// - s3rver does not read the SDK's chunked ("aws-chunked") uploads, so that step also turns chunk encoding off.
using System;
using System.Reflection;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.Runtime.Internal;

namespace S3StandIn
{
    internal static class S3StandInEndpoint
    {
        public const string EndpointVariable = "AWS_ENDPOINT_URL_S3";
        public const string DefaultEndpoint = "http://127.0.0.1:4568";

        private static bool configured;

        public static void Configure()
        {
            if (configured)
            {
                return;
            }
            configured = true;
            if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(EndpointVariable)))
            {
                Environment.SetEnvironmentVariable(EndpointVariable, DefaultEndpoint);
            }
            RuntimePipelineCustomizerRegistry.Instance.Register(new BucketFolderCustomizer());
        }

        private class BucketFolderCustomizer : IRuntimePipelineCustomizer
        {
            public string UniqueName => "ZalbeRelS3StandInBucketFolder";

            public void Customize(Type type, RuntimePipeline pipeline)
            {
                if (type.Name == "AmazonS3Client")
                {
                    pipeline.AddHandlerBefore<Marshaller>(new BucketFolderHandler());
                }
            }
        }

        private class BucketFolderHandler : PipelineHandler
        {
            public override void InvokeSync(IExecutionContext executionContext)
            {
                Adjust(executionContext.RequestContext.OriginalRequest);
                base.InvokeSync(executionContext);
            }

            public override Task<T> InvokeAsync<T>(IExecutionContext executionContext)
            {
                Adjust(executionContext.RequestContext.OriginalRequest);
                return base.InvokeAsync<T>(executionContext);
            }

            private static void Adjust(AmazonWebServiceRequest request)
            {
                Type type = request.GetType();
                PropertyInfo chunkEncoding = type.GetProperty("UseChunkEncoding");
                if (chunkEncoding != null && chunkEncoding.CanWrite)
                {
                    chunkEncoding.SetValue(request, false);
                }
                PropertyInfo bucketName = type.GetProperty("BucketName");
                string bucket = bucketName?.GetValue(request) as string;
                if (bucket == null || !bucket.Contains("/"))
                {
                    return;
                }
                int slash = bucket.IndexOf('/');
                string folder = bucket.Substring(slash + 1).Trim('/');
                bucketName.SetValue(request, bucket.Substring(0, slash));
                PropertyInfo key = type.GetProperty("Key");
                if (folder.Length > 0 && key != null && key.GetValue(request) is string keyName)
                {
                    key.SetValue(request, folder + "/" + keyName);
                }
            }
        }
    }
}
