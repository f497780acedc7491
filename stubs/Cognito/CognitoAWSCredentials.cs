// Stand-in for Amazon.CognitoIdentity's CognitoAWSCredentials (AWSSDK.CognitoIdentity; not served here). The
// identity pool hands unauthenticated users credentials for the show files bucket; here the credentials are the
// keys of the S3 stand-in server (s3rver's own keys, S3RVER / S3RVER), and the first use points the real
// AWSSDK.S3 client at that server (see stubs/s3/S3StandInEndpoint.cs).
using System;
using Amazon;
using Amazon.Runtime;

namespace Amazon.CognitoIdentity
{
    public class CognitoAWSCredentials : AWSCredentials
    {
        private const string AccessKey = "S3RVER";
        private const string SecretKey = "S3RVER";

        private readonly RegionEndpoint region;
        private string identityId;

        static CognitoAWSCredentials()
        {
            S3StandIn.S3StandInEndpoint.Configure();
        }

        public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region)
        {
            this.region = region;
        }

        /// <summary>
        /// The identity of this user in the pool, made on first request.
        /// </summary>
        public string GetIdentityId()
        {
            if (identityId == null)
            {
                identityId = region.SystemName + ":" + Guid.NewGuid().ToString();
            }
            return identityId;
        }

        public override ImmutableCredentials GetCredentials()
        {
            return new ImmutableCredentials(AccessKey, SecretKey, null);
        }
    }
}
