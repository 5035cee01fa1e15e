namespace EigenbelegToolAlpha.UI.Customers.CustomerSupport.CustomerSupportNotes
{
    partial class CreateEditCustomerSupportNoteForm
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateEditCustomerSupportNoteForm));
            this.textBox_note = new System.Windows.Forms.TextBox();
            this.tbOrderId = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btn_SaveChanges = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.textBox_author = new System.Windows.Forms.TextBox();
            this.groupBox_caseLink = new System.Windows.Forms.GroupBox();
            this.lblLinkedOrder = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.cbOrders = new System.Windows.Forms.ComboBox();
            this.btnFindOrders = new System.Windows.Forms.Button();
            this.rbCustomer = new System.Windows.Forms.RadioButton();
            this.tbSearch = new System.Windows.Forms.TextBox();
            this.lblOrderValid = new System.Windows.Forms.Label();
            this.btnCheckOrder = new System.Windows.Forms.Button();
            this.rbOrderId = new System.Windows.Forms.RadioButton();
            this.checkBox_buyBack = new System.Windows.Forms.CheckBox();
            this.groupBox_caseLink.SuspendLayout();
            this.SuspendLayout();
            // 
            // textBox_note
            // 
            this.textBox_note.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_note.Location = new System.Drawing.Point(436, 472);
            this.textBox_note.Multiline = true;
            this.textBox_note.Name = "textBox_note";
            this.textBox_note.Size = new System.Drawing.Size(837, 233);
            this.textBox_note.TabIndex = 18;
            // 
            // tbOrderId
            // 
            this.tbOrderId.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbOrderId.Location = new System.Drawing.Point(229, 70);
            this.tbOrderId.Name = "tbOrderId";
            this.tbOrderId.Size = new System.Drawing.Size(351, 29);
            this.tbOrderId.TabIndex = 17;
            this.tbOrderId.Click += new System.EventHandler(this.tbOrderId_Click);
            this.tbOrderId.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbOrderId_KeyDown);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(248, 475);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 24);
            this.label4.TabIndex = 16;
            this.label4.Text = "Notiz";
            // 
            // btn_SaveChanges
            // 
            this.btn_SaveChanges.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_SaveChanges.Location = new System.Drawing.Point(1010, 803);
            this.btn_SaveChanges.Name = "btn_SaveChanges";
            this.btn_SaveChanges.Size = new System.Drawing.Size(263, 33);
            this.btn_SaveChanges.TabIndex = 19;
            this.btn_SaveChanges.Text = "Änderungen speichern";
            this.btn_SaveChanges.UseVisualStyleBackColor = true;
            this.btn_SaveChanges.Click += new System.EventHandler(this.btn_SaveChanges_Click_1);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(248, 745);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(55, 24);
            this.label2.TabIndex = 20;
            this.label2.Text = "Autor";
            // 
            // textBox_author
            // 
            this.textBox_author.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_author.Location = new System.Drawing.Point(436, 742);
            this.textBox_author.Name = "textBox_author";
            this.textBox_author.ReadOnly = true;
            this.textBox_author.Size = new System.Drawing.Size(384, 29);
            this.textBox_author.TabIndex = 21;
            // 
            // groupBox_caseLink
            // 
            this.groupBox_caseLink.Controls.Add(this.checkBox_buyBack);
            this.groupBox_caseLink.Controls.Add(this.lblLinkedOrder);
            this.groupBox_caseLink.Controls.Add(this.label1);
            this.groupBox_caseLink.Controls.Add(this.cbOrders);
            this.groupBox_caseLink.Controls.Add(this.btnFindOrders);
            this.groupBox_caseLink.Controls.Add(this.rbCustomer);
            this.groupBox_caseLink.Controls.Add(this.tbSearch);
            this.groupBox_caseLink.Controls.Add(this.lblOrderValid);
            this.groupBox_caseLink.Controls.Add(this.btnCheckOrder);
            this.groupBox_caseLink.Controls.Add(this.rbOrderId);
            this.groupBox_caseLink.Controls.Add(this.tbOrderId);
            this.groupBox_caseLink.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox_caseLink.Location = new System.Drawing.Point(241, 136);
            this.groupBox_caseLink.Name = "groupBox_caseLink";
            this.groupBox_caseLink.Size = new System.Drawing.Size(1033, 295);
            this.groupBox_caseLink.TabIndex = 22;
            this.groupBox_caseLink.TabStop = false;
            this.groupBox_caseLink.Text = "Bestellung verknüpfen";
            // 
            // lblLinkedOrder
            // 
            this.lblLinkedOrder.AutoSize = true;
            this.lblLinkedOrder.Location = new System.Drawing.Point(18, 216);
            this.lblLinkedOrder.Name = "lblLinkedOrder";
            this.lblLinkedOrder.Size = new System.Drawing.Size(135, 24);
            this.lblLinkedOrder.TabIndex = 27;
            this.lblLinkedOrder.Text = "Verknüpft mit: -";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(516, 124);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 24);
            this.label1.TabIndex = 26;
            // 
            // cbOrders
            // 
            this.cbOrders.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbOrders.FormattingEnabled = true;
            this.cbOrders.Location = new System.Drawing.Point(22, 169);
            this.cbOrders.Name = "cbOrders";
            this.cbOrders.Size = new System.Drawing.Size(712, 32);
            this.cbOrders.TabIndex = 25;
            this.cbOrders.SelectionChangeCommitted += new System.EventHandler(this.cbOrders_SelectionChangeCommitted);
            // 
            // btnFindOrders
            // 
            this.btnFindOrders.Location = new System.Drawing.Point(596, 121);
            this.btnFindOrders.Name = "btnFindOrders";
            this.btnFindOrders.Size = new System.Drawing.Size(138, 29);
            this.btnFindOrders.TabIndex = 23;
            this.btnFindOrders.Text = "Suchen";
            this.btnFindOrders.UseVisualStyleBackColor = true;
            this.btnFindOrders.Click += new System.EventHandler(this.btnFindOrders_Click);
            // 
            // rbCustomer
            // 
            this.rbCustomer.AutoSize = true;
            this.rbCustomer.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbCustomer.Location = new System.Drawing.Point(22, 122);
            this.rbCustomer.Name = "rbCustomer";
            this.rbCustomer.Size = new System.Drawing.Size(177, 28);
            this.rbCustomer.TabIndex = 21;
            this.rbCustomer.Text = "Per Kundenname";
            this.rbCustomer.UseVisualStyleBackColor = true;
            // 
            // tbSearch
            // 
            this.tbSearch.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbSearch.Location = new System.Drawing.Point(229, 121);
            this.tbSearch.Name = "tbSearch";
            this.tbSearch.Size = new System.Drawing.Size(351, 29);
            this.tbSearch.TabIndex = 22;
            // 
            // lblOrderValid
            // 
            this.lblOrderValid.AutoSize = true;
            this.lblOrderValid.Location = new System.Drawing.Point(751, 72);
            this.lblOrderValid.Name = "lblOrderValid";
            this.lblOrderValid.Size = new System.Drawing.Size(0, 24);
            this.lblOrderValid.TabIndex = 20;
            // 
            // btnCheckOrder
            // 
            this.btnCheckOrder.Location = new System.Drawing.Point(596, 70);
            this.btnCheckOrder.Name = "btnCheckOrder";
            this.btnCheckOrder.Size = new System.Drawing.Size(138, 29);
            this.btnCheckOrder.TabIndex = 18;
            this.btnCheckOrder.Text = "Prüfen";
            this.btnCheckOrder.UseVisualStyleBackColor = true;
            this.btnCheckOrder.Click += new System.EventHandler(this.btnCheckOrder_Click_1);
            // 
            // rbOrderId
            // 
            this.rbOrderId.AutoSize = true;
            this.rbOrderId.Checked = true;
            this.rbOrderId.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbOrderId.Location = new System.Drawing.Point(22, 71);
            this.rbOrderId.Name = "rbOrderId";
            this.rbOrderId.Size = new System.Drawing.Size(188, 28);
            this.rbOrderId.TabIndex = 0;
            this.rbOrderId.TabStop = true;
            this.rbOrderId.Text = "Per Bestellnummer	";
            this.rbOrderId.UseVisualStyleBackColor = true;
            // 
            // checkBox_buyBack
            // 
            this.checkBox_buyBack.AutoSize = true;
            this.checkBox_buyBack.Location = new System.Drawing.Point(22, 28);
            this.checkBox_buyBack.Name = "checkBox_buyBack";
            this.checkBox_buyBack.Size = new System.Drawing.Size(469, 28);
            this.checkBox_buyBack.TabIndex = 28;
            this.checkBox_buyBack.Text = "Auch BuyBack Kanal durchsuchen (Kurze Wartezeit)";
            this.checkBox_buyBack.UseVisualStyleBackColor = true;
            this.checkBox_buyBack.CheckedChanged += new System.EventHandler(this.checkBox_buyBack_CheckedChanged);
            // 
            // CreateEditCustomerSupportNoteForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::EigenbelegToolAlpha.Properties.Resources.main_menu;
            this.ClientSize = new System.Drawing.Size(1904, 1021);
            this.Controls.Add(this.groupBox_caseLink);
            this.Controls.Add(this.textBox_author);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btn_SaveChanges);
            this.Controls.Add(this.textBox_note);
            this.Controls.Add(this.label4);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CreateEditCustomerSupportNoteForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Gesprächsnotiz bearbeiten";
            this.Load += new System.EventHandler(this.CreateEditCustomerSupportNoteForm_Load);
            this.groupBox_caseLink.ResumeLayout(false);
            this.groupBox_caseLink.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox textBox_note;
        private System.Windows.Forms.TextBox tbOrderId;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btn_SaveChanges;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBox_author;
        private System.Windows.Forms.GroupBox groupBox_caseLink;
        private System.Windows.Forms.RadioButton rbOrderId;
        private System.Windows.Forms.ComboBox cbOrders;
        private System.Windows.Forms.Button btnFindOrders;
        private System.Windows.Forms.RadioButton rbCustomer;
        private System.Windows.Forms.TextBox tbSearch;
        private System.Windows.Forms.Label lblOrderValid;
        private System.Windows.Forms.Button btnCheckOrder;
        private System.Windows.Forms.Label lblLinkedOrder;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox checkBox_buyBack;
    }
}
