namespace ev3d
{
    partial class Ev3d
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Ev3d));
            this.lblInfo = new System.Windows.Forms.Label();
            this.picEv = new System.Windows.Forms.PictureBox();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.TsbFirst = new System.Windows.Forms.ToolStripButton();
            this.TsbPrev = new System.Windows.Forms.ToolStripButton();
            this.TsbNext = new System.Windows.Forms.ToolStripButton();
            this.TsbLast = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.TsbX = new System.Windows.Forms.ToolStripButton();
            this.TsbY = new System.Windows.Forms.ToolStripButton();
            this.TsbZ = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.TsbInit = new System.Windows.Forms.ToolStripButton();
            this.TsbZoomIn = new System.Windows.Forms.ToolStripButton();
            this.TsbZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.TsbCopy = new System.Windows.Forms.ToolStripButton();
            this.TsbSave = new System.Windows.Forms.ToolStripButton();
            this.TsbHelp = new System.Windows.Forms.ToolStripButton();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.TssInfo1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.TssInfo2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.TssInfo3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.TssInfo4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.TssInfo5 = new System.Windows.Forms.ToolStripStatusLabel();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.picEv)).BeginInit();
            this.toolStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new System.Drawing.Point(493, 6);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(15, 23);
            this.lblInfo.TabIndex = 10;
            this.lblInfo.Text = " ";
            // 
            // picEv
            // 
            this.picEv.BackColor = System.Drawing.Color.White;
            this.picEv.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.picEv.Location = new System.Drawing.Point(0, 27);
            this.picEv.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.picEv.Name = "picEv";
            this.picEv.Size = new System.Drawing.Size(648, 497);
            this.picEv.TabIndex = 13;
            this.picEv.TabStop = false;
            this.picEv.Paint += new System.Windows.Forms.PaintEventHandler(this.PicEv3d_Paint);
            this.picEv.MouseDown += new System.Windows.Forms.MouseEventHandler(this.picEv_MouseDown);
            this.picEv.MouseMove += new System.Windows.Forms.MouseEventHandler(this.picEv_MouseMove);
            this.picEv.MouseUp += new System.Windows.Forms.MouseEventHandler(this.picEv_MouseUp);
            // 
            // toolStrip
            // 
            this.toolStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsbFirst,
            this.TsbPrev,
            this.TsbNext,
            this.TsbLast,
            this.toolStripSeparator1,
            this.TsbX,
            this.TsbY,
            this.TsbZ,
            this.toolStripSeparator2,
            this.TsbInit,
            this.TsbZoomIn,
            this.TsbZoomOut,
            this.toolStripSeparator3,
            this.TsbCopy,
            this.TsbSave,
            this.TsbHelp});
            this.toolStrip.Location = new System.Drawing.Point(0, 0);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(648, 27);
            this.toolStrip.TabIndex = 14;
            this.toolStrip.Text = "toolStrip1";
            // 
            // TsbFirst
            // 
            this.TsbFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TsbFirst.Image = ((System.Drawing.Image)(resources.GetObject("TsbFirst.Image")));
            this.TsbFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbFirst.Name = "TsbFirst";
            this.TsbFirst.Size = new System.Drawing.Size(29, 24);
            this.TsbFirst.Text = "|<";
            this.TsbFirst.ToolTipText = "first page";
            this.TsbFirst.Click += new System.EventHandler(this.Page_Click);
            // 
            // TsbPrev
            // 
            this.TsbPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TsbPrev.Image = ((System.Drawing.Image)(resources.GetObject("TsbPrev.Image")));
            this.TsbPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbPrev.Name = "TsbPrev";
            this.TsbPrev.Size = new System.Drawing.Size(29, 24);
            this.TsbPrev.Text = "<";
            this.TsbPrev.ToolTipText = "previous page";
            this.TsbPrev.Click += new System.EventHandler(this.Page_Click);
            // 
            // TsbNext
            // 
            this.TsbNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TsbNext.Image = ((System.Drawing.Image)(resources.GetObject("TsbNext.Image")));
            this.TsbNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbNext.Name = "TsbNext";
            this.TsbNext.Size = new System.Drawing.Size(29, 24);
            this.TsbNext.Text = ">";
            this.TsbNext.ToolTipText = "next page";
            this.TsbNext.Click += new System.EventHandler(this.Page_Click);
            // 
            // TsbLast
            // 
            this.TsbLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TsbLast.Image = ((System.Drawing.Image)(resources.GetObject("TsbLast.Image")));
            this.TsbLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbLast.Name = "TsbLast";
            this.TsbLast.Size = new System.Drawing.Size(29, 24);
            this.TsbLast.Text = ">|";
            this.TsbLast.ToolTipText = "last page";
            this.TsbLast.Click += new System.EventHandler(this.Page_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 27);
            // 
            // TsbX
            // 
            this.TsbX.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TsbX.Image = ((System.Drawing.Image)(resources.GetObject("TsbX.Image")));
            this.TsbX.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbX.Name = "TsbX";
            this.TsbX.Size = new System.Drawing.Size(29, 24);
            this.TsbX.Text = "X";
            this.TsbX.ToolTipText = "view from +X";
            this.TsbX.Click += new System.EventHandler(this.Plot_Clicked);
            // 
            // TsbY
            // 
            this.TsbY.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TsbY.Image = ((System.Drawing.Image)(resources.GetObject("TsbY.Image")));
            this.TsbY.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbY.Name = "TsbY";
            this.TsbY.Size = new System.Drawing.Size(29, 24);
            this.TsbY.Text = "Y";
            this.TsbY.ToolTipText = "view from +Y";
            this.TsbY.Click += new System.EventHandler(this.Plot_Clicked);
            // 
            // TsbZ
            // 
            this.TsbZ.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TsbZ.Image = ((System.Drawing.Image)(resources.GetObject("TsbZ.Image")));
            this.TsbZ.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbZ.Name = "TsbZ";
            this.TsbZ.Size = new System.Drawing.Size(29, 24);
            this.TsbZ.Text = "Z";
            this.TsbZ.ToolTipText = "view from +Z";
            this.TsbZ.Click += new System.EventHandler(this.Plot_Clicked);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 27);
            // 
            // TsbInit
            // 
            this.TsbInit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TsbInit.Image = ((System.Drawing.Image)(resources.GetObject("TsbInit.Image")));
            this.TsbInit.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbInit.Name = "TsbInit";
            this.TsbInit.Size = new System.Drawing.Size(29, 24);
            this.TsbInit.Text = "o";
            this.TsbInit.ToolTipText = "initialize view";
            this.TsbInit.Click += new System.EventHandler(this.Zoom_Clicked);
            // 
            // TsbZoomIn
            // 
            this.TsbZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TsbZoomIn.Image = ((System.Drawing.Image)(resources.GetObject("TsbZoomIn.Image")));
            this.TsbZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbZoomIn.Name = "TsbZoomIn";
            this.TsbZoomIn.Size = new System.Drawing.Size(29, 24);
            this.TsbZoomIn.Text = "+";
            this.TsbZoomIn.ToolTipText = "zoom in";
            this.TsbZoomIn.Click += new System.EventHandler(this.Zoom_Clicked);
            // 
            // TsbZoomOut
            // 
            this.TsbZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.TsbZoomOut.Image = ((System.Drawing.Image)(resources.GetObject("TsbZoomOut.Image")));
            this.TsbZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbZoomOut.Name = "TsbZoomOut";
            this.TsbZoomOut.Size = new System.Drawing.Size(29, 24);
            this.TsbZoomOut.Text = "-";
            this.TsbZoomOut.ToolTipText = "zoom out";
            this.TsbZoomOut.Click += new System.EventHandler(this.Zoom_Clicked);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 27);
            // 
            // TsbCopy
            // 
            this.TsbCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TsbCopy.Image = ((System.Drawing.Image)(resources.GetObject("TsbCopy.Image")));
            this.TsbCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbCopy.Name = "TsbCopy";
            this.TsbCopy.Size = new System.Drawing.Size(29, 24);
            this.TsbCopy.ToolTipText = "copy";
            this.TsbCopy.Click += new System.EventHandler(this.TsbCopy_Click);
            // 
            // TsbSave
            // 
            this.TsbSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TsbSave.Image = ((System.Drawing.Image)(resources.GetObject("TsbSave.Image")));
            this.TsbSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TsbSave.Name = "TsbSave";
            this.TsbSave.Size = new System.Drawing.Size(29, 24);
            this.TsbSave.ToolTipText = "save";
            this.TsbSave.Click += new System.EventHandler(this.TsbSave_Click);
            // 
            // TsbHelp
            // 
            this.TsbHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TsbHelp.ForeColor = System.Drawing.SystemColors.Control;
            this.TsbHelp.Image = ((System.Drawing.Image)(resources.GetObject("TsbHelp.Image")));
            this.TsbHelp.ImageTransparentColor = System.Drawing.Color.Black;
            this.TsbHelp.Name = "TsbHelp";
            this.TsbHelp.Size = new System.Drawing.Size(29, 24);
            this.TsbHelp.Text = "?";
            this.TsbHelp.ToolTipText = "help";
            this.TsbHelp.Click += new System.EventHandler(this.TsbHelp_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.ImageScalingSize = new System.Drawing.Size(20, 20);
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TssInfo1,
            this.TssInfo2,
            this.TssInfo3,
            this.TssInfo4,
            this.TssInfo5});
            this.statusStrip.Location = new System.Drawing.Point(0, 529);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.Size = new System.Drawing.Size(648, 30);
            this.statusStrip.TabIndex = 15;
            this.statusStrip.Text = "statusStrip1";
            // 
            // TssInfo1
            // 
            this.TssInfo1.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.TssInfo1.Name = "TssInfo1";
            this.TssInfo1.Size = new System.Drawing.Size(53, 24);
            this.TssInfo1.Text = "ev.ev3";
            // 
            // TssInfo2
            // 
            this.TssInfo2.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.TssInfo2.Name = "TssInfo2";
            this.TssInfo2.Size = new System.Drawing.Size(39, 24);
            this.TssInfo2.Text = "0KB";
            // 
            // TssInfo3
            // 
            this.TssInfo3.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.TssInfo3.Name = "TssInfo3";
            this.TssInfo3.Size = new System.Drawing.Size(17, 24);
            this.TssInfo3.Text = " ";
            // 
            // TssInfo4
            // 
            this.TssInfo4.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.TssInfo4.Name = "TssInfo4";
            this.TssInfo4.Size = new System.Drawing.Size(84, 24);
            this.TssInfo4.Text = "500x500px";
            // 
            // TssInfo5
            // 
            this.TssInfo5.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.TssInfo5.Name = "TssInfo5";
            this.TssInfo5.Size = new System.Drawing.Size(176, 24);
            this.TssInfo5.Text = "theta=60deg phi=30deg";
            // 
            // Ev3d
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(9F, 23F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(648, 559);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.picEv);
            this.Controls.Add(this.lblInfo);
            this.Font = new System.Drawing.Font("メイリオ", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(3, 5, 3, 5);
            this.Name = "Ev3d";
            this.Text = "ev3d";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Ev3d_FormClosing);
            this.MouseWheel += new System.Windows.Forms.MouseEventHandler(this.mouseWheel);
            this.Resize += new System.EventHandler(this.ev3d_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.picEv)).EndInit();
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblInfo;
        private System.Windows.Forms.PictureBox picEv;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton TsbFirst;
        private System.Windows.Forms.ToolStripButton TsbPrev;
        private System.Windows.Forms.ToolStripButton TsbNext;
        private System.Windows.Forms.ToolStripButton TsbLast;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton TsbX;
        private System.Windows.Forms.ToolStripButton TsbY;
        private System.Windows.Forms.ToolStripButton TsbZ;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton TsbCopy;
        private System.Windows.Forms.ToolStripButton TsbHelp;
        private System.Windows.Forms.StatusStrip statusStrip;
        private System.Windows.Forms.ToolStripStatusLabel TssInfo1;
        private System.Windows.Forms.ToolStripStatusLabel TssInfo2;
        private System.Windows.Forms.ToolStripStatusLabel TssInfo3;
        private System.Windows.Forms.ToolStripStatusLabel TssInfo4;
        private System.Windows.Forms.ToolStripButton TsbZoomIn;
        private System.Windows.Forms.ToolStripButton TsbZoomOut;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton TsbInit;
        private System.Windows.Forms.ToolStripStatusLabel TssInfo5;
        private System.Windows.Forms.ToolStripButton TsbSave;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
    }
}
