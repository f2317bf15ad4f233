namespace NavCreator
{
    partial class OverdriveControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            this.label3 = new System.Windows.Forms.Label();
            this.tbGain = new System.Windows.Forms.TrackBar();
            this.lbGain = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.tbGain)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(15, 14);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(44, 13);
            this.label3.TabIndex = 18;
            this.label3.Text = "BOOST";
            // 
            // tbGain
            // 
            this.tbGain.LargeChange = 1;
            this.tbGain.Location = new System.Drawing.Point(18, 30);
            this.tbGain.Maximum = 600;
            this.tbGain.Minimum = 1;
            this.tbGain.Name = "tbGain";
            this.tbGain.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tbGain.Size = new System.Drawing.Size(45, 146);
            this.tbGain.TabIndex = 17;
            this.tbGain.TickFrequency = 50;
            this.tbGain.Value = 1;
            this.tbGain.ValueChanged += new System.EventHandler(this.tbGain_ValueChanged);
            // 
            // lbGain
            // 
            this.lbGain.Location = new System.Drawing.Point(6, 179);
            this.lbGain.Name = "lbGain";
            this.lbGain.Size = new System.Drawing.Size(57, 23);
            this.lbGain.TabIndex = 19;
            // 
            // OverdriveControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbGain);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tbGain);
            this.Name = "OverdriveControl";
            this.Size = new System.Drawing.Size(108, 213);
            this.Load += new System.EventHandler(this.OverdriveControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tbGain)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TrackBar tbGain;
        private System.Windows.Forms.Label lbGain;
    }
}
