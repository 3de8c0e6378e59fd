/*
 * Main window after login. On load it fills the product list with cloud folders, caches the file
 * list from the server and shows an info picture. Choosing a folder filters the cached files by
 * FSORTID. Choosing a file downloads it and decodes it as an SFP code, whose vendor fields are
 * shown read-only. Submit sends those fields, the chosen folder and file and the typed log to the
 * server as a work log entry. The update button compares the server version with the assembly
 * version. The fields file and sfp carry the current choice from the list handlers to Submit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using project_1.Model;

namespace project_1
{
    public partial class FrmVersion1 : Form
    {
        /// <summary>
        /// 我的云目录文件
        /// </summary>
        private List<Data> files = new List<Data>();
        /// <summary>
        /// 当前选择的文件
        /// </summary>
        private Data file = null;
        /// <summary>
        /// 当前文件的兼容码
        /// </summary>
        private SFPCode sfp = null;

        private Label labUser;
        private Button btnUpdate;
        private PictureBox pictureBox1;
        private Label label1;
        private ListBox listFolder;
        private Label label2;
        private ListBox listFile;
        private TextBox txtCode;
        private Label label3;
        private TextBox txtLog;
        private Button btnSubmit;

        public FrmVersion1()
        {
            InitializeComponent();
        }

        private void FrmVersion1_Load(object sender, EventArgs e)
        {
            // Runs before labUser is filled, so the user line always comes from format text
            // "10020" with {0} replaced by the user, whatever the table did to the designer
            // caption.
            Common.IntiLanguage(this);
            labUser.Text = string.Format(Common.GetText("10020"), Web.user);
            BaseData<ImgInfo> info = Web.GetImgInfo();
            // Any server call may give null or no data. That part of the window then stays empty
            // instead of failing.
            if (info != null && info.data != null)
                pictureBox1.ImageLocation = info.data.FPIC;
            // Files are fetched once here. The folder handler filters this cache instead of asking
            // the server for each folder.
            Datas datas = Web.GetFileList();
            if (datas != null && datas.data != null)
                files = datas.data;
            datas = Web.GetFolderList();
            if (datas != null && datas.data != null)
                listFolder.Items.AddRange(datas.data.ToArray());
        }

        private void listFolder_SelectedIndexChanged(object sender, EventArgs e)
        {
            Data folder = (Data)listFolder.SelectedItem;
            // When a file was selected, clearing the selection raises listFile's own
            // SelectedIndexChanged with no item, which resets file, sfp and the code box before
            // the list is refilled.
            listFile.SelectedIndex = -1;
            listFile.Items.Clear();
            foreach (Data item in files)
            {
                // A file belongs to the folder whose FID equals its FSORTID, compared as strings.
                if (item.FSORTID == folder.FID)
                    listFile.Items.Add(item);
            }
        }

        private void listFile_SelectedIndexChanged(object sender, EventArgs e)
        {
            file = (Data)listFile.SelectedItem;
            // sfp and the box are reset first, so a failed download or an empty selection never
            // leaves the previous file's code behind for Submit.
            sfp = null;
            txtCode.Text = string.Empty;
            if (file == null) return;
            byte[] buffer = Web.DownLoadFile(file.FID);
            // After message 30004, sfp stays null, which later makes Submit refuse.
            if (buffer == null) { Common.MsgShow("30004", false, true); return; };
            sfp = new SFPCode(buffer);
            txtCode.Text = string.Format("Vendor Name: {0}\r\nVendor PN: {1}\r\nVendor Rev: {2}\r\nVendor SN: {3}\r\nDate Code: {4}",
                sfp.VendorName, sfp.VendorPN, sfp.VendorRev, sfp.VendorSN, sfp.DateCode);
        }

        private void btnSubmit_Click(object sender, EventArgs e)
        {
            // Submit needs both a decoded code and non-blank log text. Otherwise message 30010 is
            // shown and nothing is sent.
            if (sfp == null || txtLog.Text.Trim() == "") { Common.MsgShow("30010", false, true); return; };
            // The entry combines the selected folder's name as brand, the decoded vendor fields
            // and the selected file's FID and name. The log text is sent untrimmed.
            Model.Message msg = Web.AddWorker(new Worker()
            {
                fbrand = ((Data)listFolder.SelectedItem).FNAME,
                fpn = sfp.VendorPN,
                fvendor = sfp.VendorName,
                fsn = sfp.VendorSN,
                fdate = sfp.DateCode,
                fnumber = file.FID,
                fdes = file.FNAME,
                fdescript = txtLog.Text
            });
            // A null reply or any status other than 200 counts as failure and shows 30012.
            Common.MsgShow(msg != null && msg.status == 200 ? "30011" : "30012", false, true);
        }

        private void btnUpdate_Click(object sender, EventArgs e)
        {
            string updateName = string.Empty;
            string version = string.Empty;
            Web.GetUpdateInfo(ref updateName, ref version);
            // version stays empty when no update info arrives. The early return then keeps new
            // Version from parsing an empty string.
            if (version == string.Empty) { Common.MsgShow("30003", false, true); return; };
            Version current = Assembly.GetExecutingAssembly().GetName().Version;
            string msg = string.Format(Common.GetText("1002"), current, version) + "\r\n"
                + Common.GetText(new Version(version) > current ? "40013" : "40012");
            // Only Yes opens the download address from the server info. No just closes the box.
            if (Common.MsgShow(msg, false, false) == DialogResult.Yes)
                Process.Start(Web.server.downloadUrl);
        }

        #region 自动代码
        private IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// listFolder and listFile show the FNAME of their Data items, and txtCode is read-only.
        /// The Chinese captions set here are what IntiLanguage matches against the language table.
        /// </summary>
        private void InitializeComponent()
        {
            this.labUser = new System.Windows.Forms.Label();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.listFolder = new System.Windows.Forms.ListBox();
            this.label2 = new System.Windows.Forms.Label();
            this.listFile = new System.Windows.Forms.ListBox();
            this.txtCode = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.btnSubmit = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // labUser
            // 
            this.labUser.AutoSize = true;
            this.labUser.Location = new System.Drawing.Point(12, 14);
            this.labUser.Name = "labUser";
            this.labUser.Size = new System.Drawing.Size(65, 12);
            this.labUser.TabIndex = 0;
            this.labUser.Text = "当前用户";
            // 
            // btnUpdate
            // 
            this.btnUpdate.Location = new System.Drawing.Point(488, 8);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(100, 25);
            this.btnUpdate.TabIndex = 1;
            this.btnUpdate.Text = "在线更新";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(12, 40);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(576, 80);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 130);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(41, 12);
            this.label1.TabIndex = 3;
            this.label1.Text = "产品：";
            // 
            // listFolder
            // 
            this.listFolder.DisplayMember = "FNAME";
            this.listFolder.ItemHeight = 12;
            this.listFolder.Location = new System.Drawing.Point(12, 148);
            this.listFolder.Name = "listFolder";
            this.listFolder.Size = new System.Drawing.Size(180, 160);
            this.listFolder.TabIndex = 4;
            this.listFolder.SelectedIndexChanged += new System.EventHandler(this.listFolder_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(204, 130);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 5;
            this.label2.Text = "云写码文件：";
            // 
            // listFile
            // 
            this.listFile.DisplayMember = "FNAME";
            this.listFile.ItemHeight = 12;
            this.listFile.Location = new System.Drawing.Point(204, 148);
            this.listFile.Name = "listFile";
            this.listFile.Size = new System.Drawing.Size(180, 160);
            this.listFile.TabIndex = 6;
            this.listFile.SelectedIndexChanged += new System.EventHandler(this.listFile_SelectedIndexChanged);
            // 
            // txtCode
            // 
            this.txtCode.Location = new System.Drawing.Point(396, 148);
            this.txtCode.Multiline = true;
            this.txtCode.Name = "txtCode";
            this.txtCode.ReadOnly = true;
            this.txtCode.Size = new System.Drawing.Size(192, 160);
            this.txtCode.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 318);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "工作日记：";
            // 
            // txtLog
            // 
            this.txtLog.Location = new System.Drawing.Point(12, 336);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.Size = new System.Drawing.Size(476, 60);
            this.txtLog.TabIndex = 9;
            // 
            // btnSubmit
            // 
            this.btnSubmit.Location = new System.Drawing.Point(504, 336);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(84, 29);
            this.btnSubmit.TabIndex = 10;
            this.btnSubmit.Text = "提交";
            this.btnSubmit.UseVisualStyleBackColor = true;
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // FrmVersion1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(600, 408);
            this.Controls.Add(this.labUser);
            this.Controls.Add(this.btnUpdate);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.listFolder);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.listFile);
            this.Controls.Add(this.txtCode);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.btnSubmit);
            this.Name = "FrmVersion1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FrmVersion1";
            this.Load += new System.EventHandler(this.FrmVersion1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
