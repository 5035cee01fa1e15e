namespace EigenbelegToolAlpha.UI.Customers.CustomerSupport.FormGenerator
{
    partial class CreateEditCustomerSupportTemplate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateEditCustomerSupportTemplate));
            this.label_name = new System.Windows.Forms.Label();
            this.textBox_name = new System.Windows.Forms.TextBox();
            this.label_case = new System.Windows.Forms.Label();
            this.textBox_case = new System.Windows.Forms.TextBox();
            this.label_action = new System.Windows.Forms.Label();
            this.textBox_action = new System.Windows.Forms.TextBox();
            this.label_salesChannel = new System.Windows.Forms.Label();
            this.checkedListBox_salesChannel = new System.Windows.Forms.CheckedListBox();
            this.label_text = new System.Windows.Forms.Label();
            this.textBox_text = new System.Windows.Forms.TextBox();
            this.btn_SaveChanges = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label_name
            // 
            this.label_name.AutoSize = true;
            this.label_name.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_name.Location = new System.Drawing.Point(248, 150);
            this.label_name.Name = "label_name";
            this.label_name.TabIndex = 0;
            this.label_name.Text = "Name";
            // 
            // textBox_name
            // 
            this.textBox_name.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_name.Location = new System.Drawing.Point(436, 147);
            this.textBox_name.Name = "textBox_name";
            this.textBox_name.Size = new System.Drawing.Size(837, 29);
            this.textBox_name.TabIndex = 1;
            // 
            // label_case
            // 
            this.label_case.AutoSize = true;
            this.label_case.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_case.Location = new System.Drawing.Point(248, 200);
            this.label_case.Name = "label_case";
            this.label_case.TabIndex = 2;
            this.label_case.Text = "Fall";
            // 
            // textBox_case
            // 
            this.textBox_case.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_case.Location = new System.Drawing.Point(436, 197);
            this.textBox_case.Name = "textBox_case";
            this.textBox_case.Size = new System.Drawing.Size(837, 29);
            this.textBox_case.TabIndex = 3;
            // 
            // label_action
            // 
            this.label_action.AutoSize = true;
            this.label_action.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_action.Location = new System.Drawing.Point(248, 250);
            this.label_action.Name = "label_action";
            this.label_action.TabIndex = 4;
            this.label_action.Text = "Aktion";
            // 
            // textBox_action
            // 
            this.textBox_action.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_action.Location = new System.Drawing.Point(436, 247);
            this.textBox_action.Name = "textBox_action";
            this.textBox_action.Size = new System.Drawing.Size(837, 29);
            this.textBox_action.TabIndex = 5;
            // 
            // label_salesChannel
            // 
            this.label_salesChannel.AutoSize = true;
            this.label_salesChannel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_salesChannel.Location = new System.Drawing.Point(248, 300);
            this.label_salesChannel.Name = "label_salesChannel";
            this.label_salesChannel.TabIndex = 6;
            this.label_salesChannel.Text = "Vertriebskanal";
            // 
            // checkedListBox_salesChannel
            // 
            this.checkedListBox_salesChannel.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.checkedListBox_salesChannel.Location = new System.Drawing.Point(436, 297);
            this.checkedListBox_salesChannel.Name = "checkedListBox_salesChannel";
            this.checkedListBox_salesChannel.Size = new System.Drawing.Size(384, 140);
            this.checkedListBox_salesChannel.TabIndex = 7;
            this.checkedListBox_salesChannel.CheckOnClick = true;
            // 
            // label_text
            // 
            this.label_text.AutoSize = true;
            this.label_text.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label_text.Location = new System.Drawing.Point(248, 470);
            this.label_text.Name = "label_text";
            this.label_text.TabIndex = 8;
            this.label_text.Text = "Text";
            // 
            // textBox_text
            // 
            this.textBox_text.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_text.Location = new System.Drawing.Point(436, 467);
            this.textBox_text.Name = "textBox_text";
            this.textBox_text.Size = new System.Drawing.Size(837, 300);
            this.textBox_text.TabIndex = 9;
            this.textBox_text.Multiline = true;
            this.textBox_text.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            // 
            // btn_SaveChanges
            // 
            this.btn_SaveChanges.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_SaveChanges.Location = new System.Drawing.Point(1010, 803);
            this.btn_SaveChanges.Name = "btn_SaveChanges";
            this.btn_SaveChanges.Size = new System.Drawing.Size(263, 33);
            this.btn_SaveChanges.TabIndex = 10;
            this.btn_SaveChanges.Text = "Änderungen speichern";
            this.btn_SaveChanges.UseVisualStyleBackColor = true;
            this.btn_SaveChanges.Click += new System.EventHandler(this.btn_SaveChanges_Click);
            // 
            // CreateEditCustomerSupportTemplate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::EigenbelegToolAlpha.Properties.Resources.main_menu;
            this.ClientSize = new System.Drawing.Size(1904, 1021);
            this.Controls.Add(this.label_name);
            this.Controls.Add(this.textBox_name);
            this.Controls.Add(this.label_case);
            this.Controls.Add(this.textBox_case);
            this.Controls.Add(this.label_action);
            this.Controls.Add(this.textBox_action);
            this.Controls.Add(this.label_salesChannel);
            this.Controls.Add(this.checkedListBox_salesChannel);
            this.Controls.Add(this.label_text);
            this.Controls.Add(this.textBox_text);
            this.Controls.Add(this.btn_SaveChanges);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "CreateEditCustomerSupportTemplate";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Kundensupport Template bearbeiten";
            this.Load += new System.EventHandler(this.CreateEditCustomerSupportTemplate_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label_name;
        private System.Windows.Forms.TextBox textBox_name;
        private System.Windows.Forms.Label label_case;
        private System.Windows.Forms.TextBox textBox_case;
        private System.Windows.Forms.Label label_action;
        private System.Windows.Forms.TextBox textBox_action;
        private System.Windows.Forms.Label label_salesChannel;
        private System.Windows.Forms.CheckedListBox checkedListBox_salesChannel;
        private System.Windows.Forms.Label label_text;
        private System.Windows.Forms.TextBox textBox_text;
        private System.Windows.Forms.Button btn_SaveChanges;
    }
}
