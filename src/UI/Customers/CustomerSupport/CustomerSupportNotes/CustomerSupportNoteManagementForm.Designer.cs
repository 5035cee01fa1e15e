namespace EigenbelegToolAlpha.UI.Customers.CustomerSupport.CustomerSupportNotes
{
    partial class CustomerSupportNoteManagementForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomerSupportNoteManagementForm));
            this.btn_createNote = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_createNote
            // 
            this.btn_createNote.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_createNote.Location = new System.Drawing.Point(1547, 134);
            this.btn_createNote.Name = "btn_createNote";
            this.btn_createNote.Size = new System.Drawing.Size(232, 37);
            this.btn_createNote.TabIndex = 0;
            this.btn_createNote.Text = "Notiz erstellen";
            this.btn_createNote.UseVisualStyleBackColor = true;
            this.btn_createNote.Click += new System.EventHandler(this.btn_createNote_Click_1);
            // 
            // CustomerSupportNoteManagementForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::EigenbelegToolAlpha.Properties.Resources.main_menu;
            this.ClientSize = new System.Drawing.Size(1904, 1021);
            this.Controls.Add(this.btn_createNote);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "CustomerSupportNoteManagementForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Kundensupport Gesprächsnotizen";
            this.Load += new System.EventHandler(this.CustomerSupportNoteManagementForm_Load);
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button btn_createNote;
    }
}
