/*
 * Edits one lighting sequence: its name and description, plus a list of segments shown both as
 * rows in an ObjectListView and as elements on a timeline control. On Load the form reads
 * `sequenceRecID` and `duplicateRecord`, so callers set both first. It then assigns `sequence`,
 * whose setter keeps a revert copy and calls SetupFields to fill `segments`. Edits from the list
 * cells, the action buttons and timeline drags all change the shared `segments` objects, and
 * SetChanged marks the record unsaved. A background worker recomputes the total shown on the form.
 * SaveRecord writes the sequence and then its segments through DatabaseManager and asks
 * DataSyncManager to look for updates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using ZalbeRel.Database;
using ZalbeRel.Managers;
using ZalbeRel.Properties;
using ZalbeRel.Timeline;

namespace ZalbeRel
{
	public partial class SequenceEntryForm : Form
	{
		/// <summary>
		/// Record ID to open, set before the form loads: null or empty starts a new sequence,
		/// otherwise Load fetches that record from the database.
		/// </summary>
		public string sequenceRecID;
		/// <summary>
		/// Set by SetChanged once an edit follows setup and cleared by SaveRecord and RevertRecord;
		/// it drives the title and whether Save and Revert are enabled.
		/// </summary>
		public bool recordChanged;
		/// <summary>
		/// The setter stores the value itself, or a duplicate of it when duplicateRecord is already
		/// true. It always builds `_sequenceCopy` from the value passed in, then refills the fields
		/// and refreshes the title and buttons, so set duplicateRecord before assigning.
		/// </summary>
		public SequenceDataClass sequence
		{
			get { return _sequence; }
			set
			{
				if (!duplicateRecord)
				{
					_sequence = value;
				}
				else
				{
					_sequence = SequenceDataClass.Duplicate(value);
				}
				_sequenceCopy = new SequenceDataClass(value);
				SetupFields();
				SetChangedLook();
			}
			}
		/// <summary>
		/// Working segment list shared by the list view (as its Objects), the timeline elements (as
		/// dataObject) and SaveRecord; rows are matched to it by object identity.
		/// </summary>
		List<SegmentDataClass> segments;
		/// <summary>
		/// Saved segments removed since the last setup or save; SaveRecord flags each one as
		/// deleted, and SetupFields and SaveRecord empty it.
		/// </summary>
		List<SegmentDataClass> deletedSegments = new List<SegmentDataClass>();
		AbortableBackgroundWorker backgroundWorker;
		/// <summary>
		/// Latest end time (IgnitionTime + Duration) over the segments, written by the worker and
		/// by CalculateDuration.
		/// </summary>
		double durationTotal;
		bool updatingTotals = false;
		bool finishedCalculatingTotals = false;
		bool totalCalculationErrored = false;
		/// <summary>
		/// startingUp keeps SetChanged quiet while SetupFields fills the text boxes.
		/// ignoreSelectionChange lets the list's next SelectionChanged be skipped after the
		/// timeline drove the selection.
		/// </summary>
		bool startingUp, ignoreSelectionChange;

		/// <summary>
		/// True while the current sequence has no RecID, meaning it has never been saved.
		/// </summary>
		public bool adding { get { return (_sequence.RecID == null || _sequence.RecID.Length == 0); } }
		/// <summary>
		/// Read by the `sequence` setter, SetupFields, SaveRecord and RevertRecord; DuplicateRecord
		/// sets it and AddRecord clears it.
		/// </summary>
		public bool duplicateRecord = false;
		SequenceDataClass _sequence, _sequenceCopy;
		/// <summary>
		/// Zoom moves in steps of 4; SetZoomLook disables zoom in at this level or above and zoom
		/// out at 4 or below.
		/// </summary>
		byte maxZoomLevel = 200;
		/// <summary>
		/// Kept in user settings, and every change saves them, so the zoom carries over to the next
		/// time the form opens.
		/// </summary>
		private byte zoomLevel
		{
			get { return Settings.Default.SequenceEntryZoomLevel; }
			set { Settings.Default.SequenceEntryZoomLevel = value; Settings.Default.Save(); }
		}

		public SequenceEntryForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Timeline callbacks are hooked up and row drag-and-drop is turned on before `sequence` is
		/// assigned, because the setter fills the list and the timeline.
		/// </summary>
		private void DMXSequenceForm_Load(object sender, EventArgs e)
		{
			timelineControl.getStatusColors += GetStatusColors;
			timelineControl.elementsUpdated += ElementsUpdated;
			timelineControl.elementsSelectionChanged += ElementsSelectionChanged;
			segmentsListView.IsSimpleDragSource = true;
			segmentsListView.IsSimpleDropSink = true;
			if (sequenceRecID == null || sequenceRecID.Length == 0)
			{
				sequence = new SequenceDataClass();
			}
			else
			{
				sequence = DatabaseManager.Instance.SequenceByRecID(sequenceRecID);
			}
			SetCommandsLook();
			SetZoomLook();
		}

		/// <summary>
		/// Unhooks the three timeline callbacks added in Load.
		/// </summary>
		private void DMXSequenceForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			timelineControl.getStatusColors -= GetStatusColors;
			timelineControl.elementsUpdated -= ElementsUpdated;
			timelineControl.elementsSelectionChanged -= ElementsSelectionChanged;
		}

		#region Screen Control
		/// <summary>
		/// Reloads the form from `_sequence`. A saved sequence reads its segments from the
		/// database, and a failed read leaves an empty list. A new sequence that is not a duplicate
		/// starts empty. A duplicate whose copy has no RecID keeps the segments already in memory.
		/// </summary>
		void SetupFields()
		{
			startingUp = true;
			// Pending deletions belong to the record that was shown before, so they are dropped
			// here.
			deletedSegments.Clear();
			nameTextBox.Text = _sequence.Name;
			descriptionTextBox.Text = _sequence.Description;
			if (!adding)
			{
				try
				{
					segments = DatabaseManager.Instance.AllSegments(_sequence, false);
					UpdateListData();
					UpdateTimelineData();
				}
				catch { segments = new List<SegmentDataClass>(); }
			}
			else if (duplicateRecord && _sequenceCopy.RecID != null)
			{
				// A sequence duplicated from the list starts with copies of the original's
				// segments; DuplicateRecord keeps the segments already shown.
				segments = DatabaseManager.Instance.AllSegments(_sequenceCopy, false);
				foreach (SegmentDataClass segment in segments)
				{
					segment.RecID = null;
				}
				UpdateListData();
				UpdateTimelineData();
			}
			else if (!duplicateRecord)
			{
				segments = new List<SegmentDataClass>();
			}
			startingUp = false;
		}
		/// <summary>
		/// The title gains surrounding dashes while there are unsaved changes, and Save and Revert
		/// are enabled only then.
		/// </summary>
		void SetChangedLook()
		{
			string txt = "DMX Sequence Entry";

			if (recordChanged)
			{
				Text = "- " + txt + " -";
			}
			else
			{
				Text = txt;
			}

			saveButton.Enabled = recordChanged;
			revertButton.Enabled = recordChanged;
			saveSequenceMenuItem.Enabled = recordChanged;
			revertSequenceMenuItem.Enabled = recordChanged;
		}

		/// <summary>
		/// Only the first edit after setup changes anything; later calls return at once, as do
		/// calls made while startingUp is set.
		/// </summary>
		void SetChanged()
		{
			if (!recordChanged && !startingUp)
			{
				recordChanged = true;
				SetChangedLook();
			}
		}

		/// <summary>
		/// Duplicate needs a single row from SelectedObject, while Delete works on any selection.
		/// </summary>
		void SetCommandsLook()
		{
			bool itemSelected = segmentsListView.SelectedObject != null;
			bool anySelected = segmentsListView.SelectedItems.Count > 0;
			duplicateSegmentButton.Enabled = itemSelected;
			deleteSegmentButton.Enabled = itemSelected || anySelected;
			duplicateSegmentMenuItem.Enabled = itemSelected;
			deleteSegmentMenuItem.Enabled = itemSelected || anySelected;
		}

		/// <summary>
		/// Runs on the list's UI thread through Invoke. It replaces the rows, forces a repaint and
		/// then starts a new total calculation.
		/// </summary>
		void UpdateListData()
		{
			segmentsListView.Invoke((MethodInvoker)delegate
			{
				segmentsListView.BeginUpdate();
				segmentsListView.Objects = segments;
				segmentsListView.Invalidate();
				segmentsListView.Update();
				segmentsListView.Refresh();
				segmentsListView.EndUpdate();
				Application.DoEvents();
				// The totals use FilteredObjects, so the duration label covers only the rows that
				// pass the current filter.
				UpdateTotals();
			});
		}

		/// <summary>
		/// Builds a new element for every segment on each call and replaces all of the timeline's
		/// elements with them. Each element's start, duration and name come from its segment, and
		/// its selection follows the list.
		/// </summary>
		void UpdateTimelineData()
		{
			List<TimelineElementClass> elements = new List<TimelineElementClass>();

			foreach (SegmentDataClass segment in segments)
			{
				TimelineElementClass element = new TimelineElementClass();
				element.dataObject = segment;
				element.StartTime = segment.IgnitionTime;
				element.Duration = segment.Duration;
				element.Name = segment.Description;
				element.Delay = 0;
				element.CalculateEffectTime();
				// A timeline element shows as selected when its row is selected. Rows are matched
				// as objects: new and duplicated segments have no RecID yet.
				SegmentDataClass item = (from SegmentDataClass x in segmentsListView.SelectedObjects where x == segment select x).FirstOrDefault();
				element.Selected = item != null;
				elements.Add(element);
			}

			timelineControl.Invoke((MethodInvoker)delegate
			{
				timelineControl.SetElements(elements);
			});
		}

		/// <summary>
		/// Returns the same three colours for every element, whatever element is passed in.
		/// </summary>
		public Tuple<Color, Color, Color> GetStatusColors(TimelineElementClass elementClass)
		{
			return new Tuple<Color, Color, Color>(Color.Blue, Color.WhiteSmoke, Color.Green);
		}

		/// <summary>
		/// Timeline callback after elements are moved: each moved element's StartTime is copied
		/// into its segment's IgnitionTime. Duration is not copied back.
		/// </summary>
		public void ElementsUpdated(List<TimelineElementClass> elements)
		{
			segmentsListView.Invoke((MethodInvoker)delegate
			{
				List<SegmentDataClass> segsToUpdate = new List<SegmentDataClass>();

				foreach (TimelineElementClass element in elements)
				{
					SegmentDataClass segment = element.dataObject as SegmentDataClass;
					// Rows are matched as objects, as new segments have no RecID. A drag updates only
					// the start time, and the list is re-sorted so that it follows the new times.
					SegmentDataClass item = (from SegmentDataClass x in segmentsListView.Objects where x == segment select x).FirstOrDefault();
					if (item != null)
					{
						item.IgnitionTime = element.StartTime;
						segsToUpdate.Add(item);
					}
				}

				if (segsToUpdate.Count > 0)
				{
					segmentsListView.RefreshObjects(segsToUpdate);
					segmentsListView.Sort();
					SetChanged();
				}
			});
		}

		/// <summary>
		/// Mirrors the timeline selection into the list: it clears the selection, then selects and
		/// scrolls to each matching row, so the last element's row ends up visible. Exceptions are
		/// swallowed.
		/// </summary>
		public void ElementsSelectionChanged(List<TimelineElementClass> selectedElements)
		{
			ignoreSelectionChange = true;
			try
			{
				segmentsListView.Invoke((MethodInvoker)delegate
				{
					segmentsListView.SelectedObjects = null;
					foreach (TimelineElementClass element in selectedElements)
					{
						SegmentDataClass segment = element.dataObject as SegmentDataClass;
						SegmentDataClass item = (from SegmentDataClass x in segmentsListView.Objects where x == segment select x).FirstOrDefault();
						if (item != null)
						{
							segmentsListView.SelectObject(item);
							segmentsListView.EnsureVisible(segmentsListView.IndexOf(item));
						}
					}
					segmentsListView.Invalidate();
				});
			}
			catch { }
		}
		#endregion

		#region Background Processing
		// STEP 1 
		private void UpdateTotals()
		{
			// If a worker is busy or a calculation is flagged, that worker is unhooked, aborted
			// and disposed, and the method calls itself to start a fresh one. Otherwise it starts
			// the worker on a snapshot of the filtered rows.
			try
			{
				if (backgroundWorker == null)
				{
					backgroundWorker = new AbortableBackgroundWorker();
					backgroundWorker.DoWork += backgroundWorker_DoWork;
					backgroundWorker.RunWorkerCompleted += backgroundWorker_RunWorkerCompleted;
				}

				if (backgroundWorker.IsBusy || updatingTotals)
				{
					backgroundWorker.DoWork -= backgroundWorker_DoWork;
					backgroundWorker.RunWorkerCompleted -= backgroundWorker_RunWorkerCompleted;
					backgroundWorker.Abort();
					backgroundWorker.Dispose();
					backgroundWorker = null;
					updatingTotals = false;
					UpdateTotals();
				}
				else
				{
					while (backgroundWorker.IsBusy)
					{
						Application.DoEvents();
					}
					if (!backgroundWorker.IsBusy)
					{
						// ToList gives the worker its own list, so later changes to the view's
						// rows do not reach the running loop.
						backgroundWorker.RunWorkerAsync(segmentsListView.FilteredObjects.Cast<SegmentDataClass>().ToList());
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Formats durationTotal with TimeAsString into the label, marshalled through Invoke.
		/// </summary>
		void UpdateTotalsValues()
		{
			if (durationTotalLabel == null) { return; }

			try
			{
				durationTotalLabel.Invoke((MethodInvoker)delegate
				{
					durationTotalLabel.Text = TimeDateClass.TimeAsString(durationTotal, false);
				});
			}
			catch { }
		}

		// STEP 2
		private void backgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Takes the maximum end time. For example, segments at 0 s lasting 5 s and at 3 s
			// lasting 4 s give 7. Online changes are paused while it runs, and the completion
			// handler resumes them.
			updatingTotals = true;
			durationTotal = 0;

			try
			{
				DataSyncManager.Instance.pauseOnlineChanges = true;
				finishedCalculatingTotals = false;
				totalCalculationErrored = false;
				// No DoEvents on this worker thread: under Mono it would pump the window's X events from a second thread, which crashes.

				segmentsListView.Invoke((MethodInvoker)delegate
				{
					segmentsListView.Invalidate();
					segmentsListView.Update();
					segmentsListView.Refresh();
					Application.DoEvents();
				});
				
				List<SegmentDataClass> segs = e.Argument as List<SegmentDataClass>;
				foreach (SegmentDataClass segment in segs)
				{
					// UpdateTotals sets the field to null when it replaces this worker. The early
					// return skips the finished flag, so the completion handler leaves the label
					// alone.
					if (backgroundWorker == null || backgroundWorker.CancellationPending == true)
					{
						e.Cancel = true;
						return;
					}

					float endTime = segment.IgnitionTime + segment.Duration;
					if (endTime > durationTotal)
					{
						durationTotal = endTime;
					}

				}
			}
			catch (Exception)
			{
				// An error here makes the completion handler start a new calculation.
				totalCalculationErrored = true;
			}

			finishedCalculatingTotals = true;
		}

		// STEP 3
		private void backgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// The label changes only when the loop finished. Online changes resume and the busy
			// flag clears in every case, and an errored run is retried.
			try
			{
				try
				{
					if (finishedCalculatingTotals)
					{
						UpdateTotalsValues();
					}
				}
				catch (Exception)
				{
				}
			}
			finally
			{
				DataSyncManager.Instance.pauseOnlineChanges = false;
				updatingTotals = false;
			}

			if (totalCalculationErrored)
			{
				UpdateTotals();
			}
		}
		#endregion

		/// <summary>
		/// Returns the segment with the largest IgnitionTime. OrderBy is stable, so on a tie the
		/// one later in the list wins; a null or empty list gives null.
		/// </summary>
		SegmentDataClass LastSegment()
		{
			if (segments != null && segments.Count > 0)
			{
				var sortedSegs = segments.OrderBy(s => s.IgnitionTime);
				return sortedSegs.LastOrDefault();
			}
			return null;
		}

		/// <summary>
		/// Uses the same maximum end time as the worker, but runs at once on the UI thread over all
		/// rows, ignoring the filter. SaveRecord stores this value.
		/// </summary>
		void CalculateDuration()
		{
			durationTotal = 0;
			segmentsListView.Invoke((MethodInvoker)delegate
			{
				foreach (SegmentDataClass segment in segmentsListView.Objects)
				{
					float endTime = segment.IgnitionTime + segment.Duration;
					if (endTime > durationTotal)
					{
						durationTotal = endTime;
					}
					Application.DoEvents();
				}
			});
		}

		#region Actions
		/// <summary>
		/// A new segment follows the latest-starting one: same universe, next channel, starting
		/// when that one ends. Past channel 512 it moves to channel 1 of the next universe, so
		/// universe 1, channel 512, start 10, duration 2 gives universe 2, channel 1, start 12.
		/// With no segments it starts at universe 1, channel 1.
		/// </summary>
		private void addSegmentButton_Click(object sender, EventArgs e)
		{
			SegmentDataClass lastSegment = LastSegment();
			SegmentDataClass segment = new SegmentDataClass();
			if (lastSegment != null)
			{
				segment.DMXUniverse = lastSegment.DMXUniverse;
				segment.DMXChannel = lastSegment.DMXChannel + 1;
				if (segment.DMXChannel > 512)
				{
					segment.DMXUniverse++;
					segment.DMXChannel = 1;
				}
				segment.IgnitionTime = lastSegment.IgnitionTime + lastSegment.Duration;
			}
			else
			{
				segment.DMXUniverse = 1;
				segment.DMXChannel = 1;
			}

			segments.Add(segment);
			UpdateListData();
			UpdateTimelineData();
			SetChanged();
		}

		/// <summary>
		/// Appends a copy of the selected row with RecID cleared, so SaveRecord inserts it as a new
		/// segment.
		/// </summary>
		private void duplicateSegmentButton_Click(object sender, EventArgs e)
		{
			SetChanged();
			if (segmentsListView.SelectedItem != null)
			{
				SegmentDataClass originalSegment = (SegmentDataClass)segmentsListView.SelectedItem.RowObject;
				SegmentDataClass segment = new SegmentDataClass(originalSegment);
				segment.RecID = null;
				segments.Add(segment);
				segmentsListView.Objects = segments;
				UpdateTimelineData();
			}
		}

		private void deleteSegmentButton_Click(object sender, EventArgs e)
		{
			SetChanged();
			// Saved segments are marked deleted when the sequence is saved, so Revert keeps them.
			foreach (SegmentDataClass segment in segmentsListView.SelectedObjects.Cast<SegmentDataClass>().ToList())
			{
				segments.Remove(segment);
				if (segment.RecID != null && segment.RecID.Length > 0)
				{
					deletedSegments.Add(segment);
				}
			}
			UpdateListData();
			UpdateTimelineData();
		}

		/// <summary>
		/// Clearing ActiveControl takes focus off the current control before the check. Only Name
		/// is required, and a failure shows a message and returns false.
		/// </summary>
		public bool ValidateRecord()
		{
			ActiveControl = null;
			string missingField = String.Empty;

			if (nameTextBox.Text.Length == 0)
			{
				missingField = "Name";
			}

			if (missingField.Length > 0)
			{
				string message = "The " + missingField + " field is required for a Sequence to be considered valid.";
				MessageBox.Show(message, "Missing Field");
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// The sequence is written first so that its RecID exists before the segments take it as
		/// SequenceID. FireOrder numbers the segments 1, 2, 3… in list order. New segments get a
		/// GUID and are inserted, saved ones are updated, and deleted ones are kept with WasDeleted
		/// set rather than removed. Listeners and sync checks run last.
		/// </summary>
		public void SaveRecord()
		{
			sequence.Name = nameTextBox.Text;
			sequence.Description = descriptionTextBox.Text;
			CalculateDuration();
			sequence.Duration = (float)durationTotal;

			// A duplicate is always stored as a new row with its own GUID.
			if (adding || duplicateRecord)
			{
				sequence.RecID = Guid.NewGuid().ToString();
                sequence.SetUpTimestamp();
				DatabaseManager.Instance.AddToTable("SEQUENCE", sequence);              
			}
			else
			{
                sequence.RefreshTimestamp();
				DatabaseManager.Instance.UpdateTable("SEQUENCE", sequence);       
			}

			int order = 1;
			foreach (SegmentDataClass segment in segments)
			{
				segment.SequenceID = sequence.RecID;
				segment.FireOrder = order;
				if (segment.RecID == null || segment.RecID.Length == 0)
				{
					segment.RecID = Guid.NewGuid().ToString();
                    segment.SetUpTimestamp();
					DatabaseManager.Instance.AddToTable("SEGMENT", segment);
				}
				else
				{
					segment.RefreshTimestamp();
					DatabaseManager.Instance.UpdateTable("SEGMENT", segment);
				}
				order++;
			}
			foreach (SegmentDataClass segment in deletedSegments)
			{
				segment.WasDeleted = true;
				segment.RefreshTimestamp();
				DatabaseManager.Instance.UpdateTable("SEGMENT", segment);
			}
			deletedSegments.Clear();

            recordChanged = false;
			SetChangedLook();
            DatabaseManager.Instance.dataChanged?.Invoke("SEQUENCE", new List<SequenceDataClass>() { sequence });
            DataSyncManager.Instance.CheckForUpdatedSequences();
            DataSyncManager.Instance.CheckForUpdatedSegments();
		}
		
		/// <summary>
		/// Does nothing unless the record is valid. Unsaved edits are saved to the current record
		/// first. The flag is set before the setter runs, so it stores a duplicate. The segments
		/// stay in memory with their IDs cleared, so the next save inserts them under the new
		/// sequence. SetChanged comes after SetupFields has cleared startingUp, so the copy shows
		/// as unsaved.
		/// </summary>
		public void DuplicateRecord()
		{
			if (this.ValidateRecord())
			{
				if (recordChanged == true)
				{
					SaveRecord();
				}

				duplicateRecord = true;

				sequence = SequenceDataClass.Duplicate(sequence);
				foreach (SegmentDataClass segment in segments)
				{
					segment.RecID = null;
					segment.SequenceID = null;
				}
				SetupFields();
				SetChanged();
			}
		}
		
		/// <summary>
		/// Clears duplicateRecord before the setter runs, so the new blank sequence is not
		/// duplicated. Pending edits are saved first if they pass validation.
		/// </summary>
		public void AddRecord()
		{
			duplicateRecord = false;
			if (recordChanged)
			{
				if (this.ValidateRecord())
				{
					SaveRecord();
					sequence = new SequenceDataClass(null);
				}
				else
				{
					// Refused: the form keeps the sequence, its segments and its edits.
					return;
				}
			}
			else
			{
				sequence = new SequenceDataClass(null);
			}
			_sequence.RecID = null;
			segments.Clear();
			SetupFields();
		}

		/// <summary>
		/// Asks for confirmation; answering No leaves everything unchanged.
		/// </summary>
		void RevertRecord()
		{
			DialogResult result = MessageBox.Show("Are you sure you want to revert all of the changes made to this Sequence?", "Revert Sequence Changes", MessageBoxButtons.YesNo);
			if (result == DialogResult.Yes)
			{
				// This restores from the copy taken when `sequence` was last set, and reloads
				// segments from the database, dropping unsaved segment edits. A duplicate is made
				// from the copy again, as the setter does, so that it keeps no RecID of the
				// original and its segments are reloaded as new ones.
				_sequence = duplicateRecord ? SequenceDataClass.Duplicate(_sequenceCopy) : new SequenceDataClass(_sequenceCopy);
				SetupFields();
                recordChanged = false;
				SetChangedLook();
			}
		}

		private void newButton_Click(object sender, EventArgs e)
		{
			AddRecord();
		}

		private void duplicateButton_Click(object sender, EventArgs e)
		{
			DuplicateRecord();
		}

		private void saveButton_Click(object sender, EventArgs e)
		{
			// Commits a cell that is still being edited, so its value is validated and saved; a
			// successful save closes the form with OK.
			segmentsListView.FinishCellEdit();

			if (ValidateRecord())
			{
				SaveRecord();
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		private void revertButton_Click(object sender, EventArgs e)
		{
			RevertRecord();
		}

		private void playButton_Click(object sender, EventArgs e)
		{
			// Hands over the in-memory segments, unsaved edits included. The run starts only if
			// the cubes it needs are connected.
			SequenceManager.Manager.SetupSegments(segments);
			if (SequenceManager.Manager.HaveNeededDMXCubes())
			{
				SequenceManager.Manager.RunSequence();
			}
			else
			{
				MessageBox.Show("You are not currently connected to the DMX Cubes this Sequence needs.", "DMX Cubes");
			}
		}

		private void stopButton_Click(object sender, EventArgs e)
		{
			SequenceManager.Manager.StopSequence();
		}

		/// <summary>
		/// Delete on the list deletes the selected segments, as the menu item shows. It is no
		/// shortcut of the whole form, so Delete typed in a text box or a cell edits the text.
		/// </summary>
		private void segmentsListView_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyData == Keys.Delete && deleteSegmentMenuItem.Enabled)
			{
				deleteSegmentButton_Click(sender, e);
			}
		}

		/// <summary>
		/// A list-driven selection change redraws the timeline selection and updates which commands
		/// are enabled.
		/// </summary>
		private void segmentsListView_SelectionChanged(object sender, EventArgs e)
		{
			if (ignoreSelectionChange)
			{
				ignoreSelectionChange = false;
				return;
			}
			UpdateTimelineData();
			SetCommandsLook();
		}
		
		/// <summary>
		/// Time columns get the key filter. Numeric editors are limited to 0–255 for Value and
		/// 1–512 for Universe and Channel. Starting any cell edit marks the record changed.
		/// </summary>
		private void segmentsListView_CellEditStarting(object sender, CellEditEventArgs e)
		{
			if (e.Column == startTimeColumn || e.Column == durationColumn)
			{
				TextBox textBox = (TextBox)e.Control;
				textBox.KeyPress += new KeyPressEventHandler(timeTextBox_KeyPress);
			}
			else if (e.Column == universeColumn || e.Column == channelColumn || e.Column == valueColumn)
			{
				IntUpDown numericUpDown = (IntUpDown)e.Control;
				if (e.Column == valueColumn)
				{
					numericUpDown.Minimum = 0;
					numericUpDown.Maximum = 255;
				}
				else
				{
					numericUpDown.Minimum = 1;
					numericUpDown.Maximum = 512;
				}
				numericUpDown.Select(0, 4);
			}
			SetChanged();
		}

		/// <summary>
		/// Removes the key filter added in CellEditStarting, so repeated edits do not stack
		/// handlers. Every edit of a time or description column redraws the timeline.
		/// </summary>
		private void segmentsListView_CellEditFinished(object sender, CellEditEventArgs e)
		{
			if (e.Column == startTimeColumn || e.Column == durationColumn || e.Column == descriptionColumn)
			{
				if (e.Column != descriptionColumn)
				{
					TextBox textBox = (TextBox)e.Control;
					textBox.KeyPress -= timeTextBox_KeyPress;
				}
				// The Duration column shows DurationStr(), a method, so the list cannot write it back.
				if (e.Column == durationColumn)
				{
					((SegmentDataClass)e.RowObject).Duration = TimeDateClass.TimeStringToSeconds((string)e.NewValue);
				}
				UpdateTimelineData();
			}
		}

		/// <summary>
		/// Rewrites the typed time text in its standard format before the value is accepted.
		/// </summary>
		private void segmentsListView_CellEditValidating(object sender, CellEditEventArgs e)
		{
			if (e.Column == startTimeColumn || e.Column == durationColumn)
			{
				TextBox textBox = (TextBox)e.Control;
				FixTimeField(textBox);
			}
		}

		/// <summary>
		/// Lets through control keys, digits, at most one '.' and at most two ':', so text like
		/// 1:02:03.5 can be typed.
		/// </summary>
		void timeTextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			TextBox textBox = sender as TextBox;
			// When the whole text is selected, a typed digit, ':' or '.' clears it first, so typing
			// replaces the value. Other keys leave it.
			if (textBox.SelectionLength == textBox.Text.Length && (char.IsDigit(e.KeyChar) || e.KeyChar == ':' || e.KeyChar == '.'))
			{
				textBox.Text = "";
			}
			if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar) || e.KeyChar == ':' || e.KeyChar == '.'))
			{
				e.Handled = true;
			}

			// Only allow one decimal point.
			if (e.KeyChar == '.' && (sender as TextBox).Text.IndexOf('.') > -1)
			{
				e.Handled = true;
			}
			if (e.KeyChar == ':' && (sender as TextBox).Text.Count(x => x == ':') == 2)
			{
				e.Handled = true;
			}
		}

		/// <summary>
		/// Parses the text and formats it again; empty text is read as "0", so it becomes a zero
		/// time.
		/// </summary>
		void FixTimeField(TextBox textBox)
		{
			string time = textBox.Text;
			if (time.Length == 0) { time = "0"; }

			textBox.Text = TimeDateClass.TimeAsString(TimeDateClass.TimeStringToSeconds(time), false);
		}

		private void textBox_TextChanged(object sender, EventArgs e)
		{
			SetChanged();
		}

		private void segmentsListView_ModelCanDrop(object sender, ModelDropEventArgs e)
		{
			// Every drop is accepted as a move.
			e.Effect = DragDropEffects.Move;
		}

		/// <summary>
		/// Moves the first dragged row: a copy goes in at the target's index, or at the end when
		/// there is no target, and then the original is removed. With A,B,C, dropping C on A gives
		/// C,A,B; dropping A on C gives B,A,C.
		/// </summary>
		private void segmentsListView_ModelDropped(object sender, ModelDropEventArgs e)
		{
			SegmentDataClass targetSegment = e.TargetModel as SegmentDataClass;
			SegmentDataClass sourceSegment = e.SourceModels[0] as SegmentDataClass;
			
			SegmentDataClass newSegment = new SegmentDataClass(sourceSegment);
			int targetIndex = segments.IndexOf(targetSegment);
			if (targetIndex == -1)
			{
				segments.Add(newSegment);
			}
			else
			{
				segments.Insert(targetIndex, newSegment);
			}
			segments.Remove(sourceSegment);
			segmentsListView.Objects = segments;
			// The timeline's elements take the moved copy.
			UpdateTimelineData();
			SetChanged();
		}

		/// <summary>
		/// Steps up by 4, stores the level in settings, pushes it to the timeline and rebuilds the
		/// elements.
		/// </summary>
		void ZoomIn()
		{
			zoomLevel += 4;
			SetZoomLook();
			UpdateTimelineData();
		}

		/// <summary>
		/// Steps down by 4; the zoom-out controls are disabled at 4 or below.
		/// </summary>
		void ZoomOut()
		{
			zoomLevel -= 4;
			SetZoomLook();
			UpdateTimelineData();
		}

		/// <summary>
		/// Enables each zoom menu item to match its toolbar button and passes the current level to
		/// the timeline.
		/// </summary>
		void SetZoomLook()
		{
			zoomInStripButton.Enabled = zoomLevel < maxZoomLevel;
			zoomOutStripButton.Enabled = zoomLevel > 4;
			zoomInMenuItem.Enabled = zoomInStripButton.Enabled;
			zoomOutMenuItem.Enabled = zoomOutStripButton.Enabled;
			timelineControl.zoomLevel = zoomLevel;
		}

		private void zoomInStripButton_Click(object sender, EventArgs e)
		{
			ZoomIn();
		}

		private void zoomOutStripButton_Click(object sender, EventArgs e)
		{
			ZoomOut();
		}

		#endregion
	}
}
