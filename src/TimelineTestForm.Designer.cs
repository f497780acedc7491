namespace ZalbeRel
{
    partial class TimelineTestForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.timelineControl1 = new ZalbeRel.TimelineControl();
            this.SuspendLayout();
            // 
            // timelineControl1
            // 
            this.timelineControl1.Location = new System.Drawing.Point(0, 0);
            this.timelineControl1.Name = "timelineControl1";
            this.timelineControl1.Size = new System.Drawing.Size(802, 300);
            this.timelineControl1.TabIndex = 0;
            // 
            // TimelineTestForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.timelineControl1);
            this.Name = "TimelineTestForm";
            this.Text = "TimelineTestForm";
            this.Load += new System.EventHandler(this.TimelineTestForm_Load);
            this.ResumeLayout(false);

        }

        private TimelineControl timelineControl1;
    }
}
