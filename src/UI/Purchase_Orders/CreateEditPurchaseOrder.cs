/*
 * Backs a window that creates a new purchase order or edits an existing one, with an extra tab for
 * attached images. An id of 0 means a new order: the constructor fills defaults; otherwise it
 * loads the stored order and its images. Saving checks the inputs, copies every field into the
 * PurchaseOrder, and calls Add or Update on the service. It then writes the images that were
 * picked in this session, which are held in _tempImages until then. Finally it closes with
 * DialogResult.OK.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using EigenbelegToolAlpha;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.ConstsAndEnums.PurchaseOrder;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Linq;

namespace EigenbelegToolAlpha.UI.Purchase_Orders
{
    public partial class CreateEditPurchaseOrder : Form
    {
        private DBManager _dbManager;
        private PurchaseOrderService _purchaseOrderService;
        /// <summary>
        /// Stays null for a new order, and also when the lookup for a non-zero id finds nothing;
        /// SavePurchaseOrder uses this null check, not the id, to choose between add and update.
        /// </summary>
        private PurchaseOrder _purchaseOrder;
        /// <summary>
        /// 0 stands for a new order until SaveImages replaces it with the id from GetLastId.
        /// </summary>
        private int _purchaseOrderId;
        /// <summary>
        /// Holds the loaded images and the newly picked ones; SaveImages writes only the entries
        /// whose Id is still 0.
        /// </summary>
        private List<PurchaseOrderImage> _tempImages;
        private FlowLayoutPanel _imagePanel;
        private PurchaseOrderImageService _imageService;


        public CreateEditPurchaseOrder(int purchaseOrderId = 0)
        {
            // This must run first, because every later step works on the designer controls.
            InitializeComponent();

            // _purchaseOrderId is set before InitializeImageTab, which reads it to decide whether
            // to load stored images.
            _purchaseOrderId = purchaseOrderId;
            _dbManager = new DBManager();
            _purchaseOrderService = new PurchaseOrderService(_dbManager);
            _tempImages = new List<PurchaseOrderImage>();
            _imageService = new PurchaseOrderImageService(_dbManager);

            NavBar navbar_init = new NavBar(this);
            UIHelper ui_init = new UIHelper(this);

            InitializeImageTab();

            // The combo boxes are DropDownList style, so assigning Text selects an entry only if a
            // matching item already exists; the items are therefore added before LoadUI sets any
            // Text.
            LoadUIPossiblities();
            LoadUI(_purchaseOrderId);
            
        }

        private void LoadUIPossiblities()
        {
            comboBox_paymentMethod.Items.AddRange(PurchaseOrderPaymentMethod.AllOptions);
            comboBox_status.Items.AddRange(PurchaseOrderStatus.AllOptions);
        }

        private void SetStandardValues()
        {
            comboBox_status.Text = PurchaseOrderStatus.Sent;
            comboBox_paymentMethod.Text = PurchaseOrderPaymentMethod.PayPal;
            // The default format has no fractional seconds, so the stored DateCreated is rounded
            // down to the whole second when SavePurchaseOrder parses it back.
            textBox_dateCreated.Text = DateTime.Now.ToString();
        }

        private void LoadUI(int purchaseOrderId)
        {
            if (purchaseOrderId == 0)
            {
                SetStandardValues();
                return;
            }

            _purchaseOrder = _purchaseOrderService.GetPurchaseOrderById(purchaseOrderId);
            if (_purchaseOrder != null)
            {
                LoadExistingPurchaseOrder();
            }
        }

        /// <summary>
        /// Checks run in order and only the first failure is reported; the parsed prices are
        /// discarded, and SavePurchaseOrder parses them again with the same rules.
        /// </summary>
        private bool ValidatePurchaseOrderInput(out string errorMessage)
        {
            if (string.IsNullOrWhiteSpace(textBox_customerName.Text))
            {
                errorMessage = "Bitte gib einen Kundennamen ein.";
                return false;
            }

            if (string.IsNullOrWhiteSpace(comboBox_paymentMethod.Text))
            {
                errorMessage = "Bitte wähle eine Zahlungsmethode.";
                return false;
            }

            // Strips a euro sign and spaces, then parses with the current culture, so "12,50 €"
            // and "12.50" are read according to the user's locale.
            if (!double.TryParse(textBox_price.Text.Replace("€", "").Trim(), out double price))
            {
                errorMessage = "Der Kaufpreis ist ungültig.";
                return false;
            }

            if (!double.TryParse(textBox_priceWithoutCommission.Text.Replace("€", "").Trim(), out double priceWithoutCommission))
            {
                errorMessage = "Der Kaufpreis ohne Provision ist ungültig.";
                return false;
            }

            errorMessage = string.Empty;
            return true;
        }

        private void LoadExistingPurchaseOrder()
        {
            textBox_customerName.Text = _purchaseOrder.CustomerName;
            textBox_TrackingNumber.Text = _purchaseOrder.TrackingNumber;
            comboBox_paymentMethod.Text = _purchaseOrder.PaymentMethod;
            // "0.00" always shows two decimals, e.g. 12.5 becomes "12.50" (the separator follows
            // the current culture), which the validator reads back.
            textBox_price.Text = _purchaseOrder.Price.ToString("0.00");
            textBox_priceWithoutCommission.Text = _purchaseOrder.PriceWithoutCommission.ToString("0.00");
            textBox_kleinanzeigenLinkChat.Text = _purchaseOrder.LinkChat;
            textBox_kleinanzeigenLinkListing.Text = _purchaseOrder.LinkListing;
            textBox_comment.Text = _purchaseOrder.Comment;
            comboBox_status.Text = _purchaseOrder.Status;
            // The date box is read-only, so this text is what SavePurchaseOrder converts back into
            // DateCreated.
            textBox_dateCreated.Text = _purchaseOrder.DateCreated.ToString();
        }

        private void CreateEditPurchaseOrder_Load(object sender, EventArgs e)
        {

        }

        private void SavePurchaseOrder()
        {
            if (!ValidatePurchaseOrderInput(out string errorMessage))
            {
                MessageBox.Show(errorMessage, "Fehlerhafte Eingabe", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Decides on insert or update before _purchaseOrder is replaced below.
            bool isNew = _purchaseOrder == null;

            if (isNew)
            {
                _purchaseOrder = new PurchaseOrder();
            }

            _purchaseOrder.CustomerName = textBox_customerName.Text;
            _purchaseOrder.TrackingNumber = textBox_TrackingNumber.Text;
            _purchaseOrder.PaymentMethod = comboBox_paymentMethod.Text;
            _purchaseOrder.LinkChat = textBox_kleinanzeigenLinkChat.Text;
            _purchaseOrder.LinkListing = textBox_kleinanzeigenLinkListing.Text;
            _purchaseOrder.Comment = textBox_comment.Text;
            _purchaseOrder.Status = comboBox_status.Text;
            _purchaseOrder.Price = Convert.ToDouble(textBox_price.Text.Replace("€", "").Trim());
            _purchaseOrder.PriceWithoutCommission = Convert.ToDouble(textBox_priceWithoutCommission.Text.Replace("€", "").Trim());
            _purchaseOrder.DateCreated = Convert.ToDateTime(textBox_dateCreated.Text);

            if (isNew)
            {
                _purchaseOrderService.AddPurchaseOrder(_purchaseOrder);
            }
            else
            {
                _purchaseOrderService.UpdatePurchaseOrder(_purchaseOrder);
            }

            // Runs after Add or Update, because for a new order SaveImages asks the service for
            // the last id, which must already include the row just inserted.
            SaveImages();
            MessageBox.Show("Ankauf erfolgreich gespeichert.", "Erfolg", MessageBoxButtons.OK, MessageBoxIcon.Information);
            DialogResult = DialogResult.OK;
            this.Close();
        }

        private void SaveImages()
        {
            // Images picked for a new order were created with PurchaseOrderId 0, so the freshly
            // inserted order's id is fetched and assigned before they are stored.
            if (_purchaseOrderId == 0)
            {
                _purchaseOrderId = _purchaseOrderService.GetLastId();
            }

            foreach (var img in _tempImages.Where(i => i.Id == 0))
            {
                img.PurchaseOrderId = _purchaseOrderId;
                _imageService.Add(img);
            }
        }


        private void btn_Save_Click_1(object sender, EventArgs e)
        {
            SavePurchaseOrder();
        }
        private void OpenLinkInBrowser(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                MessageBox.Show("Kein Link vorhanden.", "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            try
            {
                // UseShellExecute lets the operating system open the URL with its default handler,
                // not run it as a program; any failure is caught and shown to the user.
                Process.Start(new ProcessStartInfo
                {
                    FileName = url,
                    UseShellExecute = true
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show("Fehler beim Öffnen des Links: " + ex.Message, "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void button2_Click(object sender, EventArgs e)
        {
            OpenLinkInBrowser(textBox_kleinanzeigenLinkChat.Text);
        }

        private void button1_Click(object sender, EventArgs e)
        {
            OpenLinkInBrowser(textBox_kleinanzeigenLinkListing.Text);
        }

        private void InitializeImageTab()
        {
            // The Fill panel is added before the top-docked button, because WinForms docks the
            // later-added control first; this way the button takes the top strip and the panel
            // fills the space left over.
            _imagePanel = new FlowLayoutPanel()
            {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                WrapContents = true
            };

            var btnUpload = new Button()
            {
                Text = "Bild hinzufügen",
                Height = 30,
                Dock = DockStyle.Top
            };
            btnUpload.Click += BtnUploadImage_Click;

            tabPageImages.Controls.Add(_imagePanel);
            tabPageImages.Controls.Add(btnUpload);

            // A new order has no stored images yet, so the query is skipped.
            if (_purchaseOrderId != 0)
            {
                LoadExistingImages();
            }
        }

        private void LoadExistingImages()
        {
            // Loads every image from the service and filters by order id in memory.
            var images = _imageService.GetAllAsList()
                .Where(i => i.PurchaseOrderId == _purchaseOrderId)
                .ToList();

            // Replaces the empty list, so later uploads append to the loaded images.
            _tempImages = images;

            foreach (var img in images)
            {
                AddImageToPanel(img.Data);
            }
        }

        private void BtnUploadImage_Click(object sender, EventArgs e)
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Multiselect = true;
                ofd.Filter = "Image Files|*.jpg;*.jpeg;*.png;*.bmp;*.gif";

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // Each selected file is read whole into memory. Nothing is stored until the
                    // order is saved, so closing without saving discards these images.
                    foreach (var path in ofd.FileNames)
                    {
                        byte[] imageData = File.ReadAllBytes(path);
                        var img = new PurchaseOrderImage
                        {
                            Data = imageData,
                            PurchaseOrderId = _purchaseOrderId
                        };

                        _tempImages.Add(img);
                        AddImageToPanel(imageData);
                    }
                }
            }
        }

        private void AddImageToPanel(byte[] data)
        {
            using (var ms = new MemoryStream(data))
            {
                // Image.FromStream needs its stream open for as long as the image lives; copying
                // it into a new Bitmap lets the MemoryStream be disposed at the end of the using
                // block. Zoom fits the picture into the 120-pixel box and keeps its aspect ratio.
                var pictureBox = new PictureBox()
                {
                    Image = new Bitmap(System.Drawing.Image.FromStream(ms)),
                    SizeMode = PictureBoxSizeMode.Zoom,
                    Width = 120,
                    Height = 120,
                    Margin = new Padding(5)
                };

                _imagePanel.Controls.Add(pictureBox);
            }

        
        }

    }
}
