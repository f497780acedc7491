/*
 * Connects the main form's cue grid to the cue manager and the database, and loads, saves and
 * toggles the DMX list. Selections made elsewhere are copied into the grid. The grid's cell-edit
 * events pick an editor for each column, write the edited value into the cue, save it, and pass
 * the changed cues to the cue container, the database's change event and the show sync. A
 * background worker counts the rows that pass every column filter, and the status-strip labels are
 * filled in on the UI thread when the count ends. The flag ignoreCueListSelectionChange is set to
 * true before the code changes the grid's selection itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json;
using Google.Cloud.Firestore;
using System.Threading.Tasks;
using System.Threading;
using ZalbeRel.Database;
using ZalbeRel.DataModel;
using ZalbeRel.Managers;
using ZalbeRel.DataSync;

namespace ZalbeRel
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Runs only when the target is List or Both, and does its work on the grid's UI thread
        /// through Invoke. Rows are matched by RecID rather than by reference, so a cue passed as a
        /// different instance still finds its row. Any exception from the invoke is swallowed,
        /// which can leave the grid's selection partly applied.
        /// </summary>
        void listCuesSelectionChanged(List<CueDataClass> selectedCues, UpdateCueInterface cueInterface)
        {
            if ((cueInterface != UpdateCueInterface.List) && (cueInterface != UpdateCueInterface.Both))
                return;
            ignoreCueListSelectionChange = true;
            try
            {
                cuesListView.Invoke(new MethodInvoker(delegate ()
                 {
                     // Clearing first matters in the multi-select branch, because SelectObject
                     // adds to the selection; without it, rows from the previous selection would
                     // stay selected.
                     cuesListView.SelectedObjects = null;
                     // In grid mode only the first requested cue is selected and scrolled into
                     // view; the other cues in the list are ignored.
                     if (settings.CueChildListGrid)
                     {
                         if (selectedCues.Count > 0)
                         {

                             var c = cuesListView.Objects.Cast<CueDataClass>().FirstOrDefault(x => x.RecID == selectedCues.First().RecID);
                             if (c != null)
                             {
                                 cuesListView.SelectedIndex = cuesListView.IndexOf(c);
                                 // Recorded so that CellEditStarting can tell that an edit begins
                                 // in the row that is already selected, and skip reselecting it.
                                 lastSelectedCue = cuesListView.SelectedItem;
                                 cuesListView.EnsureVisible(cuesListView.IndexOf(c));
                             }
                         }
                     }
                     else
                     {
                         foreach (var cue in selectedCues)
                         {
                             var o = cuesListView.Objects.Cast<CueDataClass>().FirstOrDefault(x => x.RecID == cue.RecID);
                             if (o != null)
                             {
                                 cuesListView.SelectObject(o);
                                 cuesListView.EnsureVisible(cuesListView.IndexOf(o));
                             }
                         }

                     }
                     cuesListView.Invalidate();
                     SetCueAlignmentLook();
                 }));
            }
            catch
            {

            }
        }

        /// <summary>
        /// Makes the edited row the only selected cue if it isn't already. Then it refuses
        /// ignition-time or firing-type edits that belong to the area's first cue, and prepares the
        /// editor for the column: a key filter for time fields, number limits for area and cue, and
        /// combo boxes for firing type and module.
        /// </summary>
        private void cuesListView_CellEditStarting(object sender, BrightIdeasSoftware.CellEditEventArgs e)
        {
            var cue = (CueDataClass)e.RowObject;
            // Editing a cell in the row already selected needs no selection change, so only the
            // selection below is skipped; the checks and editors after it still apply.
            if (e.ListViewItem != lastSelectedCue)
            {
                ignoreCueListSelectionChange = false;
                lastSelectedCue = e.ListViewItem;
                if (ScriptSyncManager.Manager.scriptRunning || ScriptSyncManager.Manager.scriptPaused)
                    cuesListView.SelectedObjects = new List<object>();

                var selectedCues = new List<CueDataClass>();
                selectedCues.Add(cue);
                // Set just before the grid's selection is assigned. CueManager is then told with
                // the CueArea target only, so listCuesSelectionChanged, which accepts only List or
                // Both, returns at once instead of selecting the row again.
                ignoreCueListSelectionChange = true;
                cuesListView.Focus();
                cuesListView.SelectedObjects = selectedCues;
                SetCuesCommandsLook();
                CueManager.Manager.SetSelectedCues(selectedCues, UpdateCueInterface.CueArea);
            }
            if ((e.Column == cueIgnitionTimeColumn) || (e.Column == cueFiringTypeColumn))
            {
                // In an area set to All or Rapid, only the cue FirstCueForArea returns may have
                // its ignition time or firing type edited; the same edit on any other cue of that
                // area is cancelled. If the area has no first cue, or this cue fires as Cue, the
                // edit goes ahead.
                var firstCue = CueManager.Manager.FirstCueForArea(cue.Area, cue.ShowID);
                if (firstCue != null)
                {
                    if (cue.FiringType != FiringType.Cue)
                    {
                        if (cue.RecID != firstCue.RecID)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }
            if ((e.Column == cueIgnitionTimeColumn) || (e.Column == cueDurationColumn) || (e.Column == cueDelayColumn))
            {
                var tb = (TextBox)e.Control;
                // The handler is removed again in CellEditFinishing for the same three columns, so
                // each edit attaches it exactly once and detaches it once.
                tb.KeyPress += timeTextBox_KeyPress;
            }
            else if ((e.Column == cueAreaColumn) || (e.Column == cueCueColumn))
            {
                var nc = (BrightIdeasSoftware.IntUpDown)e.Control;
                // Limits depend on the module type: areas 1–99 for most types, 0–9 for
                // bilusocnDC24A and 0–99 for stageliDC24W; cue numbers 1–12 for the first group
                // and 1–24 for the others. A module type not listed here leaves the editor's own
                // limits in place.
                switch (cue.Module().moduleType())
                {
                    case ModuleType.generic4:
                    case ModuleType.happinessDB12R:
                    case ModuleType.emyplayBT12C:
                    case ModuleType.remoteMS12Q:
                    case ModuleType.bc12R:
                        if (e.Column == cueAreaColumn)
                        {
                            nc.Minimum = 1;
                            nc.Maximum = 99;
                        }
                        else
                        {
                            nc.Minimum = 1;
                            nc.Maximum = 12;
                        }
                        break;
                    case ModuleType.bilusocnDC24A:
                        if (e.Column == cueAreaColumn)
                        {
                            nc.Minimum = 0;
                            nc.Maximum = 9;
                        }
                        else
                        {
                            nc.Minimum = 1;
                            nc.Maximum = 24;
                        }
                        break;
                    case ModuleType.happinessDC24R:
                    case ModuleType.happinessDC24R_2:
                        if (e.Column == cueAreaColumn)
                        {
                            nc.Minimum = 1;
                            nc.Maximum = 99;
                        }
                        else
                        {
                            nc.Minimum = 1;
                            nc.Maximum = 24;
                        }
                        break;
                    case ModuleType.stageliDC24W:
                        if (e.Column == cueAreaColumn)
                        {
                            nc.Minimum = 0;
                            nc.Maximum = 99;
                        }
                        else
                        {
                            nc.Minimum = 1;
                            nc.Maximum = 24;
                        }
                        break;
                }
                // Selects the editor's text, so the first digit typed replaces the old value
                // instead of being added to it.
                nc.Select(0, 4);
            }
            else if (e.Column == cueFiringTypeColumn)
            {
                var cb = new ComboBox();
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                cb.FlatStyle = FlatStyle.Flat;
                // The order of the items must match the FiringType values, because the
                // selected index is cast directly to and from the enum.
                cb.Items.Add("Cue");
                cb.Items.Add("All");
                cb.Items.Add("Rapid");
                var fireType = (int)cue.FiringType;
                // A negative enum value is shown as index 0, which is Cue, because the combo box
                // can't be given a negative index other than "no selection".
                if (fireType < 0)
                    fireType = 0;
                cb.SelectedIndex = fireType;

                cb.Bounds = e.CellBounds;
                e.Control = cb;
            }
            else if (e.Column == cueModuleColumn)
            {
                var cb = new ComboBox();
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                cb.FlatStyle = FlatStyle.Flat;
                // The field is reloaded here because CellEditFinishing looks the chosen name up in
                // this same list. The drop-down grows to the widest name measured in the combo's
                // font and never gets narrower than the cell. For example, with a cell 80 px wide
                // and names measuring 60 and 120 px, the box keeps the cell's bounds but drops
                // down 120 px wide.
                modules = DatabaseManager.Instance.AllHardware();
                var width = e.CellBounds.Width;

                foreach (var x in modules)
                {
                    var size = TextRenderer.MeasureText(x.Name, cb.Font);
                    if (size.Width >= width)
                    {
                        width = size.Width;
                    }
                    cb.Items.Add(x.Name);
                    if (cue.ModuleName() == x.Name)
                    {
                        cb.SelectedItem = x.Name;
                    }
                }
                cb.Bounds = e.CellBounds;
                cb.DropDownWidth = width;
                e.Control = cb;
            }
        }

        /// <summary>
        /// Normalises the typed text of the three time columns with FixTimeField before the grid
        /// takes the new value.
        /// </summary>
        private void cuesListView_CellEditValidating(object sender, BrightIdeasSoftware.CellEditEventArgs e)
        {
            if ((e.Column == cueIgnitionTimeColumn) || (e.Column == cueDurationColumn) || (e.Column == cueDelayColumn))
            {
                var textBox = (TextBox)e.Control;

                FixTimeField(textBox);
            }
        }

        /// <summary>
        /// Debounces refreshes. The first call starts a one-second timer, and further calls while
        /// it is pending do nothing. A burst of changes therefore causes one refresh, about a
        /// second after the first call of the burst.
        /// </summary>
        void DelayedRefresh()
        {
            if (cueListViewRefreshTimer == null)
            {
                cueListViewRefreshTimer = new System.Windows.Forms.Timer();
                cueListViewRefreshTimer.Interval = 1000;
                cueListViewRefreshTimer.Tick += (sender, e) => CueListViewRefreshTimerFired(sender, e);
                cueListViewRefreshTimer.Start();
            }
        }

        private void CueListViewRefreshTimerFired(object sender, EventArgs e)
        {
            // Disposing the timer on its first tick makes it fire only once. Setting the field to
            // null lets the next DelayedRefresh create a new timer. The list data is then reloaded
            // on a thread-pool thread.
            cueListViewRefreshTimer.Dispose();
            cueListViewRefreshTimer = null;
            Task.Run(() => UpdateCuesListData());
        }

        /// <summary>
        /// Writes the edited value into the cue. It returns without saving when the module, firing
        /// type or a time field ends up unchanged. Otherwise it recomputes the break time, saves,
        /// and passes either the cue itself or the cues returned by SetAreaFiring to the grid, the
        /// cue container, the change event and the show sync.
        /// </summary>
        private void cuesListView_CellEditFinishing(object sender, BrightIdeasSoftware.CellEditEventArgs e)
        {
            var cue = (CueDataClass)e.RowObject;
            // Runs for every finished edit, including the ones that return below without saving.
            cue.RefreshTimestamp();

            if ((e.Column == cueAreaColumn) && (e.Control is BrightIdeasSoftware.IntUpDown))
            {
                var nc = (BrightIdeasSoftware.IntUpDown)e.Control;
                cue.Area = nc.Value;
            }
            else if ((e.Column == cueCueColumn) && (e.Control is BrightIdeasSoftware.IntUpDown))
            {
                var nc = (BrightIdeasSoftware.IntUpDown)e.Control;
                cue.Cue = nc.Value;
            }
            // A module name not found in the list loaded when the edit started leaves ModuleID as
            // it was, but the edit still goes on to be saved.
            if ((e.Column == cueModuleColumn) && (e.Control is ComboBox))
            {
                var moduleComboBox = (ComboBox)e.Control;
                if (moduleComboBox != null)
                {
                    var module = modules.FirstOrDefault(x => x.Name == moduleComboBox.Text);
                    if (module != null)
                    {
                        if (cue.ModuleID == module.RecID)
                            return;
                        cue.ModuleID = module.RecID;
                    }
                }
            }
            // Holds the cues that SetAreaFiring returns. If it is still empty at the end, only the
            // edited cue is passed on.
            var cues = new List<CueDataClass>();
            if ((e.Column == cueFiringTypeColumn) && (e.Control is ComboBox))
            {
                var cb = (ComboBox)e.Control;
                var fire = (FiringType)cb.SelectedIndex;
                if (cue.FiringType == fire)
                    return;
                cue.FiringType = fire;
                // A cue switched to Rapid on a module that reports 24 cues, and that has a zero
                // rapid time, gets a default of 0.3. On other modules the rapid time is left
                // unchanged.
                if (fire == FiringType.Rapid)
                {
                    if (cue.Module().Cues == 24)
                    {
                        if (cue.RapidTime == 0.0f)
                        {
                            cue.RapidTime = 0.3f;
                        }
                    }
                }
                SaveCues(new List<CueDataClass>() { cue });
                cues = CueManager.Manager.SetAreaFiring(cue, cue.FiringType);
            }
            // Removes the key filter attached in CellEditStarting. The name column never had it
            // attached, so it is skipped.
            if ((e.Column == cueIgnitionTimeColumn) || (e.Column == cueDurationColumn) || (e.Column == cueDelayColumn) || (e.Column == cueNameColumn))
            {
                if (e.Column != cueNameColumn)
                {
                    var tb = (TextBox)e.Control;
                    tb.KeyPress -= timeTextBox_KeyPress;
                }
            }
            if (e.Column == cueIgnitionTimeColumn)
            {
                // If the parsed seconds equal the stored ignition time, the method returns without
                // saving. The same holds for duration and delay below.
                var s = TimeDateClass.TimeStringToSeconds((string)e.NewValue);
                if (cue.IgnitionTime == s)
                {
                    return;
                }
                cue.IgnitionTime = s;
                cue.CalculateBreakTime();
                // For a cue in an All or Rapid area, a new ignition time is saved and the area
                // firing is applied again. The cues that call returns replace the list passed on
                // at the end.
                if (cue.FiringType != FiringType.Cue)
                {
                    SaveCues(new List<CueDataClass>() { cue });
                    cues = CueManager.Manager.SetAreaFiring(cue, cue.FiringType);
                }
            }
            if (e.Column == cueDurationColumn)
            {
                var s = TimeDateClass.TimeStringToSeconds((string)e.NewValue);
                if (cue.Duration == s)
                {
                    return;
                }
                cue.Duration = s;
            }
            if (e.Column == cueDelayColumn)
            {
                var s = TimeDateClass.TimeStringToSeconds((string)e.NewValue);
                if (cue.Delay == s)
                {
                    return;
                }
                cue.Delay = s;
            }
            // Recomputed on every path that reaches this point, including area, cue, module and
            // name edits, not only after time changes.
            cue.CalculateBreakTime();
            SaveCues(new List<CueDataClass>() { cue });
            if (cues.Count > 0)
            {
                // The first cue SetAreaFiring returns is dropped before the rest are refreshed in
                // the grid. In this branch neither that element nor the edited cue is added, so
                // only the remaining cues go to the container and the change event.
                cues.RemoveAt(0);
                cuesListView.RefreshObjects(cues);
            }
            else
            {
                cues.Add(cue);
            }
            cueContainer.UpdateCues(cues);
            cueContainer.SortCues();
            currentShow.CalculateDuration();
            SetShowInfoLook();

            ignoreCueListSelectionChange = true;
            DatabaseManager.Instance.dataChanged?.Invoke("CUE", cues);
            DataSyncManager.Instance.SaveCurrentShow();
            return;
        }

        /// <summary>
        /// Runs only on the Cues tab. The labels first show the previous count; then a new count
        /// starts on the worker over a copy of the grid's filtered rows.
        /// </summary>
        void UpdateCueTotals()
        {
            if (currentItemTab != ItemTab.Cues) return;

            try
            {
                UpdateCueTotalsValues();

                if (cueBackgroundWorker == null)
                {
                    cueBackgroundWorker = new AbortableBackgroundWorker();
                    cueBackgroundWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(cueBackgroundWorker_DoWork);
                    cueBackgroundWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(cueBackgroundWorker_RunWorkerCompleted);
                }

                // If a count is still running, or its completion has not yet run, the worker is
                // aborted and thrown away. The method then calls itself once. That call creates a
                // new, idle worker with the flag cleared, so it starts a fresh count instead of
                // recursing again.
                if (cueBackgroundWorker.IsBusy || updatingCueTotals)
                {
                    // The handlers are detached before Abort, so the aborted run's completion
                    // handler, which clears pauseOnlineChanges and may start another count, no
                    // longer reaches this form.
                    cueBackgroundWorker.DoWork -= new System.ComponentModel.DoWorkEventHandler(cueBackgroundWorker_DoWork);
                    cueBackgroundWorker.RunWorkerCompleted -= new System.ComponentModel.RunWorkerCompletedEventHandler(cueBackgroundWorker_RunWorkerCompleted);
                    cueBackgroundWorker.Abort();
                    cueBackgroundWorker.Dispose();
                    cueBackgroundWorker = null;
                    updatingCueTotals = false;
                    UpdateCueTotals();
                    return;
                }

                while (cueBackgroundWorker.IsBusy)
                {
                    Application.DoEvents();
                }

                if (!cueBackgroundWorker.IsBusy)
                {
                    // ToList copies the filtered rows, so the worker goes through its own list
                    // while the grid keeps changing.
                    cueBackgroundWorker.RunWorkerAsync(cuesListView.FilteredObjects.Cast<CueDataClass>().ToList());
                }
            }
            catch (Exception)
            {
            }
        }

        bool IncludeByColumn(BrightIdeasSoftware.OLVColumn column, string value)
        {
            // A column with no chosen filter values lets every value through. The chosen values
            // are the column's own (numbers for a number column) or, restored, their text.
            if (column.ValuesChosenForFiltering.Count > 0)
            {
                // Values are compared as text. For example, with area filter values 3 and 5, a cue
                // in area 5 gives "5" and passes, while a cue in area 4 fails.
                return column.ValuesChosenForFiltering.Cast<object>().Any(x => x.ToString() == value);
            }

            return true;
        }

        /// <summary>
        /// A cue counts only if it passes all thirteen column filters. The &amp;&amp; chain stops
        /// at the first column that rejects it.
        /// </summary>
        bool IncludeCueItem(CueDataClass item)
        {
            if ((IncludeByColumn(cueNameColumn, item.Name)) &&
                    (IncludeByColumn(cueAreaColumn, item.Area.ToString())) &&
                    (IncludeByColumn(cueCueColumn, item.Cue.ToString())) &&
                    (IncludeByColumn(cueIgnitionTimeColumn, item.IgnitionTimeStr())) &&
                    (IncludeByColumn(cueBreakTimeColumn, item.BreakTimeStr())) &&
                    (IncludeByColumn(cueDurationColumn, item.DurationStr())) &&
                    (IncludeByColumn(cueDelayColumn, item.DelayStr())) &&
                    (IncludeByColumn(cueShotsColumn, item.Shots.ToString())) &&
                    (IncludeByColumn(cueDescriptionColumn, item.Description)) &&
                    (IncludeByColumn(cueCaliberColumn, item.Caliber.ToString())) &&
                    (IncludeByColumn(cuePositionColumn, item.Position)) &&
                    (IncludeByColumn(cueAngleColumn, item.Angle.ToString())) &&
                    (IncludeByColumn(cueModuleColumn, item.ModuleName())))
                return true;
            return false;
        }

        /// <summary>
        /// Called from the worker thread; only the shared counter changes, and the cue argument is
        /// not used.
        /// </summary>
        void AddCueToTotals(CueDataClass cue)
        {
            cueTotal++;
        }

        /// <summary>
        /// Does nothing until all three labels exist, and writes them on the status strip's UI
        /// thread. The next area and cue are refreshed only while auto numbering is on; otherwise
        /// those labels keep their last text. Exceptions are swallowed.
        /// </summary>
        private void UpdateCueTotalsValues()
        {
            if (itemTotalLabel == null
                    || cuesNextAreaLabel == null
                    || cuesNextCueLabel == null)
                return;
            try
            {
                cuesStatusStrip.Invoke(new MethodInvoker(() =>
                {
                    if (ZalbeRel.Properties.Settings.Default.SettingAutoNumberCues)
                    {
                        var next = DatabaseManager.Instance.GetNextAvailableAreaAndCue(false);
                        cuesNextAreaLabel.Text = "Next Area: " + next.Item1.ToString();
                        cuesNextCueLabel.Text = "Next Cue: " + next.Item2.ToString();
                    }
                    itemTotalLabel.Text = "Total: " + cueTotal.ToString();
                }));
            }
            catch
            {

            }
        }

        /// <summary>
        /// Runs on the worker thread. cueTotal is set to zero at the start, so a label update made
        /// during the run shows a partial count. The early returns for shutdown and cancellation
        /// skip setting finishedCalculatingCueTotals, so the completion handler then leaves the
        /// labels as they are.
        /// </summary>
        private void cueBackgroundWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            updatingCueTotals = true;
            cueTotal = 0;
            try
            {
                if (DataSync.DataSyncManager.Instance.isShuttingDown)
                    return;
                // Stays true until the finally block in RunWorkerCompleted sets it back to false.
                // A shutdown return above happens before this line, so in that case the flag is
                // never set.
                DataSync.DataSyncManager.Instance.pauseOnlineChanges = true;
                finishedCalculatingCueTotals = false;
                cueTotalCalculationErrored = false;
                // No DoEvents on this worker thread: under Mono it would pump the window's X events from a second thread, which crashes.

                if (!cuesListView.IsDisposed)
                {
                    // Repaints the grid on its UI thread before counting; the grid may already be
                    // disposed during shutdown, which the IsDisposed check allows for.
                    cuesListView.Invoke(new MethodInvoker(() =>
                    {
                        cuesListView.Invalidate();
                        cuesListView.Update();
                        cuesListView.Refresh();
                        Application.DoEvents();
                    }));
                }

                List<CueDataClass> objects = e.Argument as List<CueDataClass>;

                foreach (var item in objects)
                {
                    // Checked for every item: a null field means UpdateCueTotals has discarded
                    // this worker, and a pending cancellation ends the count as well.
                    if ((cueBackgroundWorker == null) || (cueBackgroundWorker.CancellationPending == true))
                    {
                        e.Cancel = true;
                        return;
                    }

                    if (IncludeCueItem(item))
                    {
                        AddCueToTotals(item);
                    }
                }
            }
            catch (Exception)
            {
                // An exception during the count makes the completion handler start a new count.
                cueTotalCalculationErrored = true;
            }

            finishedCalculatingCueTotals = true;
        }

        /// <summary>
        /// The finally block always sets pauseOnlineChanges and updatingCueTotals back to false,
        /// even if updating the labels throws. The labels are updated only when the count finished,
        /// and an errored count is started again.
        /// </summary>
        private void cueBackgroundWorker_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            try
            {
                try
                {
                    ignoreCueFilterChange = false;
                    if (finishedCalculatingCueTotals)
                    {
                        UpdateCueTotalsValues();
                    }
                }
                catch (Exception)
                {
                }
            }
            finally
            {
                DataSyncManager.Instance.pauseOnlineChanges = false;
                updatingCueTotals = false;
            }
            if (cueTotalCalculationErrored) {
                UpdateCueTotals();
            }
        }

        /// <summary>
        /// Keeps only cues of the Cube type that belong to the current show and are not deleted.
        /// With no current show, nothing is included.
        /// </summary>
        bool IncludeCue(CueDataClass cueItem)
        {
            if (currentShow == null || cueItem.CueType != (int)CueType.Cube)
                return false;
            return cueItem.ShowID.Equals(currentShow.RecID) && (!cueItem.WasDeleted);
        }

        /// <summary>
        /// Merges changed records into the grid by RecID. A record already shown is updated in
        /// place if it still belongs, and removed if it doesn't; a new record is added only if it
        /// belongs. For example, with rows A and B shown and changes "B deleted" and "C new in this
        /// show", B is removed and C is added. The grid's changes happen inside one
        /// BeginUpdate/EndUpdate pair.
        /// </summary>
        void UpdateCuesListDataChanged(List<CueDataClass> changedList)
        {
            // Read first, because IncludeCue compares each record's ShowID with this show.
            currentShow = DataSyncManager.Instance.currentShow;
            CalculateScriptSize();
            cuesListView.Invoke(new MethodInvoker(() =>
            {
                cuesListView.BeginUpdate();
                var addObjects = new List<CueDataClass>();
                var deleteObjects = new List<CueDataClass>();
                var updateObjects = new List<CueDataClass>();
                var remainingCues = new List<CueDataClass>();

                if (cuesListView.Objects != null)
                {
                    foreach (var cue in cuesListView.Objects)
                    {
                        remainingCues.Add((CueDataClass)cue);
                    }
                }


                foreach (var record in changedList)
                {
                    // Rows with a null RecID never match, so a record with no id is always treated
                    // as new.
                    var existingCue = remainingCues.FirstOrDefault(x => x.RecID != null && x.RecID == record.RecID);
                    var found = existingCue != null;
                    // A record also has to come back from RefreshCue to be included; otherwise an
                    // existing row for it is removed.
                    var include = IncludeCue(record) && (DatabaseManager.Instance.RefreshCue(record) != null);
                    include = include && (!record.WasDeleted);

                    if (found)
                    {
                        if (include)
                        {
                            if (record.WasDeleted)
                            {
                                deleteObjects.Add(existingCue);
                            }
                            else
                            {
                                // The values are copied into the grid's own object, so the row
                                // keeps the same instance.
                                existingCue.CopyFrom(record);
                                updateObjects.Add(existingCue);
                            }
                        }
                        else
                        {
                            deleteObjects.Add(existingCue);
                        }
                    }
                    else
                    {
                        if (include)
                        {
                            addObjects.Add(record);
                        }
                    }
                }

                if (deleteObjects.Count > 0)
                {
                    cuesListView.RemoveObjects(deleteObjects);
                }
                if (updateObjects.Count > 0)
                {
                    cuesListView.UpdateObjects(updateObjects);
                }
                if (addObjects.Count > 0)
                {
                    cuesListView.AddObjects(addObjects);
                }
                cuesListView.EndUpdate();
            }));

            // The recount runs after the grid has been changed, outside the invoke.
            UpdateCueTotals();
        }

        /// <summary>
        /// The column list must be filled before SetUpDMXColumns, which looks columns up in it by
        /// header text. Every sort request replaces the item sorter with SortCuesHelper, whatever
        /// column or order is passed.
        /// </summary>
        void DMXListLoad()
        {
            dmxColumns = new List<BrightIdeasSoftware.OLVColumn>()
            {
                dmxUniverseColumn,
                dmxChannelColumn,
                dmxValueColumn,
                dmxNameColumn,
                dmxIgnitionColumn,
                dmxDurationColumn,
                dmxDescColumn,
                dmxPositionColumn
            };
            SetUpDMXColumns();

            dmxListView.CustomSorter = delegate (BrightIdeasSoftware.OLVColumn column, SortOrder order)
            {
                dmxListView.ListViewItemSorter = new SortCuesHelper();
            };
            // register for cue selection changes
            CueManager.Manager.cuesSelectionChanged += listDMXSelectionChanged;

        }

        /// <summary>
        /// Stores each column as "Text|visible|width", for example "Name|1|120", in the order given
        /// by SortOLVColumnHelper. SetUpDMXColumns later gives display indexes in that same order.
        /// Each column's filter values are saved next to the layout.
        /// </summary>
        void DMXListClosing()
        {
            var selectedSettings = Properties.Settings.Default;
            var cols = new System.Collections.Specialized.StringCollection();

            dmxColumns.Sort(new SortOLVColumnHelper());
            foreach (var col in dmxColumns)
            {
                var s = col.Text + "|" + (col.IsVisible ? "1" : "0") + "|" + col.Width.ToString();
                cols.Add(s);
            }

            selectedSettings.SettingDMXChildListColumns = cols;
            selectedSettings.DMXChildListUniverseFilters = FillFilterSettings(dmxUniverseColumn);
            selectedSettings.DMXChildListChannelFilters = FillFilterSettings(dmxChannelColumn);
            selectedSettings.DMXChildListValueFilters = FillFilterSettings(dmxValueColumn);
            selectedSettings.DMXChildListNameFilters = FillFilterSettings(dmxNameColumn);
            selectedSettings.DMXChildListStartTimeFilters = FillFilterSettings(dmxIgnitionColumn);
            selectedSettings.DMXChildListDurationFilters = FillFilterSettings(dmxDurationColumn);
            selectedSettings.DMXChildListDescFilters = FillFilterSettings(dmxDescColumn);
            selectedSettings.DMXChildListPositionFilters = FillFilterSettings(dmxPositionColumn);
            selectedSettings.Save();
        }

        /// <summary>
        /// Splits each saved entry into header text, a "1" or "0" for visibility, and the width.
        /// Entries whose text matches no column are skipped and don't use up a display index. A
        /// width that isn't an integer makes int.Parse throw. For example, "Universe|1|60",
        /// "Name|0|100" and "Value|1|50" give Universe index 0, Name index 1 hidden, and Value
        /// index 2, which fills the free space.
        /// </summary>
        void SetUpDMXColumns()
        {
            var displayIndex = 0;
            dmxListView.Invoke(new MethodInvoker(() =>
            {
                BrightIdeasSoftware.OLVColumn lastColumn = null;
                foreach (var colInfo in Properties.Settings.Default.SettingDMXChildListColumns)
                {
                    var s = colInfo.Split('|');
                    var columnName = s.First();
                    var visible = s[1] == "1";
                    var width = int.Parse(s.Last());
                    var column = dmxColumns.Find(x => x.Text == columnName);
                    if (column != null)
                    {
                        column.LastDisplayIndex = displayIndex;
                        column.IsVisible = visible;
                        if (column.IsVisible)
                            lastColumn = column;
                        column.Width = width;
                        displayIndex++;
                    }
                }
                // Only the last visible column in the saved order stretches; without a visible
                // column none does.
                if (lastColumn != null)
                {
                    lastColumn.FillsFreeSpace = true;
                }
                dmxListView.RebuildColumns();
            }));
        }


        /// <summary>
        /// Adding needs a current show; duplicate and edit need a single selected object; delete
        /// needs at least one. Adding a cue is hidden while the DMX list is shown.
        /// </summary>
        void SetDMXCommandsLook()
        {
            var itemSelected = dmxListView.SelectedObject != null;
            var itemsSelected = dmxListView.SelectedObjects.Count > 0;

            addItemStripButton.Enabled = currentShow != null;
            addCueStripButton.Visible = false;
            duplicateItemStripButton.Enabled = itemSelected;
            editItemStripButton.Enabled = itemSelected;
            deleteItemStripButton.Enabled = itemsSelected;

            newItemMenuItem.Enabled = currentShow != null;
            addCueStripMenu.Visible = false;
            duplicateItemMenuItem.Enabled = itemSelected;
            editItemMenuItem.Enabled = itemSelected;
            deleteItemMenuItem.Enabled = itemsSelected;
        }

        /// <summary>
        /// When the list is shown, the saved DMX search text is put back and the search runs again
        /// only if that text is not empty; printing is hidden for this list.
        /// </summary>
        public void DMXShowHide(bool show)
        {
            if (show)
            {
                itemSearchTextBox.Text = dmxSearchText;
                if ((dmxSearchText != null) && (dmxSearchText.Count() > 0))
                {
                    dmxSearchForText(dmxSearchText);
                }
                printItemListingStripButton.Visible = false;
                printItemListingMenuItem.Visible = false;
            }
            dmxListView.Visible = show;
        }




    }
}
