namespace AutoFillWebForm
{
    partial class frmPreference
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPreference));
            this.lblUserName = new System.Windows.Forms.Label();
            this.lblPassword = new System.Windows.Forms.Label();
            this.lblLogintype = new System.Windows.Forms.Label();
            this.lblServerAddressCollect = new System.Windows.Forms.Label();
            this.lblServerInterval = new System.Windows.Forms.Label();
            this.lblPopupInterval = new System.Windows.Forms.Label();
            this.txtUserName = new System.Windows.Forms.TextBox();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.chkAutoLogin = new System.Windows.Forms.CheckBox();
            this.txtServerAddress = new System.Windows.Forms.TextBox();
            this.ddlIntervalServer = new System.Windows.Forms.ComboBox();
            this.ddlReminder = new System.Windows.Forms.ComboBox();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.lblHeader = new System.Windows.Forms.Label();
            this.lblDeleteInterval = new System.Windows.Forms.Label();
            this.ddlIntervalDelete = new System.Windows.Forms.ComboBox();
            this.ddlLanguage = new System.Windows.Forms.ComboBox();
            this.lblLanguage = new System.Windows.Forms.Label();
            this.txtSubmitAddress = new System.Windows.Forms.TextBox();
            this.lblServerAddressSubmit = new System.Windows.Forms.Label();
            this.lblServerHour = new System.Windows.Forms.Label();
            this.lblPopupHour = new System.Windows.Forms.Label();
            this.lblDays = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabGeneral = new System.Windows.Forms.TabPage();
            this.chkDeletePopup = new System.Windows.Forms.CheckBox();
            this.lblDeletePopup = new System.Windows.Forms.Label();
            this.btnUpdateNow = new System.Windows.Forms.Button();
            this.tabUpdate = new System.Windows.Forms.TabPage();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.ddlUpdateFrequency = new System.Windows.Forms.ComboBox();
            this.lblUpdateInterval = new System.Windows.Forms.Label();
            this.lblUpdateAddress = new System.Windows.Forms.Label();
            this.txtUpdateAddress = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tabControl1.SuspendLayout();
            this.tabGeneral.SuspendLayout();
            this.tabUpdate.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblUserName
            // 
            this.lblUserName.AutoSize = true;
            this.lblUserName.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUserName.Location = new System.Drawing.Point(9, 16);
            this.lblUserName.Name = "lblUserName";
            this.lblUserName.Size = new System.Drawing.Size(68, 15);
            this.lblUserName.TabIndex = 12;
            this.lblUserName.Text = "User Name:";
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPassword.Location = new System.Drawing.Point(9, 48);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Size = new System.Drawing.Size(60, 15);
            this.lblPassword.TabIndex = 11;
            this.lblPassword.Text = "Password:";
            // 
            // lblLogintype
            // 
            this.lblLogintype.AutoSize = true;
            this.lblLogintype.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLogintype.Location = new System.Drawing.Point(9, 80);
            this.lblLogintype.Name = "lblLogintype";
            this.lblLogintype.Size = new System.Drawing.Size(69, 15);
            this.lblLogintype.TabIndex = 2;
            this.lblLogintype.Text = "Login Type:";
            // 
            // lblServerAddressCollect
            // 
            this.lblServerAddressCollect.AutoSize = true;
            this.lblServerAddressCollect.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblServerAddressCollect.Location = new System.Drawing.Point(9, 112);
            this.lblServerAddressCollect.Name = "lblServerAddressCollect";
            this.lblServerAddressCollect.Size = new System.Drawing.Size(162, 15);
            this.lblServerAddressCollect.TabIndex = 3;
            this.lblServerAddressCollect.Text = "Server Address to Collect File:";
            // 
            // lblServerInterval
            // 
            this.lblServerInterval.AutoEllipsis = true;
            this.lblServerInterval.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblServerInterval.Location = new System.Drawing.Point(9, 146);
            this.lblServerInterval.Name = "lblServerInterval";
            this.lblServerInterval.Size = new System.Drawing.Size(220, 32);
            this.lblServerInterval.TabIndex = 4;
            this.lblServerInterval.Text = "Update now, to get file from server:";
            // 
            // lblPopupInterval
            // 
            this.lblPopupInterval.AutoSize = true;
            this.lblPopupInterval.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblPopupInterval.Location = new System.Drawing.Point(9, 185);
            this.lblPopupInterval.Name = "lblPopupInterval";
            this.lblPopupInterval.Size = new System.Drawing.Size(133, 15);
            this.lblPopupInterval.TabIndex = 5;
            this.lblPopupInterval.Text = "Interval to Show Popup:";
            // 
            // txtUserName
            // 
            this.txtUserName.Location = new System.Drawing.Point(261, 16);
            this.txtUserName.Name = "txtUserName";
            this.txtUserName.Size = new System.Drawing.Size(234, 23);
            this.txtUserName.TabIndex = 0;
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(261, 48);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(234, 23);
            this.txtPassword.TabIndex = 1;
            this.txtPassword.UseSystemPasswordChar = true;
            // 
            // chkAutoLogin
            // 
            this.chkAutoLogin.AutoSize = true;
            this.chkAutoLogin.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkAutoLogin.Location = new System.Drawing.Point(261, 80);
            this.chkAutoLogin.Name = "chkAutoLogin";
            this.chkAutoLogin.Size = new System.Drawing.Size(127, 17);
            this.chkAutoLogin.TabIndex = 2;
            this.chkAutoLogin.Text = "Login Automatically";
            this.chkAutoLogin.UseVisualStyleBackColor = true;
            // 
            // txtServerAddress
            // 
            this.txtServerAddress.Location = new System.Drawing.Point(261, 112);
            this.txtServerAddress.Name = "txtServerAddress";
            this.txtServerAddress.ReadOnly = true;
            this.txtServerAddress.Size = new System.Drawing.Size(234, 23);
            this.txtServerAddress.TabIndex = 3;
            // 
            // ddlIntervalServer
            // 
            this.ddlIntervalServer.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlIntervalServer.FormattingEnabled = true;
            this.ddlIntervalServer.Location = new System.Drawing.Point(261, 146);
            this.ddlIntervalServer.Name = "ddlIntervalServer";
            this.ddlIntervalServer.Size = new System.Drawing.Size(81, 23);
            this.ddlIntervalServer.TabIndex = 5;
            this.ddlIntervalServer.Visible = false;
            // 
            // ddlReminder
            // 
            this.ddlReminder.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlReminder.FormattingEnabled = true;
            this.ddlReminder.Location = new System.Drawing.Point(261, 185);
            this.ddlReminder.Name = "ddlReminder";
            this.ddlReminder.Size = new System.Drawing.Size(84, 23);
            this.ddlReminder.TabIndex = 6;
            // 
            // btnSave
            // 
            this.btnSave.AutoSize = true;
            this.btnSave.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSave.Location = new System.Drawing.Point(311, 394);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(88, 25);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "&Save";
            this.btnSave.UseVisualStyleBackColor = true;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnClose
            // 
            this.btnClose.AutoSize = true;
            this.btnClose.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnClose.Location = new System.Drawing.Point(417, 394);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(88, 25);
            this.btnClose.TabIndex = 2;
            this.btnClose.Text = "&Cancel";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // lblHeader
            // 
            this.lblHeader.Font = new System.Drawing.Font("Segoe UI", 18F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblHeader.Location = new System.Drawing.Point(12, 5);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(457, 36);
            this.lblHeader.TabIndex = 15;
            this.lblHeader.Text = "PR - Gateway Preference";
            this.lblHeader.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // lblDeleteInterval
            // 
            this.lblDeleteInterval.AutoSize = true;
            this.lblDeleteInterval.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.lblDeleteInterval.Location = new System.Drawing.Point(9, 217);
            this.lblDeleteInterval.Name = "lblDeleteInterval";
            this.lblDeleteInterval.Size = new System.Drawing.Size(143, 15);
            this.lblDeleteInterval.TabIndex = 16;
            this.lblDeleteInterval.Text = "Interval to delete Records:";
            // 
            // ddlIntervalDelete
            // 
            this.ddlIntervalDelete.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlIntervalDelete.FormattingEnabled = true;
            this.ddlIntervalDelete.Location = new System.Drawing.Point(261, 217);
            this.ddlIntervalDelete.Name = "ddlIntervalDelete";
            this.ddlIntervalDelete.Size = new System.Drawing.Size(84, 23);
            this.ddlIntervalDelete.TabIndex = 7;
            // 
            // ddlLanguage
            // 
            this.ddlLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlLanguage.FormattingEnabled = true;
            this.ddlLanguage.Location = new System.Drawing.Point(261, 249);
            this.ddlLanguage.Name = "ddlLanguage";
            this.ddlLanguage.Size = new System.Drawing.Size(84, 23);
            this.ddlLanguage.TabIndex = 8;
            this.ddlLanguage.SelectedIndexChanged += new System.EventHandler(this.ddlLanguage_SelectedIndexChanged);
            // 
            // lblLanguage
            // 
            this.lblLanguage.AutoSize = true;
            this.lblLanguage.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLanguage.Location = new System.Drawing.Point(9, 249);
            this.lblLanguage.Name = "lblLanguage";
            this.lblLanguage.Size = new System.Drawing.Size(109, 15);
            this.lblLanguage.TabIndex = 21;
            this.lblLanguage.Text = "Prefered Language:";
            // 
            // txtSubmitAddress
            // 
            this.txtSubmitAddress.Location = new System.Drawing.Point(264, 465);
            this.txtSubmitAddress.Name = "txtSubmitAddress";
            this.txtSubmitAddress.ReadOnly = true;
            this.txtSubmitAddress.Size = new System.Drawing.Size(234, 22);
            this.txtSubmitAddress.TabIndex = 4;
            this.txtSubmitAddress.Visible = false;
            // 
            // lblServerAddressSubmit
            // 
            this.lblServerAddressSubmit.AutoSize = true;
            this.lblServerAddressSubmit.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblServerAddressSubmit.Location = new System.Drawing.Point(23, 465);
            this.lblServerAddressSubmit.Name = "lblServerAddressSubmit";
            this.lblServerAddressSubmit.Size = new System.Drawing.Size(163, 15);
            this.lblServerAddressSubmit.TabIndex = 20;
            this.lblServerAddressSubmit.Text = "Server Address to Submit File:";
            this.lblServerAddressSubmit.Visible = false;
            // 
            // lblServerHour
            // 
            this.lblServerHour.AutoSize = true;
            this.lblServerHour.Location = new System.Drawing.Point(346, 149);
            this.lblServerHour.Name = "lblServerHour";
            this.lblServerHour.Size = new System.Drawing.Size(45, 15);
            this.lblServerHour.TabIndex = 19;
            this.lblServerHour.Text = "Minute";
            this.lblServerHour.Visible = false;
            // 
            // lblPopupHour
            // 
            this.lblPopupHour.AutoSize = true;
            this.lblPopupHour.Location = new System.Drawing.Point(346, 188);
            this.lblPopupHour.Name = "lblPopupHour";
            this.lblPopupHour.Size = new System.Drawing.Size(45, 15);
            this.lblPopupHour.TabIndex = 18;
            this.lblPopupHour.Text = "Minute";
            // 
            // lblDays
            // 
            this.lblDays.AutoSize = true;
            this.lblDays.Location = new System.Drawing.Point(346, 220);
            this.lblDays.Name = "lblDays";
            this.lblDays.Size = new System.Drawing.Size(32, 15);
            this.lblDays.TabIndex = 17;
            this.lblDays.Text = "Days";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabGeneral);
            this.tabControl1.Controls.Add(this.tabUpdate);
            this.tabControl1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(10, 45);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(3, 3);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(510, 332);
            this.tabControl1.TabIndex = 0;
            // 
            // tabGeneral
            // 
            this.tabGeneral.BackColor = System.Drawing.Color.White;
            this.tabGeneral.Controls.Add(this.chkDeletePopup);
            this.tabGeneral.Controls.Add(this.lblDeletePopup);
            this.tabGeneral.Controls.Add(this.btnUpdateNow);
            this.tabGeneral.Controls.Add(this.ddlLanguage);
            this.tabGeneral.Controls.Add(this.txtUserName);
            this.tabGeneral.Controls.Add(this.lblServerAddressCollect);
            this.tabGeneral.Controls.Add(this.lblServerHour);
            this.tabGeneral.Controls.Add(this.lblPopupHour);
            this.tabGeneral.Controls.Add(this.lblLanguage);
            this.tabGeneral.Controls.Add(this.lblDays);
            this.tabGeneral.Controls.Add(this.lblLogintype);
            this.tabGeneral.Controls.Add(this.ddlReminder);
            this.tabGeneral.Controls.Add(this.lblDeleteInterval);
            this.tabGeneral.Controls.Add(this.lblServerInterval);
            this.tabGeneral.Controls.Add(this.lblPassword);
            this.tabGeneral.Controls.Add(this.lblUserName);
            this.tabGeneral.Controls.Add(this.ddlIntervalServer);
            this.tabGeneral.Controls.Add(this.ddlIntervalDelete);
            this.tabGeneral.Controls.Add(this.txtPassword);
            this.tabGeneral.Controls.Add(this.lblPopupInterval);
            this.tabGeneral.Controls.Add(this.txtServerAddress);
            this.tabGeneral.Controls.Add(this.chkAutoLogin);
            this.tabGeneral.Location = new System.Drawing.Point(4, 24);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Padding = new System.Windows.Forms.Padding(3);
            this.tabGeneral.Size = new System.Drawing.Size(502, 304);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.Text = " General ";
            // 
            // chkDeletePopup
            // 
            this.chkDeletePopup.AutoSize = true;
            this.chkDeletePopup.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkDeletePopup.Location = new System.Drawing.Point(261, 281);
            this.chkDeletePopup.Name = "chkDeletePopup";
            this.chkDeletePopup.Size = new System.Drawing.Size(87, 17);
            this.chkDeletePopup.TabIndex = 23;
            this.chkDeletePopup.Text = "Hide Popup";
            this.chkDeletePopup.UseVisualStyleBackColor = true;
            // 
            // lblDeletePopup
            // 
            this.lblDeletePopup.AutoSize = true;
            this.lblDeletePopup.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblDeletePopup.Location = new System.Drawing.Point(9, 283);
            this.lblDeletePopup.Name = "lblDeletePopup";
            this.lblDeletePopup.Size = new System.Drawing.Size(147, 15);
            this.lblDeletePopup.TabIndex = 22;
            this.lblDeletePopup.Text = "Delete All Message Popup:";
            // 
            // btnUpdateNow
            // 
            this.btnUpdateNow.AutoSize = true;
            this.btnUpdateNow.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnUpdateNow.Location = new System.Drawing.Point(261, 144);
            this.btnUpdateNow.Name = "btnUpdateNow";
            this.btnUpdateNow.Size = new System.Drawing.Size(88, 25);
            this.btnUpdateNow.TabIndex = 21;
            this.btnUpdateNow.Text = "&Update Now";
            this.btnUpdateNow.UseVisualStyleBackColor = true;
            this.btnUpdateNow.Click += new System.EventHandler(this.btnUpdateNow_Click);
            // 
            // tabUpdate
            // 
            this.tabUpdate.BackColor = System.Drawing.Color.White;
            this.tabUpdate.Controls.Add(this.btnUpdate);
            this.tabUpdate.Controls.Add(this.ddlUpdateFrequency);
            this.tabUpdate.Controls.Add(this.lblUpdateInterval);
            this.tabUpdate.Controls.Add(this.lblUpdateAddress);
            this.tabUpdate.Controls.Add(this.txtUpdateAddress);
            this.tabUpdate.Location = new System.Drawing.Point(4, 24);
            this.tabUpdate.Name = "tabUpdate";
            this.tabUpdate.Padding = new System.Windows.Forms.Padding(3);
            this.tabUpdate.Size = new System.Drawing.Size(502, 304);
            this.tabUpdate.TabIndex = 1;
            this.tabUpdate.Text = " Update ";
            // 
            // btnUpdate
            // 
            this.btnUpdate.AutoSize = true;
            this.btnUpdate.Location = new System.Drawing.Point(141, 101);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(100, 25);
            this.btnUpdate.TabIndex = 20;
            this.btnUpdate.Text = "Update Now";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // ddlUpdateFrequency
            // 
            this.ddlUpdateFrequency.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlUpdateFrequency.FormattingEnabled = true;
            this.ddlUpdateFrequency.Location = new System.Drawing.Point(141, 61);
            this.ddlUpdateFrequency.Name = "ddlUpdateFrequency";
            this.ddlUpdateFrequency.Size = new System.Drawing.Size(191, 23);
            this.ddlUpdateFrequency.TabIndex = 1;
            // 
            // lblUpdateInterval
            // 
            this.lblUpdateInterval.AutoSize = true;
            this.lblUpdateInterval.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUpdateInterval.Location = new System.Drawing.Point(8, 61);
            this.lblUpdateInterval.Name = "lblUpdateInterval";
            this.lblUpdateInterval.Size = new System.Drawing.Size(106, 15);
            this.lblUpdateInterval.TabIndex = 19;
            this.lblUpdateInterval.Text = "Update Frequency:";
            // 
            // lblUpdateAddress
            // 
            this.lblUpdateAddress.AutoSize = true;
            this.lblUpdateAddress.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblUpdateAddress.Location = new System.Drawing.Point(8, 21);
            this.lblUpdateAddress.Name = "lblUpdateAddress";
            this.lblUpdateAddress.Size = new System.Drawing.Size(93, 15);
            this.lblUpdateAddress.TabIndex = 18;
            this.lblUpdateAddress.Text = "Update Address:";
            // 
            // txtUpdateAddress
            // 
            this.txtUpdateAddress.Location = new System.Drawing.Point(141, 21);
            this.txtUpdateAddress.Name = "txtUpdateAddress";
            this.txtUpdateAddress.ReadOnly = true;
            this.txtUpdateAddress.Size = new System.Drawing.Size(191, 23);
            this.txtUpdateAddress.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.Controls.Add(this.lblHeader);
            this.panel1.Controls.Add(this.tabControl1);
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(530, 386);
            this.panel1.TabIndex = 0;
            // 
            // frmPreference
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(528, 428);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.txtSubmitAddress);
            this.Controls.Add(this.lblServerAddressSubmit);
            this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPreference";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "PR - Gateway | Preference";
            this.Load += new System.EventHandler(this.frmPreference_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabGeneral.ResumeLayout(false);
            this.tabGeneral.PerformLayout();
            this.tabUpdate.ResumeLayout(false);
            this.tabUpdate.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblUserName;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.Label lblLogintype;
        private System.Windows.Forms.Label lblServerAddressCollect;
        private System.Windows.Forms.Label lblServerInterval;
        private System.Windows.Forms.Label lblPopupInterval;
        private System.Windows.Forms.TextBox txtUserName;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.CheckBox chkAutoLogin;
        private System.Windows.Forms.TextBox txtServerAddress;
        private System.Windows.Forms.ComboBox ddlIntervalServer;
        private System.Windows.Forms.ComboBox ddlReminder;
        private System.Windows.Forms.Button btnSave;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.Label lblHeader;
        private System.Windows.Forms.Label lblDeleteInterval;
        private System.Windows.Forms.ComboBox ddlIntervalDelete;
        private System.Windows.Forms.Label lblDays;
        private System.Windows.Forms.Label lblPopupHour;
        private System.Windows.Forms.Label lblServerHour;
        private System.Windows.Forms.TextBox txtSubmitAddress;
        private System.Windows.Forms.Label lblServerAddressSubmit;
        private System.Windows.Forms.ComboBox ddlLanguage;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabGeneral;
        private System.Windows.Forms.TabPage tabUpdate;
        private System.Windows.Forms.Label lblUpdateAddress;
        private System.Windows.Forms.TextBox txtUpdateAddress;
        private System.Windows.Forms.ComboBox ddlUpdateFrequency;
        private System.Windows.Forms.Label lblUpdateInterval;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.Button btnUpdateNow;
        private System.Windows.Forms.CheckBox chkDeletePopup;
        private System.Windows.Forms.Label lblDeletePopup;
    }
}
