/*
 * Shows one customer support request in a fixed-size window and lets the agent answer it. On Load
 * it builds three Syncfusion grids, fills ticket details, the template tree, products, notes and
 * attachments, and adjusts tabs, icons and buttons to the request's channel before the chat is
 * shown either as HTML or as a grid. Picking a template fills the composer; picked files are read
 * into the request's SendMessage command, which the send button completes and hands to
 * CustomerSupportLogic.SendMessage. The handlers share and change the single _request object, so
 * the order of Load steps and the send sequence matter.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.Ebay;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Models;
using EigenbelegToolAlpha.Models.CustomerSupport;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Properties;
using EigenbelegToolAlpha.Services.ModelServices;
using EigenbelegToolAlpha.Services.UIHelper;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;


namespace EigenbelegToolAlpha.UI.Customers.CustomerSupport
{
    /// <summary>
    /// Closes with DialogResult.Retry or OK after a successful send, so whoever opens it can read
    /// the agent's choice from that value.
    /// </summary>
    public class HandlingCustomerSupportRequest : Form
    {
        private CustomerSupportTemplateService _customerSupportTemplateService;
        private BackMarketSupportCaseTrackingService _backMarketSupportCaseTrackingService;
        private CustomerSupportNoteService _customerSupportNoteService;
        private BackMarketAPIHandler _backMarketAPIHandler;
        private KauflandAPIHandler _kauflandAPIHandler;
        private EbayApiHandler _ebayApiHandler;
        private CustomerSupportLogic _customerSupportLogic;
        private DBManager _dbManager;
        /// <summary>
        /// The request is changed in place: Load may normalize and translate it, and the attach and
        /// send handlers build its SendMessage command.
        /// </summary>
        private CustomerSupportRequest _request;
        private ToolTip _toolTip;
        /// <summary>
        /// The three grids are null until CreateCustomGrids runs in the Load handler, so no Load*
        /// method that touches them may run from the constructor.
        /// </summary>
        private Syncfusion.WinForms.DataGrid.SfDataGrid _productsGrid;
        private Syncfusion.WinForms.DataGrid.SfDataGrid _filesGrid;
        private Syncfusion.WinForms.DataGrid.SfDataGrid _notesGrid;

        /// <summary>
        /// Holds the designer components; Dispose releases them.
        /// </summary>
        private IContainer components = null;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private PictureBox pictureBox_ebayOrderInfo;
        private Label lbl_customerName;
        private Label lbl_OrderId;
        private Label lbl_channel;
        private TabControl tabControl2;
        private TabPage tabPage2;
        private TreeView treeViewTemplates;
        private TabControl tabControl_Actions;
        private TabPage tabPageSendMessage;
        private TabPage tabPageReimbursement;
        private TabPage tabPageActionsBuyBack;
        private WebBrowser webBrowserEbay;
        private DataGridView dataGridViewChat;
        private TextBox textBox_message;
        private Button btn_SendMessage;
        private Button btn_problemsPackage;
        private Button btn_PayBuyBackOrder;
        private Button btn_OpenRepair;
        private Button btn_findMyPhoneCheck;
        private TextBox textBox_orderId;
        private TextBox textBox_customerName;
        private TabControl tabControlProducts;
        private TabPage tabPageProducts;
        private TabControl tabControl4;
        private TabPage tabPageFiles;
        private DataGridView dataGridView1;
        private TabPage tabPageNotes;
        private PictureBox pictureBoxHintForNotes;
        private Button btn_AddFile;
        private Label lbl_attachments;
        private Button btn_closeBackMarketCase;

        public HandlingCustomerSupportRequest(CustomerSupportRequest request)
        {
            InitializeComponent();
            new NavBar(this);
            new UIHelper(this);
            // One DBManager instance is shared by the template, case tracking and note services.
            _dbManager = new DBManager();
            _customerSupportTemplateService = new CustomerSupportTemplateService(_dbManager);
            _backMarketSupportCaseTrackingService = new BackMarketSupportCaseTrackingService(_dbManager);
            _customerSupportNoteService = new CustomerSupportNoteService(_dbManager);
            _backMarketAPIHandler = new BackMarketAPIHandler(false);
            _kauflandAPIHandler = new KauflandAPIHandler();
            _ebayApiHandler = new EbayApiHandler();
            _customerSupportLogic = new CustomerSupportLogic();
            _request = request;
            _toolTip = new ToolTip();
            // The info icon that carries this tooltip starts hidden and is shown only for eBay
            // requests by DynamicEbayToolTip.
            _toolTip.SetToolTip(pictureBox_ebayOrderInfo, "Bei einer Ebay Bestellung, die älter als 90 Tage ist, kann auf die Bestellnummer nicht zugegriffen werden.");
        }

        /// <summary>
        /// Places each grid on its tab page at runtime, so the notes grid sits on tabPageNotes next
        /// to the hidden designer grid dataGridView1.
        /// </summary>
        private void CreateCustomGrids()
        {
            _productsGrid = SfGridHelper.CreateGrid(tabPageProducts, Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill, 30, 3, 6, 360, 104, false, 9, 10);
            _filesGrid = SfGridHelper.CreateGrid(tabPageFiles, Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill, 30, 3, 6, 360, 121, false, 9, 10);
            _notesGrid = SfGridHelper.CreateGrid(tabPageNotes, Syncfusion.WinForms.DataGrid.Enums.AutoSizeColumnsMode.Fill, 30, 3, 6, 360, 151, false, 9, 10);
        }


        /// <summary>
        /// The grids must exist before products, notes and files are bound, and the tab removal
        /// runs before any binding. For channels other than eBay, messages are normalized and
        /// translated to "DE" before LoadChat reads ChatHistory, so the chat grid shows the
        /// translated text.
        /// </summary>
        private void HandlingCustomerSupportRequest_Load(object sender, EventArgs e)
        {
            CreateCustomGrids();
            LoadTicketDetails();
            LoadTabControlsDynamically();
            LoadTemplates();
            LoadProducts();
            LoadNotes();
            LoadFiles();
            LoadPlaceHolderMessage();
            DynamicEbayToolTip();
            DynamicBackMarketButton();
            if (_request.Channel != SalesChannel.ebay)
            {
                _customerSupportLogic.NormalizeCustomerSupportRequest(_request);
                _customerSupportLogic.TranslateMessages(_request, "DE");
            }
            // LoadChat runs last because it depends on the normalization above and may show a
            // message box when there is no chat.
            LoadChat();
        }
        /// <summary>
        /// Rows are anonymous objects with Datum, Author and Text, newest first, so the button
        /// click handler has to read them by reflection and not as CustomerSupportNote.
        /// </summary>
        private void LoadNotes()
        {
            // Fetch notes from database and store in a list
            var customerSupportNoteList = _customerSupportNoteService.GetNotesByOrderIdList(_request.OrderId)
                .OrderByDescending(n => n.CreatedAt)
                .ToList();

            // Map database results to a display format
            var prioritizedFiles = customerSupportNoteList
                .Select(n => new
                {
                    Datum = n.CreatedAt,
                    n.Author,
                    n.Text
                })
                .ToList();

            // Bind the sorted notes to the DataGrid
            _notesGrid.AutoGenerateColumns = true;
            // Clearing the columns before rebinding removes the earlier "Öffnen" button column, so
            // reloading does not leave two of them.
            _notesGrid.Columns.Clear();
            _notesGrid.DataSource = prioritizedFiles;


            // The hint icon on the form is turned on only when at least one note exists and stays
            // hidden for an empty list.
            if (customerSupportNoteList.Any())
            {
                pictureBoxHintForNotes.Visible = true;
            }
            AddOpenColumn();
        }

        private void AddOpenColumn()
        {
            // "Open" is not a property of the row objects, so the cell shows only
            // DefaultButtonText, which AllowDefaultButtonText enables.
            var openColumn = new Syncfusion.WinForms.DataGrid.GridButtonColumn
            {
                MappingName = "Open",
                HeaderText = "Aktionen",
                DefaultButtonText = "Öffnen",
                AllowDefaultButtonText = true,
                Width = 80
            };
            _notesGrid.Columns.Add(openColumn);

            // Ensure we don't double-subscribe
            _notesGrid.CellButtonClick -= Grid_CellButtonClick;
            _notesGrid.CellButtonClick += Grid_CellButtonClick;
        }

        /// <summary>
        /// Opens the full note for the clicked row in a dialog. It first tries a direct
        /// CustomerSupportNote. For the anonymous rows bound by LoadNotes it falls back to
        /// reflection, where "Author" matches because there is no "Autor" property and "Datum"
        /// holds the date.
        /// </summary>
        private void Grid_CellButtonClick(object sender, Syncfusion.WinForms.DataGrid.Events.CellButtonClickEventArgs e)
        {
            // The record is read as dynamic so that RowData can be reached without naming the
            // grid's record type.
            dynamic row = e.Record;

            if (row == null || row.RowData == null)
                return;

            // The cast gives null for the anonymous rows from LoadNotes, so those rows go through
            // the reflection path below.
            CustomerSupportNote note = row.RowData as CustomerSupportNote;

            if(note != null)
            {
                ShowNoteDialog(note.Author, note.CreatedAt, note.Text);
                return;
            }

            // Each ?? takes the first property name the row type actually has, and the result
            // stays null when neither name exists.
            var authorProp =
              row.RowData.GetType().GetProperty("Autor")
              ?? row.RowData.GetType().GetProperty("Author");

            var datumProp =
              row.RowData.GetType().GetProperty("Datum")
                 ?? row.RowData.GetType().GetProperty("CreatedAt");

            var textProp = row.RowData.GetType().GetProperty("Text");

            // Fallback, falls je eines null ist
            string authorStr = authorProp?.GetValue(row.RowData)?.ToString() ?? "";
            string noteText = textProp?.GetValue(row.RowData)?.ToString() ?? "";
            object datumRaw = datumProp?.GetValue(row.RowData);
            // A missing or non-DateTime date becomes DateTime.MinValue, which the dialog header
            // then shows as 01.01.0001.
            DateTime createdAt = datumRaw is DateTime d ? d : DateTime.MinValue;


            ShowNoteDialog(authorStr, createdAt, noteText);
        }
        /// <summary>
        /// Builds a modal read-only viewer on the fly: a bold header with author and date, a
        /// scrolling RichTextBox and a bottom bar with a close button. The using block disposes the
        /// form after ShowDialog returns.
        /// </summary>
        private void ShowNoteDialog(string author, DateTime createdAt, string text)
        {
            using (var form = new Form())
            {
                form.Text = "Notiz";
                form.StartPosition = FormStartPosition.CenterParent;
                form.Width = 720;
                form.Height = 520;

                var header = new Label
                {
                    Dock = DockStyle.Top,
                    Height = 44,
                    Padding = new Padding(12, 10, 12, 10),
                    TextAlign = System.Drawing.ContentAlignment.MiddleLeft,
                    Font = new System.Drawing.Font(System.Drawing.SystemFonts.DefaultFont, System.Drawing.FontStyle.Bold),
                    Text = $"{author} | Notiz vom {createdAt:dd.MM.yyyy}"
                };

                var txt = new RichTextBox
                {
                    Dock = DockStyle.Fill,
                    ReadOnly = true,
                    BorderStyle = BorderStyle.None,
                    DetectUrls = true,
                    Text = text ?? ""
                };

                var panel = new Panel
                {
                    Dock = DockStyle.Bottom,
                    Height = 56,
                    Padding = new Padding(12)
                };
                var btn = new Button
                {
                    Text = "Schließen",
                    DialogResult = DialogResult.OK,
                    Width = 100,
                    Height = 32,
                    Anchor = AnchorStyles.Top | AnchorStyles.Right
                };
                panel.Controls.Add(btn);

                // The Fill control is added first so that the Top header and Bottom panel added
                // after it take their edges, and the text box gets the space left over.
                form.Controls.Add(txt);
                form.Controls.Add(panel);
                form.Controls.Add(header);

                // Enter kann auch schließen
                form.AcceptButton = btn;
                form.ShowDialog(this);
            }
        }
        /// <summary>
        /// Sets the same greeting and signature frame that BuildFormattedTemplateText uses, with a
        /// placeholder line where a template's text would go.
        /// </summary>
        private void LoadPlaceHolderMessage()
        {
            string message = $"Hallo,\r\n\r\nPlatzhalter\r\n\r\nMit freundlichen Grüßen\r\n{UserFileManagement.CurrentUserShort} von Ixritor Repair";

            textBox_message.Text = message;
        }
        /// <summary>
        /// A null request or a null Orderlines list gives an empty grid instead of an exception;
        /// each row shows only the product title.
        /// </summary>
        private void LoadProducts()
        {
            // Define the data to display
            var productsList = (_request?.Orderlines ?? new List<CustomerSupportRequestOrderline>())
                .Select(x => new
                {
                    Produkt = x.ProductTitle
                })
                .ToList();

            _productsGrid.AutoGenerateColumns = true;
            _productsGrid.Columns.Clear();
            _productsGrid.DataSource = productsList;
        }
        /// <summary>
        /// Binds the attachments newest first and turns the file name into a clickable link. The
        /// real URL stays in a hidden Link column, and FilesGrid_CellClick reads it back.
        /// </summary>
        private void LoadFiles()
        {
            // Sorting runs on the DateTime before it is formatted as "dd.MM.yyyy", so the order
            // stays chronological and is not alphabetical by day.
            var filesList = (_request?.Attachments ?? new List<Objects.Attachment>())
                // Newest first:
                .OrderByDescending(x => x.Date)
                .Select(x => new
                {
                    Dateiname = x.Name,
                    Link = x.Link,                       // keep it, but we'll hide the column below
                    Date = x.Date.ToString("dd.MM.yyyy")
                })
                .ToList();

            _filesGrid.AutoGenerateColumns = true;
            _filesGrid.Columns.Clear();
            _filesGrid.DataSource = filesList;

            // Visual affordance: make the Dateiname look like a link
            _filesGrid.QueryCellStyle += (s, e) =>
            {
                // Only cells of the Dateiname column get the blue underlined style; all other
                // cells keep the default style.
                if (e.Column?.MappingName == "Dateiname")
                {
                    e.Style.TextColor = System.Drawing.Color.Blue;
                    e.Style.Font.Underline = true;
                }
            };

            // Handle clicks on Dateiname
            _filesGrid.CellClick -= FilesGrid_CellClick; // avoid double subscription
            _filesGrid.CellClick += FilesGrid_CellClick;

            // Hide the Link column so users only "see a link"
            SfGridHelper.HideColumns(_filesGrid, new[] { "Link" });
        }

        /// <summary>
        /// Opens an attachment only when its file name cell is clicked and the row carries a
        /// non-blank link. Any error while downloading or launching is shown to the user and does
        /// not escape the handler.
        /// </summary>
        private void FilesGrid_CellClick(object sender, Syncfusion.WinForms.DataGrid.Events.CellClickEventArgs e)
        {
            if (!IsClickOnFilename(sender, e))
                return;

            // The row is an anonymous object from LoadFiles, so the link is read through
            // reflection by GetLinkFromRow.
            string link = GetLinkFromRow(e.DataRow?.RowData);
            if (string.IsNullOrWhiteSpace(link))
                return;

            try
            {
                OpenAttachmentLink(link);
            }
            catch (Exception ex)
            {
                MessageBox.Show($"Die Datei konnte nicht geöffnet werden:\n{ex.Message}");
            }
        }

        /// <summary>
        /// Rejects clicks without row data, such as header clicks, and clicks without a valid
        /// column, then compares the clicked column's MappingName with "Dateiname".
        /// </summary>
        private bool IsClickOnFilename(object sender, Syncfusion.WinForms.DataGrid.Events.CellClickEventArgs e)
        {
            if (e.DataRow?.RowData == null)
                return false;

            if (e.DataColumn == null || e.DataColumn.ColumnIndex < 0)
                return false;

            // Ensure the clicked column is the filename column
            return ((sender as Syncfusion.WinForms.DataGrid.SfDataGrid)?.Columns[e.DataColumn.ColumnIndex]?.MappingName == "Dateiname");
        }

        /// <summary>
        /// Returns null when rowData is null or has no Link property, and the caller treats that
        /// like a blank link.
        /// </summary>
        private string GetLinkFromRow(object rowData)
        {
            var linkProp = rowData?.GetType().GetProperty("Link");
            return linkProp?.GetValue(rowData)?.ToString();
        }

        /// <summary>
        /// Links recognized by IsKauflandUrl are first downloaded with authentication to a local
        /// temp file and opened from there. If the download gives no path, or the link is of any
        /// other kind, the URL is handed to the shell as it is.
        /// </summary>
        private void OpenAttachmentLink(string link)
        {
            if (IsKauflandUrl(link))
            {
                // Authenticated fetch first
                string localPath = _kauflandAPIHandler.DownloadProtectedFileToTemp(link);
                // An empty or null path means the download gave no file, so control falls through
                // to the plain browser open.
                if (!string.IsNullOrEmpty(localPath))
                {
                    OpenLocal(localPath);
                    return;
                }
            }

            // Default: just use the link as-is
            OpenInBrowser(link);
        }

        private static bool IsKauflandUrl(string url)
            => url?.IndexOf("kaufland", StringComparison.OrdinalIgnoreCase) >= 0;

        /// <summary>
        /// UseShellExecute lets the OS open the file with the program associated with its
        /// extension.
        /// </summary>
        private static void OpenLocal(string path)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                FileName = path,
                UseShellExecute = true
            });
        }

        /// <summary>
        /// With UseShellExecute the URL goes to the system's default handler for its scheme,
        /// usually the browser.
        /// </summary>
        private static void OpenInBrowser(string url)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
            {
                FileName = url,
                UseShellExecute = true
            });
        }

        /// <summary>
        /// The close-case button is hidden in the designer and shown only for backMarket requests,
        /// which is the only channel for which SetBackMarketTicketClosed writes anything.
        /// </summary>
        private void DynamicBackMarketButton()
        {
            if (_request.Channel == SalesChannel.backMarket)
            {
                btn_closeBackMarketCase.Visible = true;
            }
        }
        private void DynamicEbayToolTip()
        {
            if (_request.Channel != SalesChannel.ebay) return;
            pictureBox_ebayOrderInfo.Visible = true;
        }
        /// <summary>
        /// Exactly one of the two extra action tabs is removed and "Nachricht verfassen" always
        /// stays. "BuyBack" requests keep the BuyBack actions, and every other channel keeps the
        /// reimbursement tab.
        /// </summary>
        private void LoadTabControlsDynamically()
        {
            if (_request.Channel != "BuyBack")
            {
                tabControl_Actions.TabPages.Remove(tabPageActionsBuyBack);
            }
            else
            {
                tabControl_Actions.TabPages.Remove(tabPageReimbursement);
            }
        }
        /// <summary>
        /// Fills the tree with templates that have a non-blank Case and whose semicolon-separated
        /// SalesChannel list contains "Universal" or the request's channel, ignoring case and
        /// spaces. For example "ebay; Universal" splits to ["ebay", "Universal"] and matches every
        /// channel, while a null SalesChannel matches none.
        /// </summary>
        private void LoadTemplates()
        {
            // Clear existing nodes
            treeViewTemplates.Nodes.Clear();

            // Fetch templates once
            var allTemplates = _customerSupportTemplateService.GetAllTemplatesAsList()
                .Where(t => !string.IsNullOrWhiteSpace(t.Case))
                .Where(t =>
                    (t.SalesChannel ?? "")
                        .Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                        .Select(s => s.Trim())
                        .Any(c =>
                            c.Equals("Universal", StringComparison.OrdinalIgnoreCase) ||
                            c.Equals(_request.Channel, StringComparison.OrdinalIgnoreCase)
                        )
                )
                .ToList();

            // Group by the 'Case' string
            var cases = allTemplates
                .GroupBy(t => t.Case)
                .OrderBy(g => g.Key);

            // Case groups appear in alphabetical order. Templates inside a group keep the order in
            // which the service returned them.
            foreach (var caseGroup in cases)
            {
                TreeNode caseNode = new TreeNode(caseGroup.Key);

                foreach (var template in caseGroup)
                {
                    // The template object is stored in Tag. Case nodes have no Tag, so selecting
                    // them leaves the composer unchanged.
                    var templateNode = new TreeNode(template.Name)
                    {
                        Tag = template
                    };
                    caseNode.Nodes.Add(templateNode);
                }

                treeViewTemplates.Nodes.Add(caseNode);
            }
        }

        /// <summary>
        /// Wraps a template body in the same greeting and signature as the placeholder message.
        /// Surrounding whitespace is trimmed, and a null Text leaves only an empty line between the
        /// blank lines.
        /// </summary>
        private string BuildFormattedTemplateText(CustomerSupportTemplate selectedTemplate)
        {
            var sb = new System.Text.StringBuilder();
            sb.AppendLine("Hallo,");
            sb.AppendLine();
            sb.AppendLine(selectedTemplate.Text?.Trim());
            sb.AppendLine();
            sb.AppendLine("Mit freundlichen Grüßen");
            sb.AppendLine($"{UserFileManagement.CurrentUserShort} von Ixritor Repair");

            return sb.ToString();
        }

        /// <summary>
        /// With no chat entries the agent gets a message box and both chat views stay hidden.
        /// webBrowserEbay and dataGridViewChat share the same place on the form, and only one of
        /// them is made visible.
        /// </summary>
        private void LoadChat()
        {
            if (_request.ChatHistory == null || !_request.ChatHistory.Any())
            {
                MessageBox.Show("Keine Daten zum Chat gefunden.");
                return;
            }

            // Type.GetType("Mono.Runtime") is non-null only when running on Mono, so the HTML view
            // is used only for eBay on the .NET Framework.
            if (_request.Channel == SalesChannel.ebay.ToString() && Type.GetType("Mono.Runtime") == null)
            {
                webBrowserEbay.Visible = true;
                ShowEbayHtmlChat();
            }
            else
            {
                // Mono's WebBrowser shows no HTML, so there the eBay chat is shown as text in the grid.
                if (_request.Channel == SalesChannel.ebay) _customerSupportLogic.NormalizeCustomerSupportRequest(_request);
                // Non-eBay requests were already normalized in the Load handler; only eBay
                // requests are normalized here before the grid is shown.
                dataGridViewChat.Visible = true;
                ShowStructuredChatGrid();
            }
        }

        /// <summary>
        /// Shows the chat oldest first. Datum only has day precision, so SortKey keeps the full
        /// timestamp for ordering and is then hidden.
        /// </summary>
        private void ShowStructuredChatGrid()
        {
            var messages = _request.ChatHistory
                .Select(chat => new
                {
                    chat.Author,
                    chat.Body,
                    Datum = chat.Date.ToString("dd.MM.yyyy"),
                    SortKey = chat.Date
                })
                .OrderBy(entry => entry.SortKey)
                .ToList();

            dataGridViewChat.DataSource = messages;

            // The check guards against indexing a column that is not there, because the columns
            // come from auto-generation.
            if (dataGridViewChat.Columns.Contains("SortKey"))
                dataGridViewChat.Columns["SortKey"].Visible = false;

            FormatDataGridView();
        }

        /// <summary>
        /// Renders only the first ChatHistory entry as HTML, with a fallback note when that entry's
        /// body is null.
        /// </summary>
        private void ShowEbayHtmlChat()
        {
            string rawHtml = _request.ChatHistory.FirstOrDefault()?.Body ?? "<i>Keine Nachricht gefunden.</i>";
            string wrappedHtml = WrapHtmlContent(rawHtml);
            webBrowserEbay.DocumentText = wrappedHtml;
        }

        private string WrapHtmlContent(string body)
        {
            // The doubled braces are escapes in the interpolated string and become single CSS
            // braces. The meta tags declare UTF-8 so that umlauts in the body render correctly.
            return $@"
            <html>
                <head>
                    <meta http-equiv='Content-Type' content='text/html; charset=UTF-8'>
                    <meta charset='UTF-8'>
                    <style>
                        body {{ font-family: 'Segoe UI', sans-serif; font-size: 14px; color: #333; }}
                    </style>
                </head>
                <body>{body}</body>
            </html>";
        }

        /// <summary>
        /// Turns on wrapping and row auto-height so long message bodies show in full, then fixes
        /// the Author and Datum widths. Both columns exist because they are properties of the rows
        /// bound in ShowStructuredChatGrid.
        /// </summary>
        private void FormatDataGridView()
        {
            dataGridViewChat.DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            dataGridViewChat.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            dataGridViewChat.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;

            //  Disable Windows visual styles so custom colors aren’t ignored
            dataGridViewChat.EnableHeadersVisualStyles = false;

            //  Bold header font, subtle background color
            dataGridViewChat.ColumnHeadersDefaultCellStyle.Font =
                new System.Drawing.Font("Segoe UI", 12, System.Drawing.FontStyle.Bold);
            dataGridViewChat.ColumnHeadersDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);

            //  Solid (opaque) row backgrounds
            dataGridViewChat.DefaultCellStyle.Font = new System.Drawing.Font("Segoe UI", 12);
            dataGridViewChat.AlternatingRowsDefaultCellStyle.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);

            // Adjust column sizing
            dataGridViewChat.Columns["Author"].Width = 50;
            dataGridViewChat.Columns["Datum"].Width = 100;


            // Clears the selection that binding makes, so no row shows as highlighted when the
            // form opens.
            dataGridViewChat.ClearSelection();
        }

        /// <summary>
        /// Copies the request's identifying fields into the read-only text boxes and the channel
        /// label.
        /// </summary>
        private void LoadTicketDetails()
        {
            textBox_customerName.Text = _request.CustomerName;
            lbl_channel.Text = $"Kanal: {_request.Channel}";
            textBox_orderId.Text = _request.OrderId;

        }

        private void treeViewTemplates_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Only template leaf nodes carry a CustomerSupportTemplate in Tag. The composer text
            // is replaced, so any manual edits are lost when another template is selected.
            if (e.Node?.Tag is CustomerSupportTemplate template)
            {
                // Set message text
                textBox_message.Text = BuildFormattedTemplateText(template);


                // Show action popup if defined
                if (!string.IsNullOrWhiteSpace(template.Action))
                {
                    // A template's Action text is shown to the agent as an instruction; the code
                    // does not carry it out.
                    MessageBox.Show(
                        template.Action,
                        "Aktion",
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Information
                    );
                }
            }
        }
        /// <summary>
        /// The three BuyBack action buttons pass the whole request to CustomerSupportLogic and do
        /// nothing else; the problems-package button has no Click handler.
        /// </summary>
        private void btn_findMyPhoneCheck_Click_1(object sender, EventArgs e)
        {
            _customerSupportLogic.FindMyPhoneCheck(_request);
        }

        private void btn_OpenRepair_Click_1(object sender, EventArgs e)
        {
            _customerSupportLogic.OpenRepair(_request);
        }

        private void btn_PayBuyBackOrder_Click_1(object sender, EventArgs e)
        {
            _customerSupportLogic.PayBuyBackOrder(_request);
        }

        /// <summary>
        /// Completes the request's SendMessage command from the composer and any attached files,
        /// asks for confirmation when needed, and sends it. On success it records a backMarket case
        /// closure, asks whether to go on, sets DialogResult and closes. On failure it shows the
        /// error message and keeps the form open.
        /// </summary>
        private void btn_SendMessage_Click(object sender, EventArgs e)
        {
            if (_request == null) return;

            // Prefer the live content of the composer
            string composerText = textBox_message.Text?.Trim();

            // Files come from btn_AddFile_Click, so a message with attachments and empty text is
            // still sent.
            bool hasFiles = _request?.SendMessage?.Files != null && _request.SendMessage.Files.Count > 0;

            // Nothing to send
            if (string.IsNullOrEmpty(composerText) && !hasFiles)
                return;

            // Ensure command object exists
            if (_request.SendMessage == null)
            {
                // The author defaults to the Windows login name only when none was set before.
                _request.SendMessage = new SendSupportMessageCommand
                {
                    Files = new List<UploadFile>(),
                    Author = Environment.UserName
                };
            }
            else
            {
                if (_request.SendMessage.Files == null)
                    _request.SendMessage.Files = new List<UploadFile>();

                // keep existing author if already set
                if (string.IsNullOrEmpty(_request.SendMessage.Author))
                    _request.SendMessage.Author = Environment.UserName;
            }

            // Always use the composer text
            _request.SendMessage.Body = composerText;

            // Ask for confirmation when eBay gets non-image attachments
            if (!ConfirmNonImageForEbay(_request))
                return;

            // The send happens only after every check and confirmation above has passed.
            var result = _customerSupportLogic.SendMessage(_request);

            if (result.Success)
            {
                // Sending a reply also records the case as closed, but only for the backMarket
                // channel.
                SetBackMarketTicketClosed();
                // Ask user if they want to continue
                var answer = MessageBox.Show(
                    "Nachricht erfolgreich gesendet.\n\nMöchten Sie direkt zur nächsten Anfrage fortfahren?",
                    "Nachricht gesendet",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question);

                // Retry stands for going straight on to the next request, and OK for stopping.
                DialogResult = (answer == DialogResult.Yes) ? DialogResult.Retry : DialogResult.OK;

                Close();
            }
            else
            {
                MessageBox.Show($"Fehler beim Senden: {result.ErrorMessage}",
                    "Fehler", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Writes a tracking row with the order id as OrderlineId and the current local time. It is
        /// used both after a successful send and from the manual close button.
        /// </summary>
        private void SetBackMarketTicketClosed()
        {
            // Close the ticket in the database
            if (_request.Channel != SalesChannel.backMarket) return;
            _backMarketSupportCaseTrackingService.AddTracking(new Models.BackMarketSupportCaseTracking() { OrderlineId = _request.OrderId, ClosedManuallyAt = DateTime.Now });
        }


        /// <summary>
        /// Returns true without asking unless the channel is eBay and at least one attached file
        /// with a non-blank name has an extension outside IsImageExt. Otherwise the agent has to
        /// confirm.
        /// </summary>
        private bool ConfirmNonImageForEbay(CustomerSupportRequest request)
        {
            if (request.Channel != SalesChannel.ebay) return true;
            if (request.SendMessage?.Files == null || request.SendMessage.Files.Count == 0) return true;

            // find at least one non-image file name
            var nonImages = request.SendMessage.Files
                .Where(f => f != null && !string.IsNullOrWhiteSpace(f.FileName))
                .Where(f => !IsImageExt(f.FileName))
                .Select(f => f.FileName)
                .ToList();

            if (nonImages.Count == 0) return true;

            // At most five names are listed, each after "- ". With seven non-image files the
            // message shows five lines followed by "...".
            var list = string.Join("\r\n- ", nonImages.Take(5));
            var more = nonImages.Count > 5 ? "\r\n..." : "";
            var msg = $"Bei eBay können nur Bilddateien als Anhang übermittelt werden.\r\nNicht-Bild-Dateien werden als Link im Nachrichtentext angehängt.\r\n\r\nFolgende Dateien sind betroffen:\r\n- {list}{more}\r\n\r\nTrotzdem senden?";
            return MessageBox.Show(msg, "Bestätigung",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
        }

        /// <summary>
        /// Compares only the final extension in lower case: "photo.JPG" gives ".jpg" and true,
        /// "archive.tar.gz" gives ".gz" and false, and a name without an extension gives false.
        /// </summary>
        private bool IsImageExt(string fileName)
        {
            var ext = System.IO.Path.GetExtension(fileName);
            if (string.IsNullOrEmpty(ext)) return false;
            ext = ext.ToLowerInvariant();
            return ext == ".jpg" || ext == ".jpeg" || ext == ".png" || ext == ".gif" || ext == ".bmp" || ext == ".webp";
        }

        /// <summary>
        /// Creates the SendMessage command and its file list when missing, then reads every
        /// selected file completely into memory when it is picked. Files build up over repeated
        /// clicks, and the label shows the running total.
        /// </summary>
        private void btn_AddFile_Click(object sender, EventArgs e)
        {
            if (_request == null) return;

            if (_request.SendMessage == null)
                _request.SendMessage = new SendSupportMessageCommand { Files = new List<UploadFile>() };
            if (_request.SendMessage.Files == null)
                _request.SendMessage.Files = new List<UploadFile>();

            using (var ofd = new OpenFileDialog())
            {
                ofd.Title = "Dateien hinzufügen";
                ofd.Filter = "Alle Dateien (*.*)|*.*";
                ofd.Multiselect = true;

                if (ofd.ShowDialog(this) == DialogResult.OK)
                {
                    foreach (var path in ofd.FileNames)
                    {
                        // Only the file name without its folder is stored, next to the full byte
                        // content.
                        var uf = new UploadFile
                        {
                            FileName = System.IO.Path.GetFileName(path),
                            Content = System.IO.File.ReadAllBytes(path)
                        };
                        _request.SendMessage.Files.Add(uf);
                    }

                    // quick UI hint
                    lbl_attachments.Text = $"{_request.SendMessage.Files.Count} Anhänge";
                }
            }
        }

        /// <summary>
        /// The button is visible only for backMarket requests, and the tracking row is written only
        /// after the agent confirms.
        /// </summary>
        private void btn_closeBackMarketCase_Click(object sender, EventArgs e)
        {
            bool result = MessageBox.Show("Möchten Sie diesen Fall wirklich als geschlossen markieren?", "Fall schließen", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
            if (result)
            {
                // Close the ticket in the database
                SetBackMarketTicketClosed();
            }
        }

        /// <summary>
        /// Disposes the designer components before the base form releases its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. webBrowserEbay and dataGridViewChat sit at the same place, both hidden.
        /// The eBay info icon, the notes hint, the close-case button and dataGridView1 are also
        /// hidden, and the Syncfusion grids are added to the empty product, file and note tab pages
        /// at runtime.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(HandlingCustomerSupportRequest));
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.textBox_orderId = new TextBox();
            this.textBox_customerName = new TextBox();
            this.pictureBox_ebayOrderInfo = new PictureBox();
            this.lbl_customerName = new Label();
            this.lbl_OrderId = new Label();
            this.lbl_channel = new Label();
            this.tabPageNotes = new TabPage();
            this.dataGridView1 = new DataGridView();
            this.tabControl2 = new TabControl();
            this.tabPage2 = new TabPage();
            this.treeViewTemplates = new TreeView();
            this.tabControl_Actions = new TabControl();
            this.tabPageSendMessage = new TabPage();
            this.lbl_attachments = new Label();
            this.btn_AddFile = new Button();
            this.btn_SendMessage = new Button();
            this.textBox_message = new TextBox();
            this.tabPageReimbursement = new TabPage();
            this.tabPageActionsBuyBack = new TabPage();
            this.btn_problemsPackage = new Button();
            this.btn_PayBuyBackOrder = new Button();
            this.btn_OpenRepair = new Button();
            this.btn_findMyPhoneCheck = new Button();
            this.webBrowserEbay = new WebBrowser();
            this.dataGridViewChat = new DataGridView();
            this.tabControlProducts = new TabControl();
            this.tabPageProducts = new TabPage();
            this.tabControl4 = new TabControl();
            this.tabPageFiles = new TabPage();
            this.pictureBoxHintForNotes = new PictureBox();
            this.btn_closeBackMarketCase = new Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox_ebayOrderInfo)).BeginInit();
            this.tabPageNotes.SuspendLayout();
            ((ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.tabControl2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabControl_Actions.SuspendLayout();
            this.tabPageSendMessage.SuspendLayout();
            this.tabPageActionsBuyBack.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewChat)).BeginInit();
            this.tabControlProducts.SuspendLayout();
            this.tabControl4.SuspendLayout();
            ((ISupportInitialize)(this.pictureBoxHintForNotes)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPageNotes);
            this.tabControl1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl1.Location = new System.Drawing.Point(242, 152);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(374, 194);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.textBox_orderId);
            this.tabPage1.Controls.Add(this.textBox_customerName);
            this.tabPage1.Controls.Add(this.pictureBox_ebayOrderInfo);
            this.tabPage1.Controls.Add(this.lbl_customerName);
            this.tabPage1.Controls.Add(this.lbl_OrderId);
            this.tabPage1.Controls.Add(this.lbl_channel);
            this.tabPage1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabPage1.Location = new System.Drawing.Point(4, 33);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(366, 157);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Ticket Details";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // textBox_orderId
            // 
            this.textBox_orderId.Location = new System.Drawing.Point(166, 56);
            this.textBox_orderId.Name = "textBox_orderId";
            this.textBox_orderId.ReadOnly = true;
            this.textBox_orderId.Size = new System.Drawing.Size(190, 29);
            this.textBox_orderId.TabIndex = 11;
            // 
            // textBox_customerName
            // 
            this.textBox_customerName.Location = new System.Drawing.Point(95, 98);
            this.textBox_customerName.Name = "textBox_customerName";
            this.textBox_customerName.ReadOnly = true;
            this.textBox_customerName.Size = new System.Drawing.Size(261, 29);
            this.textBox_customerName.TabIndex = 10;
            // 
            // pictureBox_ebayOrderInfo
            // 
            this.pictureBox_ebayOrderInfo.Image = Resources._768px_Minimalist_info_Icon;
            this.pictureBox_ebayOrderInfo.Location = new System.Drawing.Point(137, 48);
            this.pictureBox_ebayOrderInfo.Name = "pictureBox_ebayOrderInfo";
            this.pictureBox_ebayOrderInfo.Size = new System.Drawing.Size(23, 20);
            this.pictureBox_ebayOrderInfo.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox_ebayOrderInfo.TabIndex = 5;
            this.pictureBox_ebayOrderInfo.TabStop = false;
            this.pictureBox_ebayOrderInfo.Visible = false;
            // 
            // lbl_customerName
            // 
            this.lbl_customerName.AutoSize = true;
            this.lbl_customerName.Location = new System.Drawing.Point(6, 101);
            this.lbl_customerName.Name = "lbl_customerName";
            this.lbl_customerName.Size = new System.Drawing.Size(66, 24);
            this.lbl_customerName.TabIndex = 2;
            this.lbl_customerName.Text = "Kunde";
            // 
            // lbl_OrderId
            // 
            this.lbl_OrderId.AutoSize = true;
            this.lbl_OrderId.Location = new System.Drawing.Point(6, 61);
            this.lbl_OrderId.Name = "lbl_OrderId";
            this.lbl_OrderId.Size = new System.Drawing.Size(136, 24);
            this.lbl_OrderId.TabIndex = 1;
            this.lbl_OrderId.Text = "Bestellnummer";
            // 
            // lbl_channel
            // 
            this.lbl_channel.AutoSize = true;
            this.lbl_channel.Location = new System.Drawing.Point(6, 24);
            this.lbl_channel.Name = "lbl_channel";
            this.lbl_channel.Size = new System.Drawing.Size(57, 24);
            this.lbl_channel.TabIndex = 0;
            this.lbl_channel.Text = "Kanal";
            // 
            // tabPageNotes
            // 
            this.tabPageNotes.Controls.Add(this.dataGridView1);
            this.tabPageNotes.Location = new System.Drawing.Point(4, 33);
            this.tabPageNotes.Name = "tabPageNotes";
            this.tabPageNotes.Size = new System.Drawing.Size(366, 157);
            this.tabPageNotes.TabIndex = 1;
            this.tabPageNotes.Text = "Gesprächsnotizen";
            this.tabPageNotes.UseVisualStyleBackColor = true;
            // 
            // dataGridView1
            // 
            this.dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Location = new System.Drawing.Point(6, 3);
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.Size = new System.Drawing.Size(354, 151);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.Visible = false;
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage2);
            this.tabControl2.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl2.Location = new System.Drawing.Point(242, 717);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(370, 288);
            this.tabControl2.TabIndex = 1;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.treeViewTemplates);
            this.tabPage2.Location = new System.Drawing.Point(4, 33);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(362, 251);
            this.tabPage2.TabIndex = 0;
            this.tabPage2.Text = "Templates";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // treeViewTemplates
            // 
            this.treeViewTemplates.Location = new System.Drawing.Point(6, 6);
            this.treeViewTemplates.Name = "treeViewTemplates";
            this.treeViewTemplates.Size = new System.Drawing.Size(350, 239);
            this.treeViewTemplates.TabIndex = 0;
            this.treeViewTemplates.AfterSelect += new TreeViewEventHandler(this.treeViewTemplates_AfterSelect);
            // 
            // tabControl_Actions
            // 
            this.tabControl_Actions.Controls.Add(this.tabPageSendMessage);
            this.tabControl_Actions.Controls.Add(this.tabPageReimbursement);
            this.tabControl_Actions.Controls.Add(this.tabPageActionsBuyBack);
            this.tabControl_Actions.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl_Actions.Location = new System.Drawing.Point(635, 750);
            this.tabControl_Actions.Name = "tabControl_Actions";
            this.tabControl_Actions.SelectedIndex = 0;
            this.tabControl_Actions.Size = new System.Drawing.Size(1143, 255);
            this.tabControl_Actions.TabIndex = 2;
            // 
            // tabPageSendMessage
            // 
            this.tabPageSendMessage.Controls.Add(this.btn_closeBackMarketCase);
            this.tabPageSendMessage.Controls.Add(this.lbl_attachments);
            this.tabPageSendMessage.Controls.Add(this.btn_AddFile);
            this.tabPageSendMessage.Controls.Add(this.btn_SendMessage);
            this.tabPageSendMessage.Controls.Add(this.textBox_message);
            this.tabPageSendMessage.Location = new System.Drawing.Point(4, 33);
            this.tabPageSendMessage.Name = "tabPageSendMessage";
            this.tabPageSendMessage.Padding = new Padding(3);
            this.tabPageSendMessage.Size = new System.Drawing.Size(1135, 218);
            this.tabPageSendMessage.TabIndex = 0;
            this.tabPageSendMessage.Text = "Nachricht verfassen";
            this.tabPageSendMessage.UseVisualStyleBackColor = true;
            // 
            // lbl_attachments
            // 
            this.lbl_attachments.AutoSize = true;
            this.lbl_attachments.Location = new System.Drawing.Point(718, 173);
            this.lbl_attachments.Name = "lbl_attachments";
            this.lbl_attachments.Size = new System.Drawing.Size(103, 24);
            this.lbl_attachments.TabIndex = 11;
            this.lbl_attachments.Text = "0 Anhänge";
            // 
            // btn_AddFile
            // 
            this.btn_AddFile.Location = new System.Drawing.Point(30, 169);
            this.btn_AddFile.Name = "btn_AddFile";
            this.btn_AddFile.Size = new System.Drawing.Size(218, 33);
            this.btn_AddFile.TabIndex = 10;
            this.btn_AddFile.Text = "Datei(en) anhängen";
            this.btn_AddFile.UseVisualStyleBackColor = true;
            this.btn_AddFile.Click += new EventHandler(this.btn_AddFile_Click);
            // 
            // btn_SendMessage
            // 
            this.btn_SendMessage.Location = new System.Drawing.Point(838, 169);
            this.btn_SendMessage.Name = "btn_SendMessage";
            this.btn_SendMessage.Size = new System.Drawing.Size(235, 33);
            this.btn_SendMessage.TabIndex = 1;
            this.btn_SendMessage.Text = "Absenden";
            this.btn_SendMessage.UseVisualStyleBackColor = true;
            this.btn_SendMessage.Click += new EventHandler(this.btn_SendMessage_Click);
            // 
            // textBox_message
            // 
            this.textBox_message.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.textBox_message.Location = new System.Drawing.Point(30, 16);
            this.textBox_message.Multiline = true;
            this.textBox_message.Name = "textBox_message";
            this.textBox_message.Size = new System.Drawing.Size(1043, 137);
            this.textBox_message.TabIndex = 0;
            // 
            // tabPageReimbursement
            // 
            this.tabPageReimbursement.Location = new System.Drawing.Point(4, 33);
            this.tabPageReimbursement.Name = "tabPageReimbursement";
            this.tabPageReimbursement.Padding = new Padding(3);
            this.tabPageReimbursement.Size = new System.Drawing.Size(1135, 218);
            this.tabPageReimbursement.TabIndex = 1;
            this.tabPageReimbursement.Text = "Erstattung";
            this.tabPageReimbursement.UseVisualStyleBackColor = true;
            // 
            // tabPageActionsBuyBack
            // 
            this.tabPageActionsBuyBack.Controls.Add(this.btn_problemsPackage);
            this.tabPageActionsBuyBack.Controls.Add(this.btn_PayBuyBackOrder);
            this.tabPageActionsBuyBack.Controls.Add(this.btn_OpenRepair);
            this.tabPageActionsBuyBack.Controls.Add(this.btn_findMyPhoneCheck);
            this.tabPageActionsBuyBack.Location = new System.Drawing.Point(4, 33);
            this.tabPageActionsBuyBack.Name = "tabPageActionsBuyBack";
            this.tabPageActionsBuyBack.Size = new System.Drawing.Size(1135, 218);
            this.tabPageActionsBuyBack.TabIndex = 2;
            this.tabPageActionsBuyBack.Text = "Aktionen für BuyBack";
            this.tabPageActionsBuyBack.UseVisualStyleBackColor = true;
            // 
            // btn_problemsPackage
            // 
            this.btn_problemsPackage.Location = new System.Drawing.Point(385, 103);
            this.btn_problemsPackage.Name = "btn_problemsPackage";
            this.btn_problemsPackage.Size = new System.Drawing.Size(289, 40);
            this.btn_problemsPackage.TabIndex = 8;
            this.btn_problemsPackage.Text = "Probleme mit dem Paket";
            this.btn_problemsPackage.UseVisualStyleBackColor = true;
            // 
            // btn_PayBuyBackOrder
            // 
            this.btn_PayBuyBackOrder.Location = new System.Drawing.Point(45, 103);
            this.btn_PayBuyBackOrder.Name = "btn_PayBuyBackOrder";
            this.btn_PayBuyBackOrder.Size = new System.Drawing.Size(289, 40);
            this.btn_PayBuyBackOrder.TabIndex = 7;
            this.btn_PayBuyBackOrder.Text = "Bestellung bezahlen";
            this.btn_PayBuyBackOrder.UseVisualStyleBackColor = true;
            this.btn_PayBuyBackOrder.Click += new EventHandler(this.btn_PayBuyBackOrder_Click_1);
            // 
            // btn_OpenRepair
            // 
            this.btn_OpenRepair.Location = new System.Drawing.Point(385, 27);
            this.btn_OpenRepair.Name = "btn_OpenRepair";
            this.btn_OpenRepair.Size = new System.Drawing.Size(289, 40);
            this.btn_OpenRepair.TabIndex = 6;
            this.btn_OpenRepair.Text = "Reparaturauftrag öffnen";
            this.btn_OpenRepair.UseVisualStyleBackColor = true;
            this.btn_OpenRepair.Click += new EventHandler(this.btn_OpenRepair_Click_1);
            // 
            // btn_findMyPhoneCheck
            // 
            this.btn_findMyPhoneCheck.Location = new System.Drawing.Point(45, 27);
            this.btn_findMyPhoneCheck.Name = "btn_findMyPhoneCheck";
            this.btn_findMyPhoneCheck.Size = new System.Drawing.Size(289, 40);
            this.btn_findMyPhoneCheck.TabIndex = 5;
            this.btn_findMyPhoneCheck.Text = "Find My Phone Check";
            this.btn_findMyPhoneCheck.UseVisualStyleBackColor = true;
            this.btn_findMyPhoneCheck.Click += new EventHandler(this.btn_findMyPhoneCheck_Click_1);
            // 
            // webBrowserEbay
            // 
            this.webBrowserEbay.Location = new System.Drawing.Point(635, 152);
            this.webBrowserEbay.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowserEbay.Name = "webBrowserEbay";
            this.webBrowserEbay.Size = new System.Drawing.Size(1143, 578);
            this.webBrowserEbay.TabIndex = 3;
            this.webBrowserEbay.Visible = false;
            // 
            // dataGridViewChat
            // 
            this.dataGridViewChat.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewChat.Location = new System.Drawing.Point(635, 152);
            this.dataGridViewChat.Name = "dataGridViewChat";
            this.dataGridViewChat.Size = new System.Drawing.Size(1143, 578);
            this.dataGridViewChat.TabIndex = 4;
            this.dataGridViewChat.Visible = false;
            // 
            // tabControlProducts
            // 
            this.tabControlProducts.Controls.Add(this.tabPageProducts);
            this.tabControlProducts.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControlProducts.Location = new System.Drawing.Point(242, 365);
            this.tabControlProducts.Name = "tabControlProducts";
            this.tabControlProducts.SelectedIndex = 0;
            this.tabControlProducts.Size = new System.Drawing.Size(374, 153);
            this.tabControlProducts.TabIndex = 5;
            // 
            // tabPageProducts
            // 
            this.tabPageProducts.Location = new System.Drawing.Point(4, 33);
            this.tabPageProducts.Name = "tabPageProducts";
            this.tabPageProducts.Padding = new Padding(3);
            this.tabPageProducts.Size = new System.Drawing.Size(366, 116);
            this.tabPageProducts.TabIndex = 0;
            this.tabPageProducts.Text = "Produkte";
            this.tabPageProducts.UseVisualStyleBackColor = true;
            // 
            // tabControl4
            // 
            this.tabControl4.Controls.Add(this.tabPageFiles);
            this.tabControl4.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabControl4.Location = new System.Drawing.Point(242, 531);
            this.tabControl4.Name = "tabControl4";
            this.tabControl4.SelectedIndex = 0;
            this.tabControl4.Size = new System.Drawing.Size(374, 164);
            this.tabControl4.TabIndex = 6;
            // 
            // tabPageFiles
            // 
            this.tabPageFiles.Location = new System.Drawing.Point(4, 33);
            this.tabPageFiles.Name = "tabPageFiles";
            this.tabPageFiles.Padding = new Padding(3);
            this.tabPageFiles.Size = new System.Drawing.Size(366, 127);
            this.tabPageFiles.TabIndex = 0;
            this.tabPageFiles.Text = "Anhänge";
            this.tabPageFiles.UseVisualStyleBackColor = true;
            // 
            // pictureBoxHintForNotes
            // 
            this.pictureBoxHintForNotes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBoxHintForNotes.BackgroundImage")));
            this.pictureBoxHintForNotes.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxHintForNotes.Image")));
            this.pictureBoxHintForNotes.Location = new System.Drawing.Point(522, 113);
            this.pictureBoxHintForNotes.Name = "pictureBoxHintForNotes";
            this.pictureBoxHintForNotes.Size = new System.Drawing.Size(46, 48);
            this.pictureBoxHintForNotes.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBoxHintForNotes.TabIndex = 7;
            this.pictureBoxHintForNotes.TabStop = false;
            this.pictureBoxHintForNotes.Visible = false;
            // 
            // btn_closeBackMarketCase
            // 
            this.btn_closeBackMarketCase.Location = new System.Drawing.Point(268, 169);
            this.btn_closeBackMarketCase.Name = "btn_closeBackMarketCase";
            this.btn_closeBackMarketCase.Size = new System.Drawing.Size(332, 33);
            this.btn_closeBackMarketCase.TabIndex = 12;
            this.btn_closeBackMarketCase.Text = "Fall als abgeschlossen markieren";
            this.btn_closeBackMarketCase.UseVisualStyleBackColor = true;
            this.btn_closeBackMarketCase.Click += new EventHandler(this.btn_closeBackMarketCase_Click);
            // 
            // HandlingCustomerSupportRequest
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackgroundImage = Resources.main_menu;
            this.ClientSize = new System.Drawing.Size(1904, 1021);
            this.Controls.Add(this.pictureBoxHintForNotes);
            this.Controls.Add(this.tabControl4);
            this.Controls.Add(this.tabControlProducts);
            this.Controls.Add(this.dataGridViewChat);
            this.Controls.Add(this.webBrowserEbay);
            this.Controls.Add(this.tabControl_Actions);
            this.Controls.Add(this.tabControl2);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "HandlingCustomerSupportRequest";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Kundensupport Anfrage bearbeiten";
            this.Load += new EventHandler(this.HandlingCustomerSupportRequest_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            ((ISupportInitialize)(this.pictureBox_ebayOrderInfo)).EndInit();
            this.tabPageNotes.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridView1)).EndInit();
            this.tabControl2.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabControl_Actions.ResumeLayout(false);
            this.tabPageSendMessage.ResumeLayout(false);
            this.tabPageSendMessage.PerformLayout();
            this.tabPageActionsBuyBack.ResumeLayout(false);
            ((ISupportInitialize)(this.dataGridViewChat)).EndInit();
            this.tabControlProducts.ResumeLayout(false);
            this.tabControl4.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBoxHintForNotes)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
