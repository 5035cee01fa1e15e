using System.Drawing;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.UI.Purchase_Orders
{
    partial class CreateEditPurchaseOrder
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CreateEditPurchaseOrder));
            tabControl1 = new TabControl();
            tabPageMain = new TabPage();
            tabPageImages = new TabPage();
            comboBox_status = new ComboBox();
            comboBox_paymentMethod = new ComboBox();
            lbl_chargingCycles = new Label();
            lbl_batteryCapacity = new Label();
            lbl_opticalCondition = new Label();
            lbl_storage = new Label();
            textBox_TrackingNumber = new TextBox();
            lbl_Color = new Label();
            label6 = new Label();
            label5 = new Label();
            label4 = new Label();
            textBox_customerName = new TextBox();
            button1 = new Button();
            button2 = new Button();
            label1 = new Label();
            textBox_priceWithoutCommission = new TextBox();
            textBox_price = new TextBox();
            textBox_kleinanzeigenLinkChat = new TextBox();
            textBox_kleinanzeigenLinkListing = new TextBox();
            label2 = new Label();
            textBox_comment = new TextBox();
            btn_Save = new Button();
            label3 = new Label();
            button3 = new Button();
            button4 = new Button();
            label7 = new Label();
            textBox_dateCreated = new TextBox();
            tabControl1.SuspendLayout();
            tabPageMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPageMain);
            tabControl1.Controls.Add(tabPageImages);
            tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25f, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            tabControl1.Location = new System.Drawing.Point(241, 176);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(1537, 734);
            tabControl1.TabIndex = 0;
            // 
            // tabPageMain
            // 
            tabPageMain.Controls.Add(label7);
            tabPageMain.Controls.Add(textBox_dateCreated);
            tabPageMain.Controls.Add(button4);
            tabPageMain.Controls.Add(button3);
            tabPageMain.Controls.Add(label3);
            tabPageMain.Controls.Add(textBox_comment);
            tabPageMain.Controls.Add(label2);
            tabPageMain.Controls.Add(textBox_kleinanzeigenLinkListing);
            tabPageMain.Controls.Add(textBox_kleinanzeigenLinkChat);
            tabPageMain.Controls.Add(textBox_price);
            tabPageMain.Controls.Add(textBox_priceWithoutCommission);
            tabPageMain.Controls.Add(label1);
            tabPageMain.Controls.Add(button2);
            tabPageMain.Controls.Add(button1);
            tabPageMain.Controls.Add(comboBox_paymentMethod);
            tabPageMain.Controls.Add(lbl_batteryCapacity);
            tabPageMain.Controls.Add(lbl_opticalCondition);
            tabPageMain.Controls.Add(lbl_storage);
            tabPageMain.Controls.Add(textBox_TrackingNumber);
            tabPageMain.Controls.Add(lbl_Color);
            tabPageMain.Controls.Add(label6);
            tabPageMain.Controls.Add(label5);
            tabPageMain.Controls.Add(label4);
            tabPageMain.Controls.Add(textBox_customerName);
            tabPageMain.Location = new System.Drawing.Point(4, 33);
            tabPageMain.Name = "tabPageMain";
            tabPageMain.Padding = new Padding(3);
            tabPageMain.Size = new System.Drawing.Size(1529, 697);
            tabPageMain.TabIndex = 0;
            tabPageMain.Text = "Stammdaten";
            tabPageMain.UseVisualStyleBackColor = true;
            // 
            // tabPageImages
            // 
            tabPageImages.Location = new System.Drawing.Point(4, 33);
            tabPageImages.Name = "tabPageImages";
            tabPageImages.Padding = new Padding(3);
            tabPageImages.Size = new System.Drawing.Size(1529, 697);
            tabPageImages.TabIndex = 1;
            tabPageImages.Text = "Bilder";
            tabPageImages.UseVisualStyleBackColor = true;
            // 
            // comboBox_status
            // 
            comboBox_status.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_status.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            comboBox_status.FormattingEnabled = true;
            comboBox_status.Location = new System.Drawing.Point(1484, 142);
            comboBox_status.Name = "comboBox_status";
            comboBox_status.Size = new System.Drawing.Size(294, 28);
            comboBox_status.TabIndex = 48;
            // 
            // comboBox_paymentMethod
            // 
            comboBox_paymentMethod.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBox_paymentMethod.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            comboBox_paymentMethod.FormattingEnabled = true;
            comboBox_paymentMethod.Location = new System.Drawing.Point(276, 157);
            comboBox_paymentMethod.Name = "comboBox_paymentMethod";
            comboBox_paymentMethod.Size = new System.Drawing.Size(294, 28);
            comboBox_paymentMethod.TabIndex = 44;
            // 
            // lbl_chargingCycles
            // 
            lbl_chargingCycles.AutoSize = true;
            lbl_chargingCycles.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lbl_chargingCycles.Location = new System.Drawing.Point(1420, 146);
            lbl_chargingCycles.Name = "lbl_chargingCycles";
            lbl_chargingCycles.Size = new System.Drawing.Size(50, 18);
            lbl_chargingCycles.TabIndex = 42;
            lbl_chargingCycles.Text = "Status";
            // 
            // lbl_batteryCapacity
            // 
            lbl_batteryCapacity.AutoSize = true;
            lbl_batteryCapacity.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lbl_batteryCapacity.Location = new System.Drawing.Point(47, 380);
            lbl_batteryCapacity.Name = "lbl_batteryCapacity";
            lbl_batteryCapacity.Size = new System.Drawing.Size(126, 18);
            lbl_batteryCapacity.TabIndex = 41;
            lbl_batteryCapacity.Text = "Link zum Angebot";
            // 
            // lbl_opticalCondition
            // 
            lbl_opticalCondition.AutoSize = true;
            lbl_opticalCondition.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lbl_opticalCondition.Location = new System.Drawing.Point(47, 342);
            lbl_opticalCondition.Name = "lbl_opticalCondition";
            lbl_opticalCondition.Size = new System.Drawing.Size(70, 18);
            lbl_opticalCondition.TabIndex = 40;
            lbl_opticalCondition.Text = "Link Chat";
            // 
            // lbl_storage
            // 
            lbl_storage.AutoSize = true;
            lbl_storage.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lbl_storage.Location = new System.Drawing.Point(47, 249);
            lbl_storage.Name = "lbl_storage";
            lbl_storage.Size = new System.Drawing.Size(160, 18);
            lbl_storage.TabIndex = 38;
            lbl_storage.Text = "Kaufpreis mit Provision";
            // 
            // textBox_TrackingNumber
            // 
            textBox_TrackingNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox_TrackingNumber.Location = new System.Drawing.Point(276, 119);
            textBox_TrackingNumber.Name = "textBox_TrackingNumber";
            textBox_TrackingNumber.Size = new System.Drawing.Size(294, 26);
            textBox_TrackingNumber.TabIndex = 39;
            // 
            // lbl_Color
            // 
            lbl_Color.AutoSize = true;
            lbl_Color.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            lbl_Color.Location = new System.Drawing.Point(47, 204);
            lbl_Color.Name = "lbl_Color";
            lbl_Color.Size = new System.Drawing.Size(70, 18);
            lbl_Color.TabIndex = 37;
            lbl_Color.Text = "Kaufpreis";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label6.Location = new System.Drawing.Point(47, 161);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(126, 18);
            label6.TabIndex = 36;
            label6.Text = "Zahlungsmethode";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label5.Location = new System.Drawing.Point(47, 123);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(118, 18);
            label5.TabIndex = 35;
            label5.Text = "Sendungsverfolg";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label4.Location = new System.Drawing.Point(47, 82);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(95, 18);
            label4.TabIndex = 34;
            label4.Text = "Kundenname";
            // 
            // textBox_customerName
            // 
            textBox_customerName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox_customerName.Location = new System.Drawing.Point(276, 78);
            textBox_customerName.Name = "textBox_customerName";
            textBox_customerName.Size = new System.Drawing.Size(294, 26);
            textBox_customerName.TabIndex = 33;
            // 
            // button1
            // 
            button1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            button1.Location = new System.Drawing.Point(595, 375);
            button1.Name = "button1";
            button1.Size = new System.Drawing.Size(122, 27);
            button1.TabIndex = 49;
            button1.Text = "Link öffnen";
            button1.UseVisualStyleBackColor = true;
            button1.Click += button1_Click;
            // 
            // button2
            // 
            button2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            button2.Location = new System.Drawing.Point(595, 333);
            button2.Name = "button2";
            button2.Size = new System.Drawing.Size(122, 27);
            button2.TabIndex = 50;
            button2.Text = "Link öffnen";
            button2.UseVisualStyleBackColor = true;
            button2.Click += button2_Click;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label1.Location = new System.Drawing.Point(47, 304);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(112, 18);
            label1.TabIndex = 51;
            label1.Text = "Kleinanzeigen";
            // 
            // textBox_priceWithoutCommission
            // 
            textBox_priceWithoutCommission.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox_priceWithoutCommission.Location = new System.Drawing.Point(276, 204);
            textBox_priceWithoutCommission.Name = "textBox_priceWithoutCommission";
            textBox_priceWithoutCommission.Size = new System.Drawing.Size(294, 26);
            textBox_priceWithoutCommission.TabIndex = 52;
            // 
            // textBox_price
            // 
            textBox_price.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox_price.Location = new System.Drawing.Point(276, 245);
            textBox_price.Name = "textBox_price";
            textBox_price.Size = new System.Drawing.Size(294, 26);
            textBox_price.TabIndex = 53;
            // 
            // textBox_kleinanzeigenLinkChat
            // 
            textBox_kleinanzeigenLinkChat.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox_kleinanzeigenLinkChat.Location = new System.Drawing.Point(276, 334);
            textBox_kleinanzeigenLinkChat.Name = "textBox_kleinanzeigenLinkChat";
            textBox_kleinanzeigenLinkChat.Size = new System.Drawing.Size(294, 26);
            textBox_kleinanzeigenLinkChat.TabIndex = 54;
            // 
            // textBox_kleinanzeigenLinkListing
            // 
            textBox_kleinanzeigenLinkListing.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox_kleinanzeigenLinkListing.Location = new System.Drawing.Point(276, 376);
            textBox_kleinanzeigenLinkListing.Name = "textBox_kleinanzeigenLinkListing";
            textBox_kleinanzeigenLinkListing.Size = new System.Drawing.Size(294, 26);
            textBox_kleinanzeigenLinkListing.TabIndex = 55;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label2.Location = new System.Drawing.Point(609, 38);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(86, 18);
            label2.TabIndex = 56;
            label2.Text = "Kommentar";
            // 
            // textBox_comment
            // 
            textBox_comment.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox_comment.Location = new System.Drawing.Point(742, 34);
            textBox_comment.Multiline = true;
            textBox_comment.Name = "textBox_comment";
            textBox_comment.Size = new System.Drawing.Size(638, 206);
            textBox_comment.TabIndex = 57;
            // 
            // btn_Save
            // 
            btn_Save.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            btn_Save.Location = new System.Drawing.Point(1484, 928);
            btn_Save.Name = "btn_Save";
            btn_Save.Size = new System.Drawing.Size(294, 37);
            btn_Save.TabIndex = 49;
            btn_Save.Text = "Speichern";
            btn_Save.UseVisualStyleBackColor = true;
            btn_Save.Click += btn_Save_Click_1;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            label3.Location = new System.Drawing.Point(47, 461);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(282, 18);
            label3.TabIndex = 58;
            label3.Text = "Funktionen (erstmal Platzhalter hier)";
            // 
            // button3
            // 
            button3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            button3.Location = new System.Drawing.Point(50, 509);
            button3.Name = "button3";
            button3.Size = new System.Drawing.Size(253, 27);
            button3.TabIndex = 59;
            button3.Text = "PayPal Gebührenrechner";
            button3.UseVisualStyleBackColor = true;
            // 
            // button4
            // 
            button4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            button4.Location = new System.Drawing.Point(50, 555);
            button4.Name = "button4";
            button4.Size = new System.Drawing.Size(253, 27);
            button4.TabIndex = 60;
            button4.Text = "DHL Retourenlabel";
            button4.UseVisualStyleBackColor = true;
            // 
            // label7
            // 
            label7.AutoSize = true;
            label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            label7.Location = new System.Drawing.Point(47, 38);
            label7.Name = "label7";
            label7.Size = new System.Drawing.Size(79, 18);
            label7.TabIndex = 62;
            label7.Text = "Kaufdatum";
            // 
            // textBox_dateCreated
            // 
            textBox_dateCreated.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            textBox_dateCreated.Location = new System.Drawing.Point(276, 34);
            textBox_dateCreated.Name = "textBox_dateCreated";
            textBox_dateCreated.ReadOnly = true;
            textBox_dateCreated.Size = new System.Drawing.Size(294, 26);
            textBox_dateCreated.TabIndex = 61;
            // 
            // CreateEditPurchaseOrder
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackgroundImage = Properties.Resources.main_menu;
            ClientSize = new System.Drawing.Size(1904, 1021);
            Controls.Add(btn_Save);
            Controls.Add(tabControl1);
            Controls.Add(comboBox_status);
            Controls.Add(lbl_chargingCycles);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "CreateEditPurchaseOrder";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "CreateEditPurchaseOrder";
            Load += CreateEditPurchaseOrder_Load;
            tabControl1.ResumeLayout(false);
            tabPageMain.ResumeLayout(false);
            tabPageMain.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private TabControl tabControl1;
        private TabPage tabPageMain;
        private TabPage tabPageImages;
        private ComboBox comboBox_status;
        private ComboBox comboBox_paymentMethod;
        private Label lbl_chargingCycles;
        private Label lbl_batteryCapacity;
        private Label lbl_opticalCondition;
        private Label lbl_storage;
        private TextBox textBox_TrackingNumber;
        private Label lbl_Color;
        private Label label6;
        private Label label5;
        private Label label4;
        private TextBox textBox_customerName;
        private Button button1;
        private Button button2;
        private TextBox textBox_kleinanzeigenLinkListing;
        private TextBox textBox_kleinanzeigenLinkChat;
        private TextBox textBox_price;
        private TextBox textBox_priceWithoutCommission;
        private Label label1;
        private TextBox textBox_comment;
        private Label label2;
        private Button btn_Save;
        private Label label3;
        private Button button4;
        private Button button3;
        private Label label7;
        private TextBox textBox_dateCreated;
    }
}
