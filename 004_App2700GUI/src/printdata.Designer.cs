namespace App2700.GUI
{
    partial class PrintData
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintData));
            label2 = new System.Windows.Forms.Label();
            saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            textBoxComments = new System.Windows.Forms.TextBox();
            buttonPrint = new System.Windows.Forms.Button();
            buttonCancel = new System.Windows.Forms.Button();
            buttonPreview = new System.Windows.Forms.Button();
            buttonSetup = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(6, 10);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(62, 13);
            label2.TabIndex = 35;
            label2.Text = "Comments :";
            // 
            // textBoxComments
            // 
            textBoxComments.Location = new System.Drawing.Point(8, 33);
            textBoxComments.Multiline = true;
            textBoxComments.Name = "textBoxComments";
            textBoxComments.Size = new System.Drawing.Size(360, 65);
            textBoxComments.TabIndex = 29;
            // 
            // buttonPrint
            // 
            buttonPrint.DialogResult = System.Windows.Forms.DialogResult.OK;
            buttonPrint.Image = (System.Drawing.Image)(resources.GetObject("buttonPrint.Image"));
            buttonPrint.Location = new System.Drawing.Point(9, 123);
            buttonPrint.Name = "buttonPrint";
            buttonPrint.Size = new System.Drawing.Size(75, 32);
            buttonPrint.TabIndex = 33;
            buttonPrint.Text = "OK";
            buttonPrint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            buttonPrint.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            buttonPrint.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            buttonCancel.Image = (System.Drawing.Image)(resources.GetObject("buttonCancel.Image"));
            buttonCancel.Location = new System.Drawing.Point(290, 123);
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Size = new System.Drawing.Size(75, 32);
            buttonCancel.TabIndex = 34;
            buttonCancel.Text = "Cancel";
            buttonCancel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            buttonCancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonPreview
            // 
            buttonPreview.Image = (System.Drawing.Image)(resources.GetObject("buttonPreview.Image"));
            buttonPreview.Location = new System.Drawing.Point(90, 123);
            buttonPreview.Name = "buttonPreview";
            buttonPreview.Size = new System.Drawing.Size(90, 32);
            buttonPreview.TabIndex = 36;
            buttonPreview.Text = "Preview";
            buttonPreview.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            buttonPreview.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            buttonPreview.UseVisualStyleBackColor = true;
            buttonPreview.Click += new System.EventHandler(this.buttonPreview_Click);
            // 
            // buttonSetup
            // 
            buttonSetup.Image = (System.Drawing.Image)(resources.GetObject("buttonSetup.Image"));
            buttonSetup.Location = new System.Drawing.Point(186, 123);
            buttonSetup.Name = "buttonSetup";
            buttonSetup.Size = new System.Drawing.Size(98, 32);
            buttonSetup.TabIndex = 37;
            buttonSetup.Text = "Page Setup";
            buttonSetup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            buttonSetup.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            buttonSetup.UseVisualStyleBackColor = true;
            buttonSetup.Click += new System.EventHandler(this.buttonSetup_Click);
            // 
            // PrintData
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(374, 164);
            Controls.Add(buttonSetup);
            Controls.Add(buttonPreview);
            Controls.Add(label2);
            Controls.Add(textBoxComments);
            Controls.Add(buttonPrint);
            Controls.Add(buttonCancel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            Icon = (System.Drawing.Icon)(resources.GetObject("$this.Icon"));
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "PrintData";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Print";
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.TextBox textBoxComments;
        private System.Windows.Forms.Button buttonPrint;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonPreview;
        private System.Windows.Forms.Button buttonSetup;
    }
}
