namespace EigenbelegToolAlpha.UI.Repairs
{
    partial class ucRefInfoView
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

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung. 
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblTopic = new System.Windows.Forms.Label();
            this.lblTitleTemp = new System.Windows.Forms.Label();
            this.lblTitleTime = new System.Windows.Forms.Label();
            this.tbxComment = new Syncfusion.Windows.Forms.Tools.TextBoxExt();
            this.lblTemp = new System.Windows.Forms.Label();
            this.lblTime = new System.Windows.Forms.Label();
            this.lblSeperator = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.tbxComment)).BeginInit();
            this.SuspendLayout();
            // 
            // lblTopic
            // 
            this.lblTopic.AutoSize = true;
            this.lblTopic.Location = new System.Drawing.Point(3, 3);
            this.lblTopic.Name = "lblTopic";
            this.lblTopic.Size = new System.Drawing.Size(47, 17);
            this.lblTopic.TabIndex = 0;
            this.lblTopic.Text = "Display";
            // 
            // lblTitleTemp
            // 
            this.lblTitleTemp.AutoSize = true;
            this.lblTitleTemp.Location = new System.Drawing.Point(19, 30);
            this.lblTitleTemp.Name = "lblTitleTemp";
            this.lblTitleTemp.Size = new System.Drawing.Size(70, 17);
            this.lblTitleTemp.TabIndex = 1;
            this.lblTitleTemp.Text = "Temperatur";
            // 
            // lblTitleTime
            // 
            this.lblTitleTime.AutoSize = true;
            this.lblTitleTime.Location = new System.Drawing.Point(19, 55);
            this.lblTitleTime.Name = "lblTitleTime";
            this.lblTitleTime.Size = new System.Drawing.Size(63, 17);
            this.lblTitleTime.TabIndex = 2;
            this.lblTitleTime.Text = "Zeit (Sek.)";
            // 
            // tbxComment
            // 
            this.tbxComment.BackColor = System.Drawing.Color.WhiteSmoke;
            this.tbxComment.BeforeTouchSize = new System.Drawing.Size(292, 69);
            this.tbxComment.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(209)))), ((int)(((byte)(211)))), ((int)(((byte)(212)))));
            this.tbxComment.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbxComment.Font = new System.Drawing.Font("Segoe UI Light", 8F);
            this.tbxComment.Location = new System.Drawing.Point(157, 3);
            this.tbxComment.Multiline = true;
            this.tbxComment.Name = "tbxComment";
            this.tbxComment.ReadOnly = true;
            this.tbxComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.tbxComment.Size = new System.Drawing.Size(292, 69);
            this.tbxComment.Style = Syncfusion.Windows.Forms.Tools.TextBoxExt.theme.Metro;
            this.tbxComment.TabIndex = 3;
            this.tbxComment.Text = "Anwendung in kreisenden Bewegungen durchführen (nach Batterie-Muster).\r\n\r\nNach Erhi" +
    "tzung Isopropanol anbringen um die erhitzte Batterie. Gerät schräg halten, sodas" +
    "s kein Iso in die Kamera laufen kann.";
            this.tbxComment.ThemeName = "Metro";
            // 
            // lblTemp
            // 
            this.lblTemp.AutoSize = true;
            this.lblTemp.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.lblTemp.Location = new System.Drawing.Point(95, 30);
            this.lblTemp.Name = "lblTemp";
            this.lblTemp.Size = new System.Drawing.Size(29, 17);
            this.lblTemp.TabIndex = 4;
            this.lblTemp.Text = "550";
            // 
            // lblTime
            // 
            this.lblTime.AutoSize = true;
            this.lblTime.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.lblTime.Location = new System.Drawing.Point(95, 55);
            this.lblTime.Name = "lblTime";
            this.lblTime.Size = new System.Drawing.Size(22, 17);
            this.lblTime.TabIndex = 5;
            this.lblTime.Text = "12";
            // 
            // lblSeperator
            // 
            this.lblSeperator.AutoSize = true;
            this.lblSeperator.Font = new System.Drawing.Font("Segoe UI", 9.75F);
            this.lblSeperator.ForeColor = System.Drawing.Color.LightGray;
            this.lblSeperator.Location = new System.Drawing.Point(-3, 60);
            this.lblSeperator.Name = "lblSeperator";
            this.lblSeperator.Size = new System.Drawing.Size(488, 17);
            this.lblSeperator.TabIndex = 6;
            this.lblSeperator.Text = "________________________________________________________________________________" +
    "________________";
            // 
            // ucRefInfoView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 17F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lblTime);
            this.Controls.Add(this.lblTemp);
            this.Controls.Add(this.tbxComment);
            this.Controls.Add(this.lblTitleTime);
            this.Controls.Add(this.lblTitleTemp);
            this.Controls.Add(this.lblTopic);
            this.Controls.Add(this.lblSeperator);
            this.Font = new System.Drawing.Font("Segoe UI Light", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "ucRefInfoView";
            this.Size = new System.Drawing.Size(452, 78);
            ((System.ComponentModel.ISupportInitialize)(this.tbxComment)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lblTopic;
        private System.Windows.Forms.Label lblTitleTemp;
        private System.Windows.Forms.Label lblTitleTime;
        private Syncfusion.Windows.Forms.Tools.TextBoxExt tbxComment;
        private System.Windows.Forms.Label lblTemp;
        private System.Windows.Forms.Label lblTime;
        private System.Windows.Forms.Label lblSeperator;
    }
}
