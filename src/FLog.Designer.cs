namespace ObdeVik
{
    partial class FLog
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FLog));
            this.RTB_Log = new System.Windows.Forms.RichTextBox();
            this.panel5 = new System.Windows.Forms.Panel();
            this.TB_Scan = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.B_Continue = new System.Windows.Forms.Button();
            this.B_Clear = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.RTB_Scan = new System.Windows.Forms.RichTextBox();
            this.panel5.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // RTB_Log
            // 
            this.RTB_Log.BackColor = System.Drawing.Color.White;
            this.RTB_Log.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RTB_Log.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RTB_Log.Location = new System.Drawing.Point(0, 283);
            this.RTB_Log.Name = "RTB_Log";
            this.RTB_Log.ReadOnly = true;
            this.RTB_Log.Size = new System.Drawing.Size(1064, 338);
            this.RTB_Log.TabIndex = 4;
            this.RTB_Log.Text = "";
            this.RTB_Log.Visible = false;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.TB_Scan);
            this.panel5.Controls.Add(this.panel1);
            this.panel5.Controls.Add(this.label1);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(0, 0);
            this.panel5.Name = "panel5";
            this.panel5.Padding = new System.Windows.Forms.Padding(6, 6, 6, 0);
            this.panel5.Size = new System.Drawing.Size(1064, 50);
            this.panel5.TabIndex = 2;
            // 
            // TB_Scan
            // 
            this.TB_Scan.BackColor = System.Drawing.SystemColors.Info;
            this.TB_Scan.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_Scan.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TB_Scan.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TB_Scan.Location = new System.Drawing.Point(6, 26);
            this.TB_Scan.Name = "TB_Scan";
            this.TB_Scan.Size = new System.Drawing.Size(911, 23);
            this.TB_Scan.TabIndex = 1;
            this.TB_Scan.TextChanged += new System.EventHandler(this.TB_Scan_TextChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.B_Continue);
            this.panel1.Controls.Add(this.B_Clear);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(917, 26);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(141, 24);
            this.panel1.TabIndex = 3;
            // 
            // B_Continue
            // 
            this.B_Continue.AccessibleName = "ÜBERSPRINGEN|SKIP";
            this.B_Continue.BackgroundImage = global::ObdeVik.Properties.Resources._234;
            this.B_Continue.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.B_Continue.Dock = System.Windows.Forms.DockStyle.Fill;
            this.B_Continue.Location = new System.Drawing.Point(24, 0);
            this.B_Continue.Name = "B_Continue";
            this.B_Continue.Size = new System.Drawing.Size(117, 24);
            this.B_Continue.TabIndex = 25;
            this.B_Continue.Text = "SKIP";
            this.B_Continue.UseVisualStyleBackColor = true;
            this.B_Continue.Click += new System.EventHandler(this.B_Continue_Click);
            // 
            // B_Clear
            // 
            this.B_Clear.BackColor = System.Drawing.Color.White;
            this.B_Clear.BackgroundImage = global::ObdeVik.Properties.Resources.cross;
            this.B_Clear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.B_Clear.Dock = System.Windows.Forms.DockStyle.Left;
            this.B_Clear.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.B_Clear.ForeColor = System.Drawing.Color.Black;
            this.B_Clear.Location = new System.Drawing.Point(0, 0);
            this.B_Clear.Name = "B_Clear";
            this.B_Clear.Padding = new System.Windows.Forms.Padding(0, 1, 0, 0);
            this.B_Clear.Size = new System.Drawing.Size(24, 24);
            this.B_Clear.TabIndex = 18;
            this.B_Clear.TabStop = false;
            this.B_Clear.UseCompatibleTextRendering = true;
            this.B_Clear.UseVisualStyleBackColor = true;
            this.B_Clear.Click += new System.EventHandler(this.B_Clear_Click);
            // 
            // label1
            // 
            this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 6);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.label1.Size = new System.Drawing.Size(1052, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Please scan the meter QR-code into the yellow field below or type the public key in manually.";
            // 
            // RTB_Scan
            // 
            this.RTB_Scan.BackColor = System.Drawing.SystemColors.Control;
            this.RTB_Scan.Dock = System.Windows.Forms.DockStyle.Top;
            this.RTB_Scan.Font = new System.Drawing.Font("Consolas", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RTB_Scan.Location = new System.Drawing.Point(0, 50);
            this.RTB_Scan.Name = "RTB_Scan";
            this.RTB_Scan.ReadOnly = true;
            this.RTB_Scan.Size = new System.Drawing.Size(1064, 233);
            this.RTB_Scan.TabIndex = 3;
            this.RTB_Scan.Text = "";
            this.RTB_Scan.Visible = false;
            // 
            // FLog
            // 
            this.AccessibleName = "Logbuch|Logbook";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1064, 621);
            this.Controls.Add(this.RTB_Log);
            this.Controls.Add(this.RTB_Scan);
            this.Controls.Add(this.panel5);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FLog";
            this.Text = "Logbook";
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Timer timerScanDone;
        public System.Windows.Forms.RichTextBox RTB_Log;
        private System.Windows.Forms.Panel panel5;
        public System.Windows.Forms.TextBox TB_Scan;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.RichTextBox RTB_Scan;
        private System.Windows.Forms.Panel panel1;
        public System.Windows.Forms.Button B_Clear;
        private System.Windows.Forms.Button B_Continue;
    }
}
