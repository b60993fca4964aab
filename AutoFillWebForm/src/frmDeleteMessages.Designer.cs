namespace AutoFillWebForm
{
   partial class frmDeleteMessages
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
           this.chkDelWarning = new System.Windows.Forms.CheckBox();
           this.btnYes = new System.Windows.Forms.Button();
           this.btnNo = new System.Windows.Forms.Button();
           this.lblWarningMsg = new System.Windows.Forms.Label();
           this.SuspendLayout();
           // 
           // chkDelWarning
           // 
           this.chkDelWarning.AutoSize = true;
           this.chkDelWarning.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
           this.chkDelWarning.Location = new System.Drawing.Point(12, 93);
           this.chkDelWarning.Name = "chkDelWarning";
           this.chkDelWarning.Size = new System.Drawing.Size(191, 19);
           this.chkDelWarning.TabIndex = 3;
           this.chkDelWarning.Text = "Warnung nicht mehr anzeigen";
           this.chkDelWarning.UseVisualStyleBackColor = true;
           // 
           // btnYes
           // 
           this.btnYes.Location = new System.Drawing.Point(94, 56);
           this.btnYes.Name = "btnYes";
           this.btnYes.Size = new System.Drawing.Size(75, 23);
           this.btnYes.TabIndex = 1;
           this.btnYes.Text = "Yes";
           this.btnYes.UseVisualStyleBackColor = true;
           this.btnYes.Click += new System.EventHandler(this.btnYes_Click);
           // 
           // btnNo
           // 
           this.btnNo.Location = new System.Drawing.Point(220, 56);
           this.btnNo.Name = "btnNo";
           this.btnNo.Size = new System.Drawing.Size(75, 23);
           this.btnNo.TabIndex = 2;
           this.btnNo.Text = "No";
           this.btnNo.UseVisualStyleBackColor = true;
           this.btnNo.Click += new System.EventHandler(this.btnNo_Click);
           // 
           // lblWarningMsg
           // 
           this.lblWarningMsg.Font = new System.Drawing.Font("Segoe UI", 9F);
           this.lblWarningMsg.Location = new System.Drawing.Point(27, 12);
           this.lblWarningMsg.Name = "lblWarningMsg";
           this.lblWarningMsg.Size = new System.Drawing.Size(321, 33);
           this.lblWarningMsg.TabIndex = 5;
           this.lblWarningMsg.Text = "Sind Sie sicher, dass Sie alle Nachrichten aus dem Tool entfernen möchten?";
           // 
           // frmDeleteMessages
           // 
           this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
           this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
           this.ClientSize = new System.Drawing.Size(378, 120);
           this.Controls.Add(this.lblWarningMsg);
           this.Controls.Add(this.btnNo);
           this.Controls.Add(this.btnYes);
           this.Controls.Add(this.chkDelWarning);
           this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
           this.MaximizeBox = false;
           this.MinimizeBox = false;
           this.Name = "frmDeleteMessages";
           this.ShowInTaskbar = false;
           this.Text = "Warnung";
           this.ResumeLayout(false);
           this.PerformLayout();
       }

       private System.Windows.Forms.CheckBox chkDelWarning;
       private System.Windows.Forms.Button btnYes;
       private System.Windows.Forms.Button btnNo;
       private System.Windows.Forms.Label lblWarningMsg;
    }
}
