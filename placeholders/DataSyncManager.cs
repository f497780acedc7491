// PLACEHOLDER (compile-only skeleton, to be replaced)
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading.Tasks;
using ZalbeRel.DataModel;
using ZalbeRel.Network;
using ZalbeRel.CueControls;
using ZalbeRel.Managers;
using ZalbeRel.Database;
namespace ZalbeRel.DataSync
{
    public class DataSyncManager
    {
        public static DataSyncManager Instance { get; } = new DataSyncManager();
        public bool active;
        public ShowDataClass currentShow { get; set; }
        public string currentShowRecID;
        public string email;
        public string password;
        public bool internetAvailable;
        public bool isShuttingDown;
        public string onlineDbId;
        public bool pauseOnlineChanges;
        public string userID;
        public Task<List<OnlineMasterStashDataClass>> AllOnlineMasterStashEntries() { throw new System.NotImplementedException(); }
        public void CheckForUpdatedCues() { throw new System.NotImplementedException(); }
        public void CheckForUpdatedSegments() { throw new System.NotImplementedException(); }
        public void CheckForUpdatedSequences() { throw new System.NotImplementedException(); }
        public void CheckForUpdatedShows() { throw new System.NotImplementedException(); }
        public Task CheckForUpdatedShowsAsync() { throw new System.NotImplementedException(); }
        public void CheckForUpdatedStashItems() { throw new System.NotImplementedException(); }
        public void DeleteOnlineMasterStashEntry(string recID) { throw new System.NotImplementedException(); }
        public Task<OnlineMasterStashDataClass> OnlineMasterStashByID(string recID) { throw new System.NotImplementedException(); }
        public Task<OnlineMasterStashDataClass> OnlineMasterStashByStashItem(StashItemDataClass stashItem) { throw new System.NotImplementedException(); }
        public void SaveCurrentShow() { throw new System.NotImplementedException(); }
        public void ShutDownEverything(Action completion) { throw new System.NotImplementedException(); }
        public bool SignIn() { throw new System.NotImplementedException(); }
        public void StartSyncChecking(bool immediately) { throw new System.NotImplementedException(); }
        public void UpdateMasterStashItem(OnlineMasterStashDataClass stashItem) { throw new System.NotImplementedException(); }
    }
}
