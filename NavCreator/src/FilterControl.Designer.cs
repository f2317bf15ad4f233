namespace NavCreator
{
    partial class FilterControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
               
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbGain = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tbGain = new System.Windows.Forms.TrackBar();
            this.lbQ = new System.Windows.Forms.Label();
            this.lbFrequency = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tbQ = new System.Windows.Forms.TrackBar();
            this.label1 = new System.Windows.Forms.Label();
            this.tbFrequency = new System.Windows.Forms.TrackBar();
            ((System.ComponentModel.ISupportInitialize)(this.tbGain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbQ)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbFrequency)).BeginInit();
            this.SuspendLayout();
            // 
            // lbGain
            // 
            this.lbGain.Location = new System.Drawing.Point(198, 225);
            this.lbGain.Name = "lbGain";
            this.lbGain.Size = new System.Drawing.Size(57, 23);
            this.lbGain.TabIndex = 17;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(198, 10);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(33, 13);
            this.label3.TabIndex = 16;
            this.label3.Text = "GAIN";
            // 
            // tbGain
            // 
            this.tbGain.Location = new System.Drawing.Point(201, 26);
            this.tbGain.Maximum = 800;
            this.tbGain.Name = "tbGain";
            this.tbGain.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tbGain.Size = new System.Drawing.Size(45, 196);
            this.tbGain.TabIndex = 15;
            this.tbGain.TickFrequency = 20;
            this.tbGain.ValueChanged += new System.EventHandler(this.tbGain_ValueChanged);
            // 
            // lbQ
            // 
            this.lbQ.Location = new System.Drawing.Point(105, 225);
            this.lbQ.Name = "lbQ";
            this.lbQ.Size = new System.Drawing.Size(57, 23);
            this.lbQ.TabIndex = 14;
            // 
            // lbFrequency
            // 
            this.lbFrequency.Location = new System.Drawing.Point(10, 225);
            this.lbFrequency.Name = "lbFrequency";
            this.lbFrequency.Size = new System.Drawing.Size(55, 23);
            this.lbFrequency.TabIndex = 13;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(118, 10);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(15, 13);
            this.label2.TabIndex = 12;
            this.label2.Text = "Q";
            // 
            // tbQ
            // 
            this.tbQ.Location = new System.Drawing.Point(108, 26);
            this.tbQ.Maximum = 100;
            this.tbQ.Minimum = 1;
            this.tbQ.Name = "tbQ";
            this.tbQ.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tbQ.Size = new System.Drawing.Size(45, 196);
            this.tbQ.TabIndex = 11;
            this.tbQ.TickFrequency = 10;
            this.tbQ.Value = 1;
            this.tbQ.ValueChanged += new System.EventHandler(this.tbQ_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(17, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(39, 13);
            this.label1.TabIndex = 10;
            this.label1.Text = "FREQ.";
            // 
            // tbFrequency
            // 
            this.tbFrequency.Location = new System.Drawing.Point(20, 26);
            this.tbFrequency.Maximum = 100;
            this.tbFrequency.Minimum = 1;
            this.tbFrequency.Name = "tbFrequency";
            this.tbFrequency.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tbFrequency.Size = new System.Drawing.Size(45, 196);
            this.tbFrequency.TabIndex = 9;
            this.tbFrequency.TickFrequency = 10;
            this.tbFrequency.Value = 20;
            this.tbFrequency.ValueChanged += new System.EventHandler(this.tbFrequency_ValueChanged);
            // 
            // FilterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbGain);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbGain);
            this.Controls.Add(this.lbQ);
            this.Controls.Add(this.lbFrequency);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbQ);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tbFrequency);
            this.Name = "FilterControl";
            this.Size = new System.Drawing.Size(269, 258);
            this.Load += new System.EventHandler(this.FilterControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tbGain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbQ)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbFrequency)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbGain;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TrackBar tbGain;
        private System.Windows.Forms.Label lbQ;
        private System.Windows.Forms.Label lbFrequency;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TrackBar tbQ;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TrackBar tbFrequency;
    }
}
