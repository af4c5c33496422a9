namespace App2700.GUI.UserControls.CalibrationDataControls
{
    partial class UCCondCalibrationData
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
            this.textBoxNoOfCalDonePoints = new System.Windows.Forms.TextBox();
            this.textBoxCellConstant = new System.Windows.Forms.TextBox();
            this.textBoxCalDateTime = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.listBoxCalFactorValues = new System.Windows.Forms.ListBox();
            this.listBoxCalCondValues = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // textBoxNoOfCalDonePoints
            // 
            this.textBoxNoOfCalDonePoints.BackColor = System.Drawing.Color.White;
            this.textBoxNoOfCalDonePoints.Location = new System.Drawing.Point(156, 104);
            this.textBoxNoOfCalDonePoints.Name = "textBoxNoOfCalDonePoints";
            this.textBoxNoOfCalDonePoints.ReadOnly = true;
            this.textBoxNoOfCalDonePoints.Size = new System.Drawing.Size(203, 20);
            this.textBoxNoOfCalDonePoints.TabIndex = 3;
            // 
            // textBoxCellConstant
            // 
            this.textBoxCellConstant.BackColor = System.Drawing.Color.White;
            this.textBoxCellConstant.Location = new System.Drawing.Point(156, 62);
            this.textBoxCellConstant.Name = "textBoxCellConstant";
            this.textBoxCellConstant.ReadOnly = true;
            this.textBoxCellConstant.Size = new System.Drawing.Size(203, 20);
            this.textBoxCellConstant.TabIndex = 1;
            // 
            // textBoxCalDateTime
            // 
            this.textBoxCalDateTime.BackColor = System.Drawing.Color.White;
            this.textBoxCalDateTime.Location = new System.Drawing.Point(156, 25);
            this.textBoxCalDateTime.Name = "textBoxCalDateTime";
            this.textBoxCalDateTime.ReadOnly = true;
            this.textBoxCalDateTime.Size = new System.Drawing.Size(203, 20);
            this.textBoxCalDateTime.TabIndex = 0;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(22, 294);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(96, 13);
            this.label6.TabIndex = 33;
            this.label6.Text = "Cal Factor Values :";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(22, 149);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(130, 13);
            this.label5.TabIndex = 32;
            this.label5.Text = "Cal  Conductivity  Values :";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 107);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(120, 13);
            this.label4.TabIndex = 31;
            this.label4.Text = "No.Of Cal Done Points :";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(22, 65);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(75, 13);
            this.label9.TabIndex = 29;
            this.label9.Text = "Cell Constant :";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(22, 28);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(80, 13);
            this.label10.TabIndex = 28;
            this.label10.Text = "Cal Date Time :";
            // 
            // listBoxCalFactorValues
            // 
            this.listBoxCalFactorValues.BackColor = System.Drawing.Color.White;
            this.listBoxCalFactorValues.FormattingEnabled = true;
            this.listBoxCalFactorValues.Location = new System.Drawing.Point(156, 294);
            this.listBoxCalFactorValues.Name = "listBoxCalFactorValues";
            this.listBoxCalFactorValues.Size = new System.Drawing.Size(203, 121);
            this.listBoxCalFactorValues.TabIndex = 35;
            // 
            // listBoxCalCondValues
            // 
            this.listBoxCalCondValues.BackColor = System.Drawing.Color.White;
            this.listBoxCalCondValues.FormattingEnabled = true;
            this.listBoxCalCondValues.Location = new System.Drawing.Point(156, 149);
            this.listBoxCalCondValues.Name = "listBoxCalCondValues";
            this.listBoxCalCondValues.Size = new System.Drawing.Size(203, 121);
            this.listBoxCalCondValues.TabIndex = 34;
            // 
            // UCCondCalibrationData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listBoxCalFactorValues);
            this.Controls.Add(this.listBoxCalCondValues);
            this.Controls.Add(this.textBoxNoOfCalDonePoints);
            this.Controls.Add(this.textBoxCellConstant);
            this.Controls.Add(this.textBoxCalDateTime);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label10);
            this.Name = "UCCondCalibrationData";
            this.Size = new System.Drawing.Size(452, 518);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBoxNoOfCalDonePoints;
        private System.Windows.Forms.TextBox textBoxCellConstant;
        private System.Windows.Forms.TextBox textBoxCalDateTime;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ListBox listBoxCalFactorValues;
        private System.Windows.Forms.ListBox listBoxCalCondValues;
    }
}
