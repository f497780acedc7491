using System;
using System.Windows.Forms;

namespace ZalbeRel {
	partial class MasterStashEntryForm : System.Windows.Forms.Form {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStripContainer toolStripContainer;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
		private System.Windows.Forms.ToolStripMenuItem saveMenuItem;
		private System.Windows.Forms.ToolStripMenuItem revertMenuItem;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton saveButton;
		private System.Windows.Forms.ToolStripButton revertButton;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label infoLabel;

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
			this.components = new System.ComponentModel.Container();
			this.toolStripContainer = new System.Windows.Forms.ToolStripContainer();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.saveButton = new System.Windows.Forms.ToolStripButton();
			this.revertButton = new System.Windows.Forms.ToolStripButton();
			this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.saveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.revertMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.infoLabel = new System.Windows.Forms.Label();
			this.toolStripContainer.ContentPanel.SuspendLayout();
			this.toolStripContainer.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.contextMenuStrip.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// toolStripContainer
			// 
			// 
			// toolStripContainer.BottomToolStripPanel
			// 
			this.toolStripContainer.BottomToolStripPanelVisible = false;
			// 
			// toolStripContainer.ContentPanel
			// 
			this.toolStripContainer.ContentPanel.Controls.Add(this.groupBox1);
			this.toolStripContainer.ContentPanel.Controls.Add(this.toolStrip1);
			this.toolStripContainer.ContentPanel.Size = new System.Drawing.Size(394, 132);
			this.toolStripContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			// 
			// toolStripContainer.LeftToolStripPanel
			// 
			this.toolStripContainer.LeftToolStripPanelVisible = false;
			this.toolStripContainer.Location = new System.Drawing.Point(0, 0);
			this.toolStripContainer.Name = "toolStripContainer";
			this.toolStripContainer.Size = new System.Drawing.Size(394, 132);
			this.toolStripContainer.TabIndex = 1;
			this.toolStripContainer.Text = "toolStripContainer1";
			// 
			// toolStripContainer.TopToolStripPanel
			// 
			this.toolStripContainer.TopToolStripPanelVisible = false;
			// 
			// toolStrip1
			// 
			this.toolStrip1.AutoSize = false;
			this.toolStrip1.Dock = System.Windows.Forms.DockStyle.Right;
			this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStrip1.ImageScalingSize = new System.Drawing.Size(26, 24);
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveButton,
            this.revertButton});
			this.toolStrip1.Location = new System.Drawing.Point(363, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(31, 132);
			this.toolStrip1.TabIndex = 4;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// saveButton
			// 
			this.saveButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.saveButton.Image = global::ZalbeRel.Properties.Resources.save;
			this.saveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(29, 28);
			this.saveButton.Text = "toolStripButton1";
			this.saveButton.ToolTipText = "Save";
			this.saveButton.Click += new System.EventHandler(this.saveButton_Click);
			// 
			// revertButton
			// 
			this.revertButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.revertButton.Image = global::ZalbeRel.Properties.Resources.undo;
			this.revertButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.revertButton.Name = "revertButton";
			this.revertButton.Size = new System.Drawing.Size(29, 28);
			this.revertButton.Text = "duplicateButton";
			this.revertButton.ToolTipText = "Revert";
			this.revertButton.Click += new System.EventHandler(this.revertButton_Click);
			// 
			// contextMenuStrip
			// 
			this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveMenuItem,
            this.revertMenuItem});
			this.contextMenuStrip.Name = "contextMenuStrip";
			this.contextMenuStrip.Size = new System.Drawing.Size(139, 48);
			// 
			// saveMenuItem
			// 
			this.saveMenuItem.Image = global::ZalbeRel.Properties.Resources.save;
			this.saveMenuItem.Name = "saveMenuItem";
			this.saveMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.saveMenuItem.Size = new System.Drawing.Size(138, 22);
			this.saveMenuItem.Tag = "1";
			this.saveMenuItem.Text = "Save";
			this.saveMenuItem.Click += new System.EventHandler(this.popupMenu_Click);
			// 
			// revertMenuItem
			// 
			this.revertMenuItem.Image = global::ZalbeRel.Properties.Resources.undo;
			this.revertMenuItem.Name = "revertMenuItem";
			this.revertMenuItem.ShortcutKeyDisplayString = "Esc";
			this.revertMenuItem.Size = new System.Drawing.Size(138, 22);
			this.revertMenuItem.Tag = "2";
			this.revertMenuItem.Text = "Revert";
			this.revertMenuItem.Click += new System.EventHandler(this.popupMenu_Click);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.infoLabel);
			this.groupBox1.Location = new System.Drawing.Point(14, 9);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(336, 47);
			this.groupBox1.TabIndex = 5;
			this.groupBox1.TabStop = false;
			// 
			// infoLabel
			// 
			this.infoLabel.Location = new System.Drawing.Point(6, 12);
			this.infoLabel.Name = "infoLabel";
			this.infoLabel.Size = new System.Drawing.Size(324, 29);
			this.infoLabel.TabIndex = 0;
			this.infoLabel.Text = "This firework entry is shared with the Bravovo Cube community. \r\nPlease help out " +
    "by fixing any missing or inaccurate information.";
			// 
			// MasterStashEntryForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(394, 132);
			this.ContextMenuStrip = this.contextMenuStrip;
			this.Controls.Add(this.toolStripContainer);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "MasterStashEntryForm";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Shared Firework Entry";
			this.Load += new System.EventHandler(this.MasterStashEntryForm_Load);
			this.toolStripContainer.ContentPanel.ResumeLayout(false);
			this.toolStripContainer.ResumeLayout(false);
			this.toolStripContainer.PerformLayout();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.contextMenuStrip.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
