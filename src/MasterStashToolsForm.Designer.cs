using System;
using System.Windows.Forms;

namespace ZalbeRel {
	partial class MasterStashToolsForm : System.Windows.Forms.Form {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.listView = new BrightIdeasSoftware.ObjectListView();
			this.deleteDuplicatesButton = new System.Windows.Forms.Button();
			this.deleteButton = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.listView)).BeginInit();
			this.SuspendLayout();
			// 
			// listView
			// 
			this.listView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.listView.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
			this.listView.CellEditUseWholeCell = false;
			this.listView.Cursor = System.Windows.Forms.Cursors.Default;
			this.listView.FullRowSelect = true;
			this.listView.HeaderWordWrap = true;
			this.listView.HideSelection = false;
			this.listView.Location = new System.Drawing.Point(0, 0);
			this.listView.Name = "listView";
			this.listView.SelectColumnsOnRightClick = false;
			this.listView.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
			this.listView.ShowGroups = false;
			this.listView.Size = new System.Drawing.Size(800, 412);
			this.listView.TabIndex = 3;
			this.listView.UseCompatibleStateImageBehavior = false;
			this.listView.UseFilterIndicator = true;
			this.listView.UseFiltering = true;
			this.listView.View = System.Windows.Forms.View.Details;
			// 
			// deleteDuplicatesButton
			// 
			this.deleteDuplicatesButton.Location = new System.Drawing.Point(12, 418);
			this.deleteDuplicatesButton.Name = "deleteDuplicatesButton";
			this.deleteDuplicatesButton.Size = new System.Drawing.Size(119, 23);
			this.deleteDuplicatesButton.TabIndex = 4;
			this.deleteDuplicatesButton.Text = "Delete Duplicates";
			this.deleteDuplicatesButton.UseVisualStyleBackColor = true;
			this.deleteDuplicatesButton.Click += new System.EventHandler(this.deleteDuplicatesButton_Click);
			// 
			// deleteButton
			// 
			this.deleteButton.Location = new System.Drawing.Point(137, 418);
			this.deleteButton.Name = "deleteButton";
			this.deleteButton.Size = new System.Drawing.Size(75, 23);
			this.deleteButton.TabIndex = 5;
			this.deleteButton.Text = "Delete";
			this.deleteButton.UseVisualStyleBackColor = true;
			this.deleteButton.Click += new System.EventHandler(this.deleteButton_Click);
			// 
			// MasterStashToolsForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 450);
			this.Controls.Add(this.deleteButton);
			this.Controls.Add(this.deleteDuplicatesButton);
			this.Controls.Add(this.listView);
			this.Name = "MasterStashToolsForm";
			this.Text = "MasterStashToolsForm";
			this.Load += new System.EventHandler(this.MasterStashToolsForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.listView)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private BrightIdeasSoftware.ObjectListView listView;
		private Button deleteDuplicatesButton;
		private Button deleteButton;
	}
}
