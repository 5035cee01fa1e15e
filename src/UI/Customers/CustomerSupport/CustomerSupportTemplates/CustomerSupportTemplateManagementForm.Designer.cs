namespace EigenbelegToolAlpha.UI.Customers.CustomerSupport.CustomerSupportTemplates
{
    partial class CustomerSupportTemplateManagementForm
    {
        /// <summary>
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        /// <param name="disposing">True, wenn verwaltete Ressourcen gelöscht werden sollen; andernfalls False.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Vom Windows Form-Designer generierter Code

        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CustomerSupportTemplateManagementForm));
            this.btn_createTemplate = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btn_createTemplate
            // 
            this.btn_createTemplate.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn_createTemplate.Location = new System.Drawing.Point(1523, 135);
            this.btn_createTemplate.Name = "btn_createTemplate";
            this.btn_createTemplate.Size = new System.Drawing.Size(257, 37);
            this.btn_createTemplate.TabIndex = 0;
            this.btn_createTemplate.Text = "Template erstellen";
            this.btn_createTemplate.UseVisualStyleBackColor = true;
            this.btn_createTemplate.Click += new System.EventHandler(this.btn_createTemplate_Click);
            // 
            // CustomerSupportTemplateManagementForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = global::EigenbelegToolAlpha.Properties.Resources.main_menu;
            this.ClientSize = new System.Drawing.Size(1904, 1021);
            this.Controls.Add(this.btn_createTemplate);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "CustomerSupportTemplateManagementForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Kundensupport Templates Verwaltung";
            this.Load += new System.EventHandler(this.CustomerSupportTemplateManagementForm_Load);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btn_createTemplate;
    }
}
