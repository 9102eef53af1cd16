namespace TestAsimp
{
    partial class CircularProgressInfo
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CircularProgressInfo));
            this.circularProgressControl1 = new OptProgressControl.CircularProgressControl();
            this.labelInfo = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // circularProgressControl1
            // 
            resources.ApplyResources(this.circularProgressControl1, "circularProgressControl1");
            this.circularProgressControl1.BackColor = System.Drawing.Color.Transparent;
            this.circularProgressControl1.Interval = 60;
            this.circularProgressControl1.Name = "circularProgressControl1";
            this.circularProgressControl1.Rotation = OptProgressControl.CircularProgressControl.Direction.CLOCKWISE;
            this.circularProgressControl1.StartAngle = 270;
            this.circularProgressControl1.TickColor = System.Drawing.Color.FromArgb(((int)(((byte)(58)))), ((int)(((byte)(58)))), ((int)(((byte)(58)))));
            // 
            // labelInfo
            // 
            resources.ApplyResources(this.labelInfo, "labelInfo");
            this.labelInfo.Name = "labelInfo";
            // 
            // CircularProgressInfo
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.circularProgressControl1);
            this.Controls.Add(this.labelInfo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "CircularProgressInfo";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private OptProgressControl.CircularProgressControl circularProgressControl1;
        private System.Windows.Forms.Label labelInfo;
    }
}
