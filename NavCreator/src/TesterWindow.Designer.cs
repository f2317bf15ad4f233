namespace NavCreator
{
    partial class TesterWindow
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TesterWindow));
            this.pnlContainer = new System.Windows.Forms.Panel();
            this.chkFastVersion = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lbProcessedWavInfo = new System.Windows.Forms.Label();
            this.lbCleanWavInfo = new System.Windows.Forms.Label();
            this.btnClear = new System.Windows.Forms.Button();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.tagList = new System.Windows.Forms.FlowLayoutPanel();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnPlay = new System.Windows.Forms.Button();
            this.pnlProcessed = new System.Windows.Forms.Panel();
            this.pnlClean = new System.Windows.Forms.Panel();
            this.btnPlayProcessed = new System.Windows.Forms.Button();
            this.pnlContainer.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlContainer
            // 
            resources.ApplyResources(this.pnlContainer, "pnlContainer");
            this.pnlContainer.Controls.Add(this.chkFastVersion);
            this.pnlContainer.Controls.Add(this.label3);
            this.pnlContainer.Controls.Add(this.lbProcessedWavInfo);
            this.pnlContainer.Controls.Add(this.lbCleanWavInfo);
            this.pnlContainer.Controls.Add(this.btnClear);
            this.pnlContainer.Controls.Add(this.tagList);
            this.pnlContainer.Controls.Add(this.label2);
            this.pnlContainer.Controls.Add(this.label1);
            this.pnlContainer.Controls.Add(this.btnPlay);
            this.pnlContainer.Controls.Add(this.pnlProcessed);
            this.pnlContainer.Controls.Add(this.pnlClean);
            this.pnlContainer.Controls.Add(this.btnPlayProcessed);
            this.pnlContainer.Name = "pnlContainer";
            // 
            // chkFastVersion
            // 
            resources.ApplyResources(this.chkFastVersion, "chkFastVersion");
            this.chkFastVersion.Name = "chkFastVersion";
            this.chkFastVersion.UseVisualStyleBackColor = true;
            this.chkFastVersion.Click += new System.EventHandler(this.chkFastVersion_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lbProcessedWavInfo
            // 
            resources.ApplyResources(this.lbProcessedWavInfo, "lbProcessedWavInfo");
            this.lbProcessedWavInfo.Name = "lbProcessedWavInfo";
            // 
            // lbCleanWavInfo
            // 
            resources.ApplyResources(this.lbCleanWavInfo, "lbCleanWavInfo");
            this.lbCleanWavInfo.Name = "lbCleanWavInfo";
            // 
            // btnClear
            // 
            resources.ApplyResources(this.btnClear, "btnClear");
            this.btnClear.ImageList = this.imageList;
            this.btnClear.Name = "btnClear";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "play");
            this.imageList.Images.SetKeyName(1, "delete");
            // 
            // tagList
            // 
            resources.ApplyResources(this.tagList, "tagList");
            this.tagList.AllowDrop = true;
            this.tagList.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.tagList.Name = "tagList";
            this.tagList.DragDrop += new System.Windows.Forms.DragEventHandler(this.tagList_DragDrop);
            this.tagList.DragEnter += new System.Windows.Forms.DragEventHandler(this.tagList_DragEnter);
            this.tagList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tagList_MouseDown);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // btnPlay
            // 
            resources.ApplyResources(this.btnPlay, "btnPlay");
            this.btnPlay.ImageList = this.imageList;
            this.btnPlay.Name = "btnPlay";
            this.btnPlay.UseVisualStyleBackColor = true;
            this.btnPlay.Click += new System.EventHandler(this.btnPlay_Click);
            // 
            // pnlProcessed
            // 
            resources.ApplyResources(this.pnlProcessed, "pnlProcessed");
            this.pnlProcessed.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.pnlProcessed.ForeColor = System.Drawing.Color.Lime;
            this.pnlProcessed.Name = "pnlProcessed";
            // 
            // pnlClean
            // 
            resources.ApplyResources(this.pnlClean, "pnlClean");
            this.pnlClean.BackColor = System.Drawing.SystemColors.ActiveBorder;
            this.pnlClean.ForeColor = System.Drawing.Color.Lime;
            this.pnlClean.Name = "pnlClean";
            // 
            // btnPlayProcessed
            // 
            resources.ApplyResources(this.btnPlayProcessed, "btnPlayProcessed");
            this.btnPlayProcessed.ImageList = this.imageList;
            this.btnPlayProcessed.Name = "btnPlayProcessed";
            this.btnPlayProcessed.UseVisualStyleBackColor = true;
            this.btnPlayProcessed.Click += new System.EventHandler(this.btnPlayProcessed_Click);
            // 
            // TesterWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlContainer);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MinimizeBox = false;
            this.Name = "TesterWindow";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TesterWindow_FormClosing);
            this.Load += new System.EventHandler(this.TesterWindow_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TesterWindow_KeyDown);
            this.pnlContainer.ResumeLayout(false);
            this.pnlContainer.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.Panel pnlContainer;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnPlay;
        private System.Windows.Forms.Panel pnlProcessed;
        private System.Windows.Forms.Panel pnlClean;
        private System.Windows.Forms.Button btnPlayProcessed;
        private System.Windows.Forms.FlowLayoutPanel tagList;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.Button btnClear;
        private System.Windows.Forms.Label lbProcessedWavInfo;
        private System.Windows.Forms.Label lbCleanWavInfo;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox chkFastVersion;
    }
}
