using BrightIdeasSoftware;
using ZalbeRel.DataModel;
using ZalbeRel.DataSync;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace ZalbeRel {
	public partial class MasterStashToolsForm : Form {
		/// <summary>
		/// Its public properties become the list columns, so this must be set before the form
		/// loads.
		/// </summary>
		public object dataClass;

		// Empty until the entries arrive, so the buttons have a list to work on before then.
		private List<OnlineMasterStashDataClass> onlineList = new List<OnlineMasterStashDataClass>();

		public MasterStashToolsForm() {
			InitializeComponent();
		}

		/// <summary>
		/// The task is not awaited; the columns are added at once, and the rows appear when the
		/// entries arrive.
		/// </summary>
		private void MasterStashToolsForm_Load(object sender, System.EventArgs e) {
			FillListAsync();
		}

		private async Task FillListAsync() {
			foreach (PropertyInfo prop in dataClass.GetType().GetProperties()) {
				OLVColumn column = new OLVColumn(prop.Name, prop.Name);
				column.Groupable = false;
				column.UseFiltering = true;
				listView.Columns.Add(column);
			}
			listView.Items.Clear();
			onlineList = await DataSyncManager.Instance.AllOnlineMasterStashEntries();
			listView.Objects = onlineList;
		}

		/// <summary>
		/// Keeps one entry per name. An entry with a nonzero Duration wins over one with zero
		/// Duration. Otherwise (equal Durations, or two different nonzero ones) an entry with a UPC
		/// longer than 3 characters wins; otherwise the earlier one stays.
		/// </summary>
		private void deleteDuplicatesButton_Click(object sender, System.EventArgs e) {
			List<OnlineMasterStashDataClass> dedupedList = new List<OnlineMasterStashDataClass>();
			foreach (var item in onlineList) {
				if (item.Name != null) {
					OnlineMasterStashDataClass dupe = dedupedList.FirstOrDefault(x => x.Name == item.Name);
					if (dupe == null) {
						dedupedList.Add(item);
					} else {
						// Each losing entry is deleted online straight away, during the loop.
						if (dupe.Duration == 0 && item.Duration != 0) {
							DataSyncManager.Instance.DeleteOnlineMasterStashEntry(dupe.RecID);
							dedupedList.Remove(dupe);
							dedupedList.Add(item);
						} else if (dupe.Duration > 0 && item.Duration == 0) {
							DataSyncManager.Instance.DeleteOnlineMasterStashEntry(item.RecID);
						} else {
							if (dupe.UPC != null && dupe.UPC.Count() > 3) {
								DataSyncManager.Instance.DeleteOnlineMasterStashEntry(item.RecID);
							} else if (item.UPC != null && item.UPC.Count() > 3) {
								DataSyncManager.Instance.DeleteOnlineMasterStashEntry(dupe.RecID);
								dedupedList.Remove(dupe);
								dedupedList.Add(item);
							} else {
								DataSyncManager.Instance.DeleteOnlineMasterStashEntry(item.RecID);
							}
						}
					}
				} else {
					DataSyncManager.Instance.DeleteOnlineMasterStashEntry(item.RecID);
				}
			}
			listView.Items.Clear();
			listView.Objects = dedupedList;
			// The deleted entries leave the list a later dedupe works on.
			onlineList = dedupedList;
		}

		/// <summary>
		/// Deletes the online entry for each selected row, and takes it off the list.
		/// </summary>
		private void deleteButton_Click(object sender, System.EventArgs e) {
			foreach (var item in listView.SelectedObjects) {
				OnlineMasterStashDataClass stash = item as OnlineMasterStashDataClass;
				DataSyncManager.Instance.DeleteOnlineMasterStashEntry(stash.RecID);
				onlineList.Remove(stash);
			}
			listView.RemoveObjects(listView.SelectedObjects);
		}
	}
}
