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
namespace ZalbeRel.Database
{
    public class DatabaseManager
    {
        public static DatabaseManager Instance { get; } = null;
        public delegate void DataChanged(string tableName, IEnumerable<BaseDataClass> changedRecords);
        public DataChanged dataChanged;
        public CueDataClass AddNewCue(StashItemDataClass stashItem, double ignitionTime) { throw new System.NotImplementedException(); }
        public List<CueDataClass> AddNewCuesFromSequence(SequenceDataClass sequence) { throw new System.NotImplementedException(); }
        public CueDataClass AddNewStepCue(StashItemDataClass stashItem, string stepID, int stepOrder) { throw new System.NotImplementedException(); }
        public StashItemDataClass AddStashItemFromMasterStash(MasterStashDataClass masterStashItem) { throw new System.NotImplementedException(); }
        public void AddToTable(string tableName, BaseDataClass record) { throw new System.NotImplementedException(); }
        public List<CueDataClass> AllCues(ShowDataClass show, bool includeDeleted = false) { throw new System.NotImplementedException(); }
        public List<CueDataClass> AllDMXCues(ShowDataClass show, bool includeDeleted) { throw new System.NotImplementedException(); }
        public List<CueDataClass> AllFiringCues(ShowDataClass show, bool includeDeleted = false) { throw new System.NotImplementedException(); }
        public List<HardwareDataClass> AllHardware() { throw new System.NotImplementedException(); }
        public List<CueDataClass> AllNonStepCues(ShowDataClass show) { throw new System.NotImplementedException(); }
        public List<SegmentDataClass> AllSegments(SequenceDataClass sequence, bool includeDeleted) { throw new System.NotImplementedException(); }
        public List<SequenceDataClass> AllSequenceItems(bool includeDeleted) { throw new System.NotImplementedException(); }
        public List<StashItemDataClass> AllStashItems(bool includeDeleted) { throw new System.NotImplementedException(); }
        public List<CueDataClass> AllStepCues(ShowDataClass show, bool includeDeleted) { throw new System.NotImplementedException(); }
        public CueDataClass CueBy(string whereClause) { throw new System.NotImplementedException(); }
        public CueDataClass CueByRecID(string recID) { throw new System.NotImplementedException(); }
        public void DeleteDatabase() { throw new System.NotImplementedException(); }
        public Tuple<int, int> GetNextAvailableAreaAndCue(bool reserve) { throw new System.NotImplementedException(); }
        public long GetRecordCount(string tableName, string whereClause) { throw new System.NotImplementedException(); }
        public HardwareDataClass HardwareByRecID(string recID) { throw new System.NotImplementedException(); }
        public void MarkCueDeleted(CueDataClass cue) { throw new System.NotImplementedException(); }
        public void MarkSequenceDeleted(SequenceDataClass sequence) { throw new System.NotImplementedException(); }
        public void MarkShowCompleted(ShowDataClass show) { throw new System.NotImplementedException(); }
        public void MarkStashItemDeleted(StashItemDataClass stashItem) { throw new System.NotImplementedException(); }
        public bool OpenDatabase() { throw new System.NotImplementedException(); }
        public List<CueDataClass> QueryCueTable(string selectString) { throw new System.NotImplementedException(); }
        public CueDataClass RefreshCue(CueDataClass cue) { throw new System.NotImplementedException(); }
        public StashItemDataClass RefreshStashItem(StashItemDataClass stashItem) { throw new System.NotImplementedException(); }
        public SequenceDataClass SequenceByRecID(string recID) { throw new System.NotImplementedException(); }
        public ShowDataClass ShowByRecID(string recID) { throw new System.NotImplementedException(); }
        public StashItemDataClass StashItemBy(string whereClause) { throw new System.NotImplementedException(); }
        public StashItemDataClass StashItemByRecID(string recID) { throw new System.NotImplementedException(); }
        public CueDataClass UpdateCue(CueDataClass cue, StashItemDataClass stashItem) { throw new System.NotImplementedException(); }
        public void UpdateTable(string tableName, BaseDataClass record) { throw new System.NotImplementedException(); }
    }
}
