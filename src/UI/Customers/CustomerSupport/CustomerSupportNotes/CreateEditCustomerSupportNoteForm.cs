/*
 * Creates a support note or edits an existing one, and requires each saved note to be linked to an
 * order. The constructor only builds the services; the Load handler fills the fields from the
 * stored note and allows editing only when the current user is its author. The link lives in
 * _linkedOrderId and is set in two ways: by checking a typed order id against the own database and
 * then BuyBack, or by picking a result from the search combo. EnsureOrderIdAutocomplete builds one
 * shared index for both the order-id autocomplete and the search, and caches it until the BuyBack
 * checkbox changes.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.Models.CustomerSupport;
using EigenbelegToolAlpha.Services;
using EigenbelegToolAlpha.Services.ModelServices;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.UI.Customers.CustomerSupport.CustomerSupportNotes
{
    public partial class CreateEditCustomerSupportNoteForm : Form
    {
        private readonly CustomerSupportNoteService _customerSupportNoteService;
        private readonly BackMarketAPIHandler _backMarketAPIHandler;
        private readonly EigenbelegToolAlpha.Services.OrderService _orderService;
        /// <summary>
        /// Both services are built on this one DBManager instance.
        /// </summary>
        private readonly DBManager dbManager;

        private readonly int _noteId;
        private CustomerSupportNote _note;
        /// <summary>
        /// Only this value is written to the note's OrderId on save, so typing an id into tbOrderId
        /// without checking it links nothing.
        /// </summary>
        private string _linkedOrderId; // neue Verknüpfung
        /// <summary>
        /// Set to true once _searchIndex and the autocomplete source are built, and reset by the
        /// BuyBack checkbox so the next call rebuilds them.
        /// </summary>
        private bool _orderIdAcLoaded;
        /// <summary>
        /// Holds each id only once, compared case-insensitively; own database orders are added
        /// before BuyBack orders, so they win on a duplicate.
        /// </summary>
        private List<OrderComboItem> _searchIndex; // OrderId/Kundenname

        /// <summary>
        /// A noteId of zero or less opens an empty form for a new note; no data is read until the
        /// Load event.
        /// </summary>
        public CreateEditCustomerSupportNoteForm(int noteId)
        {
            new NavBar(this);
            new UIHelper(this);

            InitializeComponent();

            dbManager = new DBManager();
            _backMarketAPIHandler = new BackMarketAPIHandler(false);
            _customerSupportNoteService = new CustomerSupportNoteService(dbManager);
            _orderService = new OrderService(dbManager);

            _noteId = noteId;
            _linkedOrderId = string.Empty;
            _searchIndex = new List<OrderComboItem>();
            _orderIdAcLoaded = false;
        }

        private void CreateEditCustomerSupportNoteForm_Load(object sender, EventArgs e)
        {
            // Autor wird automatisch gesetzt (nicht editierbar)
            textBox_author.Text = UserFileManagement.CurrentUser;

            // Bestehende Notiz laden (wenn NoteId > 0)
            LoadNote();

            // Wenn Note vorhanden: Autor aus der Notiz anzeigen und Berechtigung prüfen
            if (_note != null)
            {
                textBox_author.Text = _note.Author;
                // Carrying the stored link over lets an existing note be saved again without
                // linking it anew.
                _linkedOrderId = _note.OrderId ?? string.Empty;

                UpdateLinkedOrderUi(_linkedOrderId);

                // Nulls are compared as empty strings and letter case is ignored, so "ADMIN" and
                // "admin" count as the same author.
                bool isAuthor = string.Equals(
                    _note.Author ?? "",
                    UserFileManagement.CurrentUser ?? "",
                    StringComparison.OrdinalIgnoreCase);

                SetReadOnly(!isAuthor);
            }
            else
            {
                // Neue Notiz: erlauben, solange UI im Insert-Modus bleibt
                SetReadOnly(false);

                // Autor bleibt read-only
                textBox_author.ReadOnly = true;
            }
        }

        /// <summary>
        /// Only the order id box and the note text are locked; search, the combo and the check
        /// buttons stay usable.
        /// </summary>
        private void SetReadOnly(bool readOnly)
        {
            // Browse
            tbOrderId.ReadOnly = readOnly;

            // Editierfelder
            textBox_note.ReadOnly = readOnly;

            // Autor nie editierbar
            textBox_author.ReadOnly = true;

            // Optional: Speichern deaktivieren, falls nicht editierbar
            btn_SaveChanges.Enabled = !readOnly;
        }

        private void LoadNote()
        {
            // A new note leaves _note null, which Load and the save handler treat as insert mode.
            if (_noteId <= 0)
                return;

            _note = _customerSupportNoteService.GetNoteById(_noteId);

            // An id with no stored note also leaves _note null, so the form then behaves as for a
            // new note.
            if (_note == null)
                return;

            tbOrderId.Text = _note.OrderId ?? string.Empty;
            textBox_note.Text = _note.Text ?? string.Empty;
        }

        private void btn_SaveChanges_Click_1(object sender, EventArgs e)
        {
            // Wenn bestehende Notiz: nur Autor darf speichern
            if (_note != null)
            {
                // The linking handlers enable the save button again whatever the author, so
                // authorship must be checked here as well.
                bool isAuthor = string.Equals(
                    _note.Author ?? "",
                    UserFileManagement.CurrentUser ?? "",
                    StringComparison.OrdinalIgnoreCase);

                if (!isAuthor)
                {
                    MessageBox.Show("Du kannst diese Notiz nicht bearbeiten, da du nicht der Autor bist.",
                        "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
            }

            // Wenn neue Notiz: _note muss initialisiert sein -> hier initialisieren
            if (_note == null)
                _note = new CustomerSupportNote { Author = UserFileManagement.CurrentUser };

            // The trimmed text is what gets stored.
            string text = (textBox_note.Text ?? string.Empty).Trim();

            if (string.IsNullOrWhiteSpace(text))
            {
                MessageBox.Show("Notiz darf nicht leer sein.",
                    "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Wenn keine Verknüpfung gesetzt ist: nicht speichern (OrderId darf nicht leer sein)
            if (string.IsNullOrWhiteSpace(_linkedOrderId))
            {
                MessageBox.Show("Bitte zuerst eine Bestellung verknüpfen.",
                    "Hinweis", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            _note.OrderId = _linkedOrderId;
            _note.Text = text;

            // Insert oder Update
            if (_note.Id == 0)
            {
                // An Id of 0 means the note was never inserted; CreatedAt and Author are set only
                // here, so an update keeps the original creator and time.
                _note.CreatedAt = DateTime.Now;
                _note.Author = UserFileManagement.CurrentUser;

                _customerSupportNoteService.AddNote(_note);
            }
            else
            {
                _customerSupportNoteService.UpdateNote(_note);
            }

            MessageBox.Show("Notiz gespeichert.",
                "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Tells a caller that opened the form with ShowDialog that a note was saved.
            DialogResult = DialogResult.OK;
            Close();
        }

        private void checkBox_buyBack_CheckedChanged(object sender, EventArgs e)
        {
            // Clearing the flag and the old suggestions forces an immediate rebuild, so unchecking
            // the box removes the BuyBack ids again.
            _orderIdAcLoaded = false;
            tbOrderId.AutoCompleteCustomSource = new AutoCompleteStringCollection();
            EnsureOrderIdAutocomplete();
        }

        private void EnsureOrderIdAutocomplete()
        {
            if (_orderIdAcLoaded)
                return;

            // 1) Orders (eigene DB)
            _searchIndex.Clear();

            // A null result counts as no orders, and orders with a blank OrderId are left out of
            // the index.
            foreach (var o in (_orderService.GetAllOrdersNew() ?? new List<EigenbelegToolAlpha.Objects.Order>())
                .Where(o => !string.IsNullOrWhiteSpace(o.OrderId)))
            {
                // DateTime.MinValue stands for no ship date and is shown as "-"; the display reads
                // id | date | channel | customer.
                string dateStr = o.DateShipped != DateTime.MinValue
                    ? o.DateShipped.ToString("dd.MM.yyyy")
                    : "-";

                string display = o.OrderId + " | " + dateStr + " | " + o.SalesChannel + " | " + o.CustomerName;

                _searchIndex.Add(new OrderComboItem
                {
                    OrderId = o.OrderId.Trim(),
                    Display = display,
                    CustomerName = o.CustomerName ?? string.Empty
                });
            }

            // 2) BuyBack (nur wenn Checkbox aktiv)
            if (checkBox_buyBack.Checked)
            {
                // Only BuyBack orders from the last two months, counted from the current UTC time,
                // are fetched; this API call is the wait the checkbox text warns about.
                DateTime now = DateTime.UtcNow;
                DateTime start = now.AddMonths(-2);

                var buyBackOrders = _backMarketAPIHandler
                    .GetBuyBackOrders(start, null) ?? new List<EigenbelegToolAlpha.Objects.BuyBackOrder>();

                foreach (var o in buyBackOrders.Where(o => !string.IsNullOrWhiteSpace(o.OrderPublicId)))
                {
                    string dateStr = (o.CreationDate != default(DateTime))
                        ? o.CreationDate.ToString("dd.MM.yyyy")
                        : "-";

                    // A missing customer gives an empty name, and Trim removes the stray space
                    // when only one name part is set.
                    string customerName = ((o.Customer != null)
                        ? (o.Customer.FirstName + " " + o.Customer.LastName)
                        : string.Empty).Trim();

                    string display = o.OrderPublicId + " | " + dateStr + " | BuyBack | " + customerName;

                    _searchIndex.Add(new OrderComboItem
                    {
                        OrderId = o.OrderPublicId.Trim(),
                        Display = display,
                        CustomerName = customerName
                    });
                }
            }

            // Duplikate gleicher OrderId vermeiden
            _searchIndex = _searchIndex
                .GroupBy(x => x.OrderId, StringComparer.OrdinalIgnoreCase)
                .Select(g => g.First())
                .ToList();

            // AutoComplete-Quelle (nur OrderId)
            var source = new AutoCompleteStringCollection();
            // The autocomplete offers order ids only; finding by customer name goes through the
            // search button.
            source.AddRange(_searchIndex.Select(i => i.OrderId).ToArray());

            tbOrderId.AutoCompleteMode = AutoCompleteMode.SuggestAppend;
            tbOrderId.AutoCompleteSource = AutoCompleteSource.CustomSource;
            tbOrderId.AutoCompleteCustomSource = source;

            _orderIdAcLoaded = true;
        }

        /// <summary>
        /// The index is built on the first click into the box, not when the form opens.
        /// </summary>
        private void tbOrderId_Click(object sender, EventArgs e)
        {
            EnsureOrderIdAutocomplete();
        }

        private void tbOrderId_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter checks the id only while the order-id option is selected.
            if (e.KeyCode == Keys.Return && rbOrderId.Checked)
                ValidateOrderId();
        }

        private void ValidateOrderId()
        {
            string orderId = tbOrderId.Text.Trim();

            if (string.IsNullOrWhiteSpace(orderId))
                return;

            // 1) OrderService
            var o = _orderService.GetOrderByOrderId(orderId);

            // The own database is asked first, and the id is linked as that record spells it, not
            // as it was typed.
            if (o != null)
            {
                lblOrderValid.Text = "OK";
                lblOrderValid.ForeColor = System.Drawing.Color.SeaGreen;

                _linkedOrderId = o.OrderId;

                UpdateLinkedOrderUi(_linkedOrderId);
                btn_SaveChanges.Enabled = true;
                return;
            }

            // 2) BuyBack
            var buyBackOrder = _backMarketAPIHandler.GetBuyBackOrder(tbOrderId.Text);

            // Reached only when the own database has no match, so each check of an unknown id also
            // queries BuyBack.
            if (buyBackOrder != null)
            {
                lblOrderValid.Text = "OK (BuyBack)";
                lblOrderValid.ForeColor = System.Drawing.Color.SeaGreen;

                _linkedOrderId = orderId;

                UpdateLinkedOrderUi(_linkedOrderId);
                btn_SaveChanges.Enabled = true;
                return;
            }

            // An unknown id leaves the previous link and the save button state as they were.
            lblOrderValid.Text = "Unbekannt";
            lblOrderValid.ForeColor = System.Drawing.Color.IndianRed;
        }

        private void cbOrders_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // SelectedValue is the item's OrderId because btnFindOrders sets ValueMember to it.
            string selectedOrderId = (cbOrders.SelectedValue ?? "").ToString();

            if (!string.IsNullOrWhiteSpace(selectedOrderId))
            {
                _linkedOrderId = selectedOrderId;
                UpdateLinkedOrderUi(_linkedOrderId);
                btn_SaveChanges.Enabled = true;
            }
        }

        private void UpdateLinkedOrderUi(string orderId)
        {
            lblLinkedOrder.Text = string.IsNullOrWhiteSpace(orderId)
                ? "Verknüpft mit: -"
                : "Verknüpft mit: " + orderId;
        }

        /// <summary>
        /// With the customer-name option selected this button does nothing.
        /// </summary>
        private void btnCheckOrder_Click_1(object sender, EventArgs e)
        {
            if (rbOrderId.Checked)
                ValidateOrderId();
        }

        private void btnFindOrders_Click(object sender, EventArgs e)
        {
            // The null-conditional keeps a null Text from throwing; a blank query is ignored.
            string q = tbSearch.Text?.Trim();
            if (string.IsNullOrWhiteSpace(q)) return;

            if (!_orderIdAcLoaded)
                EnsureOrderIdAutocomplete();

            // Matches any item whose id or customer name contains the query, ignoring case, so
            // "123" finds id "A1234"; results are sorted by id.
            var matches = _searchIndex
                .Where(i =>
                    (!string.IsNullOrWhiteSpace(i.OrderId) && i.OrderId.IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0) ||
                    (!string.IsNullOrWhiteSpace(i.CustomerName) && i.CustomerName.IndexOf(q, StringComparison.OrdinalIgnoreCase) >= 0)
                )
                .OrderBy(i => i.OrderId, StringComparer.OrdinalIgnoreCase)
                .ToList();

            if (matches.Count == 0)
            {
                MessageBox.Show("Keine passenden Bestellungen gefunden.");
                return;
            }

            // DisplayMember and ValueMember are set before DataSource so the new binding uses
            // them, and the dropdown then opens to show the matches.
            cbOrders.DisplayMember = "Display";
            cbOrders.ValueMember = "OrderId";
            cbOrders.DataSource = matches;

            cbOrders.DroppedDown = true;
        }

        /// <summary>
        /// One entry of the search index and one row in the order combo.
        /// </summary>
        private sealed class OrderComboItem
        {
            public string OrderId { get; set; }
            public string Display { get; set; }
            public string CustomerName { get; set; }
        }
    }
}
