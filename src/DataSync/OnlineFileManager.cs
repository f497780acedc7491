/*
 * Moves show files between a local music folder and an Amazon S3 bucket, keyed under the current
 * online database ID, using Cognito identity-pool credentials. Names are queued with
 * addNameToUpload and sent one at a time by uploadFiles, which reports through uploadProgress and
 * clears the queue after a full pass. Downloads report through downloadProgress. The show helpers
 * derive music and image names from the show's RecID, and the static helpers build local paths and
 * copy, rename or delete files there. One shared instance holds the queue and the uploading flag.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using Amazon.CognitoIdentity;
using Amazon.S3;
using Amazon.S3.Transfer;
using ZalbeRel;
using ZalbeRel.DataModel;

namespace ZalbeRel.DataSync
{
    public class OnlineFileManager : BaseClass
    {

        /// <summary>
        /// A single shared instance, so the upload queue, the uploading flag and the progress
        /// handlers are common to every caller.
        /// </summary>
        public static OnlineFileManager Instance { get; } = new OnlineFileManager();

        public delegate void DownloadProgress(int percentDone, bool isCompleted);
        public DownloadProgress downloadProgress;

        /// <summary>
        /// fileIsCompleted is passed true only when a file reaches 100 percent. isCompleted is true
        /// once every queued name has been reported finished.
        /// </summary>
        public delegate void UploadProgress(int percentDone, bool fileIsCompleted, bool isCompleted);
        public UploadProgress uploadProgress;

        private CognitoAWSCredentials credentials;

        private static string bucketNameBase = "example-show-files/";
        /// <summary>
        /// Example: for database ID abc, uploads and downloads use "example-show-files/abc" as the
        /// bucket name.
        /// </summary>
        private string bucketName()
        {
            return bucketNameBase + DataSyncManager.Instance.onlineDbId;
        }
        private static readonly Amazon.RegionEndpoint bucketRegion = Amazon.RegionEndpoint.USEast1;

        /// <summary>
        /// Only uploadList is created here; uploadedList is created at the start of each upload
        /// pass.
        /// </summary>
        private OnlineFileManager()
        {
            uploadList = new List<string>();
        }

        private List<string> uploadList;
        private List<string> uploadedList;
        public bool uploading = false;

        /// <summary>
        /// A name whose local file doesn't exist is dropped silently, and the same name can be
        /// queued more than once.
        /// </summary>
        public void addNameToUpload(string fileName)
        {
            if (File.Exists(filePath(fileName)))
            {
                uploadList.Add(fileName);
            }
        }

        /// <summary>
        /// Uploads run one after another. uploadList is cleared once every file is sent, so a later
        /// call sends only the files added since (a file removed in between, such as deleted music,
        /// would fail every later upload).
        /// </summary>
        public async Task uploadFiles()
        {
            if (uploadList.Count > 0)
            {
                // Credentials and clients are rebuilt on every pass, and nothing is created when
                // the queue is empty.
                credentials = new CognitoAWSCredentials("YOUR_COGNITO_IDENTITY_POOL_ID", bucketRegion);

                var s3Client = new AmazonS3Client(credentials, bucketRegion);

                var fileTransferUtility = new TransferUtility(s3Client);

                // Resolves the Cognito identity before any transfer starts.
                credentials.GetIdentityId();

                try
                {
                    // uploading turns true here and turns false only in the progress handler, once
                    // every queued name has reached 100 percent.
                    uploading = true;
                    uploadedList = new List<string>();
                    // A copy is walked, since another upload can add names while this one awaits.
                    foreach (string fileName in uploadList.ToArray())
                    {
                        var fileTransferUtilityRequest = new TransferUtilityUploadRequest
                        {
                            BucketName = bucketName(),
                            Key = fileName,
                            FilePath = filePath(fileName)
                        };
                        // The handler is attached per request; it matches finished files by name
                        // against uploadList.
                        fileTransferUtilityRequest.UploadProgressEvent += new EventHandler<UploadProgressArgs>(uploadDisplayProgress);
                        await fileTransferUtility.UploadAsync(fileTransferUtilityRequest);
                    }
                    // This line is reached only when every upload succeeds. An AmazonS3Exception
                    // skips it, so the names stay queued, while other exception types propagate to
                    // the caller.
                    uploadList.Clear();
                }
                catch (AmazonS3Exception s3Exception)
                {
                    Console.WriteLine(s3Exception.Message, s3Exception.InnerException);
                }
            }
        }
        private void uploadDisplayProgress(object sender, UploadProgressArgs args)
        {
            // Only a file's 100 percent event counts; earlier progress events are just written to
            // the console.
            if (args.PercentDone == 100)
            {
                string file = Path.GetFileName(args.FilePath);
                uploadedList.Add(file);

                // Example: with a.mp3 and a.jpeg queued, the first finish gives counts 2 and 1, so
                // uploading stays true. The second gives 2 and 2 with every name found, so
                // uploading turns false and isCompleted is passed true.
                if (uploadList.Count == uploadedList.Count)
                {
                    if (uploadList.TrueForAll(uploadedList.Contains))
                    {
                        uploading = false;
                    }
                }

                uploadProgress?.Invoke(args.PercentDone, true, !(uploading));
            }

            Console.WriteLine(args);
        }

        /// <summary>
        /// Queues the name if its local file exists, then runs a pass, which also sends anything
        /// already queued.
        /// </summary>
        public async Task uploadFile(string fileName)
        {
            addNameToUpload(fileName);
            await uploadFiles();
        }

        /// <summary>
        /// Progress arrives through downloadProgress; the returned task ends with the download, and
        /// an S3 error (such as a missing key) is caught here.
        /// </summary>
        public async Task downloadFile(string outputPath, string fileName)
        {
            // Each download builds its own credentials and client, like an upload pass.
            credentials = new CognitoAWSCredentials("YOUR_COGNITO_IDENTITY_POOL_ID", bucketRegion);

            var s3Client = new AmazonS3Client(credentials, bucketRegion);

            var fileTransferUtility = new TransferUtility(s3Client);

            credentials.GetIdentityId();

            try
            {
                var fileTransferUtilityRequest = new TransferUtilityDownloadRequest
                {
                    BucketName = bucketName(),
                    Key = fileName,
                    FilePath = outputPath,
                };
                fileTransferUtilityRequest.WriteObjectProgressEvent += new EventHandler<Amazon.S3.Model.WriteObjectProgressArgs>(displayProgress);
                await fileTransferUtility.DownloadAsync(fileTransferUtilityRequest);
            }
            catch (AmazonS3Exception s3Exception)
            {
                Console.WriteLine(s3Exception.Message, s3Exception.InnerException);
            }
        }

        /// <summary>
        /// Forwards every write-progress event's percent and completion flag to downloadProgress,
        /// if a handler is set.
        /// </summary>
        private void displayProgress(object sender, Amazon.S3.Model.WriteObjectProgressArgs args)
        {
            downloadProgress?.Invoke(args.PercentDone, args.IsCompleted);
        }

        // Specific

        public void addFilesForShow(ShowDataClass show)
        {
            // Queues the show's music and its image, skipping either one whose local file is
            // missing.
            addNameToUpload(fileNameForShow(show));
            addNameToUpload(show?.RecID + ".jpeg");
        }

        /// <summary>
        /// Because this method is async void, callers can't await the upload or catch its
        /// exceptions; completion shows up only through uploadProgress.
        /// </summary>
        public async void uploadFilesForShow(ShowDataClass show)
        {
            this.addFilesForShow(show);
            await uploadFiles();
        }

        /// <summary>
        /// A show without music gets an already completed task, so callers can await either way.
        /// </summary>
        public Task downloadFileForShow(ShowDataClass show)
        {
            if (show.HaveMusic)
            {
                string outputPath = filePathForShow(show);
                return this.downloadFile(outputPath, fileNameForShow(show));
            }
            return Task.CompletedTask;
        }

        // Delete from S3

        public void deleteFiles(List<string> fileNames)
        {
            credentials = new CognitoAWSCredentials("YOUR_COGNITO_IDENTITY_POOL_ID", bucketRegion);

            var s3Client = new AmazonS3Client(credentials, bucketRegion);

            credentials.GetIdentityId();

            // Deletion targets bucketNameBase itself, with each key prefixed by the database ID.
            // Example: for ID abc and "1.mp3", the key is "abc/1.mp3".
            var multiObjectDeleteRequest = new Amazon.S3.Model.DeleteObjectsRequest();
            multiObjectDeleteRequest.BucketName = bucketNameBase;
            
            foreach (string file in fileNames)
            {
                multiObjectDeleteRequest.AddKey(DataSyncManager.Instance.onlineDbId + "/" + file);
            }

            try
            {
                // A synchronous call. On a DeleteObjectsException, the keys that were deleted and
                // those that failed are written to the console rather than thrown.
                s3Client.DeleteObjects(multiObjectDeleteRequest);
            }
            catch (Amazon.S3.DeleteObjectsException e)
            {
                Amazon.S3.Model.DeleteObjectsResponse errorResponse = e.Response;

                foreach (Amazon.S3.Model.DeletedObject deletedObject in errorResponse.DeletedObjects)
                {
                    Console.WriteLine("Deleted item " + deletedObject.Key);
                }

                foreach (Amazon.S3.Model.DeleteError deleteError in errorResponse.DeleteErrors)
                {
                    Console.WriteLine("Error deleting item " + deleteError.Key);
                    Console.WriteLine(" Code - " + deleteError.Code);
                    Console.WriteLine(" Message - " + deleteError.Message);
                }
            }
        }

        // Static file methods

        public static string filePath(string fileName)
        {
            // Files live under the user's Documents folder, for example "...\Bravovo Show
            // Creator\Music\abc.mp3".
            return Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\ZalbeRel\\Music\\" + fileName;
        }
        /// <summary>
        /// Example: a show with RecID abc gives "abc.mp3", while a null show gives ".mp3".
        /// </summary>
        public static string fileNameForShow(ShowDataClass show)
        {
            return show?.RecID + ".mp3";
        }
        public static string filePathForShow(ShowDataClass show)
        {
            return filePath(fileNameForShow(show));
        }
        public static string imagePathForShow(ShowDataClass show)
        {
            return filePath(show?.RecID + ".jpeg");
        }
        public static void copyFileForShow(string sourcePath, ShowDataClass show)
        {
            string showPath = filePath(fileNameForShow(show));
            // The show's own music chosen again is already in place (deleting it would lose it).
            if (Path.GetFullPath(sourcePath) == Path.GetFullPath(showPath))
            {
                return;
            }

            // The existing file is removed first. File.Delete does nothing when the file is
            // missing, and the copy overwrites in any case.
            File.Delete(showPath);
            File.Copy(sourcePath, showPath, true);
        }
        /// <summary>
        /// Returns false, touching nothing, when the current file is missing. File.Move throws if a
        /// file with the new name already exists.
        /// </summary>
        public static bool renameFile(string currentName, string newName)
        {
            if (File.Exists(filePath(currentName)))
            {
                File.Move(filePath(currentName), filePath(newName));
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// A missing file is not an error here, because File.Delete ignores it.
        /// </summary>
        public static void deleteFile(string fileName)
        {
            File.Delete(filePath(fileName));
        }
    }

}
