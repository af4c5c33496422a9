namespace App2700.GUI
{
    partial class ExportData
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExportData));
            buttonBrowse = new System.Windows.Forms.Button();
            buttonExport = new System.Windows.Forms.Button();
            textBoxFileName = new System.Windows.Forms.TextBox();
            buttonCancel = new System.Windows.Forms.Button();
            label1 = new System.Windows.Forms.Label();
            saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            textBoxComments = new System.Windows.Forms.TextBox();
            label2 = new System.Windows.Forms.Label();
            SuspendLayout();
            // 
            // buttonBrowse
            // 
            buttonBrowse.Image = (System.Drawing.Image)(resources.GetObject("buttonBrowse.Image"));
            buttonBrowse.Location = new System.Drawing.Point(378, 129);
            buttonBrowse.Name = "buttonBrowse";
            buttonBrowse.Size = new System.Drawing.Size(27, 22);
            buttonBrowse.TabIndex = 4;
            buttonBrowse.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            buttonBrowse.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            buttonBrowse.UseVisualStyleBackColor = true;
            buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
            // 
            // buttonExport
            // 
            buttonExport.DialogResult = System.Windows.Forms.DialogResult.OK;
            buttonExport.Image = (System.Drawing.Image)(resources.GetObject("buttonExport.Image"));
            buttonExport.Location = new System.Drawing.Point(128, 170);
            buttonExport.Name = "buttonExport";
            buttonExport.Size = new System.Drawing.Size(75, 32);
            buttonExport.TabIndex = 26;
            buttonExport.Text = "OK";
            buttonExport.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            buttonExport.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            buttonExport.UseVisualStyleBackColor = true;
            // 
            // textBoxFileName
            // 
            textBoxFileName.Location = new System.Drawing.Point(7, 131);
            textBoxFileName.Name = "textBoxFileName";
            textBoxFileName.ReadOnly = true;
            textBoxFileName.Size = new System.Drawing.Size(365, 20);
            textBoxFileName.TabIndex = 3;
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.Image = (System.Drawing.Image)(resources.GetObject("buttonCancel.Image"));
            buttonCancel.Location = new System.Drawing.Point(209, 170);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 32);
            buttonCancel.TabIndex = 27;
            buttonCancel.Text = "Cancel";
            buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(5, 115);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(78, 13);
            label1.TabIndex = 5;
            label1.Text = "Export To File :";
            // 
            // textBoxComments
            // 
            textBoxComments.Location = new System.Drawing.Point(7, 34);
            textBoxComments.Multiline = true;
            textBoxComments.Name = "textBoxComments";
            textBoxComments.Size = new System.Drawing.Size(398, 65);
            textBoxComments.TabIndex = 0;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(5, 11);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(62, 13);
            label2.TabIndex = 28;
            label2.Text = "Comments :";
            // 
            // ExportData
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(412, 211);
            Controls.Add(label1);
            Controls.Add(label2);
            Controls.Add(buttonBrowse);
            Controls.Add(textBoxComments);
            Controls.Add(textBoxFileName);
            Controls.Add(buttonExport);
            Controls.Add(buttonCancel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ExportData";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Export";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button buttonBrowse;
        private System.Windows.Forms.Button buttonExport;
        private System.Windows.Forms.TextBox textBoxFileName;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.TextBox textBoxComments;
        private System.Windows.Forms.Label label2;
    }
}
