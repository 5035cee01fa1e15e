namespace EigenbelegToolAlpha.UI.Returns
{
    partial class ReturnPriorInformationManagement
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.DataGridView returnPriorInformationDGV;
        private System.Windows.Forms.TextBox textBox_comment;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btn_Create;
        private System.Windows.Forms.Button btn_Edit;
        private System.Windows.Forms.TextBox textBox_OrderId;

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
            returnPriorInformationDGV = new System.Windows.Forms.DataGridView();
            textBox_comment = new System.Windows.Forms.TextBox();
            label6 = new System.Windows.Forms.Label();
            label4 = new System.Windows.Forms.Label();
            btn_Create = new System.Windows.Forms.Button();
            btn_Edit = new System.Windows.Forms.Button();
            textBox_OrderId = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)returnPriorInformationDGV).BeginInit();
            SuspendLayout();
            // 
            // returnPriorInformationDGV
            // 
            returnPriorInformationDGV.AllowUserToAddRows = false;
            returnPriorInformationDGV.AllowUserToDeleteRows = false;
            returnPriorInformationDGV.AllowUserToResizeColumns = false;
            returnPriorInformationDGV.AllowUserToResizeRows = false;
            returnPriorInformationDGV.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            returnPriorInformationDGV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            returnPriorInformationDGV.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            returnPriorInformationDGV.Location = new System.Drawing.Point(42, 308);
            returnPriorInformationDGV.Name = "returnPriorInformationDGV";
            returnPriorInformationDGV.ReadOnly = true;
            returnPriorInformationDGV.RowHeadersVisible = false;
            returnPriorInformationDGV.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(50, 50, 50);
            returnPriorInformationDGV.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.White;
            returnPriorInformationDGV.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(100, 100, 100);
            returnPriorInformationDGV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            returnPriorInformationDGV.Size = new System.Drawing.Size(976, 327);
            returnPriorInformationDGV.TabIndex = 34;
            returnPriorInformationDGV.CellClick += returnPriorInformationDGV_CellClick;
            returnPriorInformationDGV.CellContentClick += returnPriorInformationDGV_CellContentClick;
            // 
            // textBox_comment
            // 
            textBox_comment.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            textBox_comment.Location = new System.Drawing.Point(206, 90);
            textBox_comment.Margin = new System.Windows.Forms.Padding(2);
            textBox_comment.Multiline = true;
            textBox_comment.Name = "textBox_comment";
            textBox_comment.Size = new System.Drawing.Size(812, 150);
            textBox_comment.TabIndex = 38;
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label6.Location = new System.Drawing.Point(47, 90);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(124, 24);
            label6.TabIndex = 37;
            label6.Text = "Informationen";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            label4.Location = new System.Drawing.Point(47, 39);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(136, 24);
            label4.TabIndex = 35;
            label4.Text = "Bestellnummer";
            // 
            // btn_Create
            // 
            btn_Create.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btn_Create.Location = new System.Drawing.Point(42, 258);
            btn_Create.Name = "btn_Create";
            btn_Create.Size = new System.Drawing.Size(195, 31);
            btn_Create.TabIndex = 39;
            btn_Create.Text = "Erstellen";
            btn_Create.UseVisualStyleBackColor = true;
            btn_Create.Click += btn_Create_Click;
            // 
            // btn_Edit
            // 
            btn_Edit.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            btn_Edit.Location = new System.Drawing.Point(270, 258);
            btn_Edit.Name = "btn_Edit";
            btn_Edit.Size = new System.Drawing.Size(195, 31);
            btn_Edit.TabIndex = 40;
            btn_Edit.Text = "Edit";
            btn_Edit.UseVisualStyleBackColor = true;
            btn_Edit.Click += btn_Edit_Click;
            // 
            // textBox_OrderId
            // 
            textBox_OrderId.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            textBox_OrderId.Location = new System.Drawing.Point(206, 36);
            textBox_OrderId.Margin = new System.Windows.Forms.Padding(2);
            textBox_OrderId.Name = "textBox_OrderId";
            textBox_OrderId.Size = new System.Drawing.Size(224, 29);
            textBox_OrderId.TabIndex = 41;
            // 
            // ReturnPriorInformationManagement
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackgroundImage = Properties.Resources.office_gfeb180cfc_1280;
            ClientSize = new System.Drawing.Size(1079, 688);
            Controls.Add(textBox_OrderId);
            Controls.Add(btn_Edit);
            Controls.Add(btn_Create);
            Controls.Add(textBox_comment);
            Controls.Add(label6);
            Controls.Add(label4);
            Controls.Add(returnPriorInformationDGV);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            Name = "ReturnPriorInformationManagement";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Vorinformationen verwalten";
            Load += ReturnPriorInformationManagement_Load;
            ((System.ComponentModel.ISupportInitialize)returnPriorInformationDGV).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
