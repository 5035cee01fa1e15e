/*
 * Fetches the open support requests of one sales channel from that channel's API and turns each
 * into a CustomerSupportRequest with chat history, order lines and attachments. The combo box
 * decides which of four loaders GetOpenRequests calls. LoadRequests stores the result in _requests
 * and binds a summary projection to a read-only grid in the same order. Opening a row steps
 * forward through _requests while the handling dialog returns Retry, and every open ends by
 * loading the channel again.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.Ebay;
using EigenbelegToolAlpha.ConstsAndEnums;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services.ModelServices;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.UI.Customers.CustomerSupport
{
    /// <summary>
    /// The support inbox: the open requests of each channel (Back Market buy-back messages awaiting a reply,
    /// Back Market care folders not closed, Kaufland tickets awaiting the merchant, unanswered eBay questions),
    /// each opened in HandlingCustomerSupportRequest. "Weiter zur nächsten Anfrage" there (DialogResult.Retry)
    /// opens the next one.
    /// </summary>
    public class CustomerSupportInbox : Form
    {
        /// <summary>
        /// These strings become the combo box items in this order, so "BuyBack" is preselected;
        /// GetOpenRequests matches the same strings, and a channel added here without a branch
        /// there loads an empty list.
        /// </summary>
        public static readonly string[] Channels = { "BuyBack", SalesChannel.backMarket, SalesChannel.kaufland, SalesChannel.ebay };

        private ComboBox comboBox_channel;
        private Button btn_load;
        private Button btn_open;
        private DataGridView dataGridView_requests;
        /// <summary>
        /// The grid is bound to a projection of this list in the same order, so a grid row index is
        /// used directly as an index into it.
        /// </summary>
        private List<CustomerSupportRequest> _requests = new List<CustomerSupportRequest>();

        public CustomerSupportInbox()
        {
            Text = "Kundensupport Anfragen";
            ClientSize = new Size(1500, 800);
            StartPosition = FormStartPosition.CenterScreen;
            comboBox_channel = new ComboBox { Location = new Point(250, 20), Size = new Size(200, 24), DropDownStyle = ComboBoxStyle.DropDownList };
            comboBox_channel.Items.AddRange(Channels);
            comboBox_channel.SelectedIndex = 0;
            btn_load = new Button { Text = "Anfragen laden", Location = new Point(470, 18), Size = new Size(180, 28) };
            btn_load.Click += (s, e) => LoadRequests();
            btn_open = new Button { Text = "Anfrage bearbeiten", Location = new Point(670, 18), Size = new Size(180, 28) };
            // With no current row the index is -1, so OpenRequest skips its loop and only reloads;
            // a header double-click (RowIndex -1) behaves the same way.
            btn_open.Click += (s, e) => OpenRequest(dataGridView_requests.CurrentRow?.Index ?? -1);
            dataGridView_requests = new DataGridView
            {
                Location = new Point(250, 60), Size = new Size(1230, 720), ReadOnly = true, AllowUserToAddRows = false,
                SelectionMode = DataGridViewSelectionMode.FullRowSelect, AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
            };
            dataGridView_requests.CellDoubleClick += (s, e) => OpenRequest(e.RowIndex);
            Controls.AddRange(new Control[] { comboBox_channel, btn_load, btn_open, dataGridView_requests });
            new NavBar(this);
        }

        /// <summary>
        /// Runs only on a button click or after a request dialog, so the grid stays empty until the
        /// first load.
        /// </summary>
        private void LoadRequests()
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // An exception from any API call of the loader ends the whole load, so no partial
                // list is shown.
                _requests = GetOpenRequests(comboBox_channel.SelectedItem.ToString());
            }
            catch (Exception ex)
            {
                // Emptying the list keeps rows from an earlier load from being opened after a
                // failure.
                _requests = new List<CustomerSupportRequest>();
                MessageBox.Show("Die Anfragen konnten nicht geladen werden:\n" + ex.Message);
            }
            Cursor = Cursors.Default;
            // Only the first order line's title is shown, and the last-message column holds the
            // newest chat date, which is empty without a chat history.
            dataGridView_requests.DataSource = _requests.Select(r => new
            {
                Kanal = r.Channel,
                Bestellnummer = r.OrderId,
                Kunde = r.CustomerName,
                Produkt = r.Orderlines?.FirstOrDefault()?.ProductTitle,
                LetzteNachricht = r.ChatHistory?.OrderBy(c => c.Date).LastOrDefault()?.Date.ToString("dd.MM.yyyy HH:mm"),
            }).ToList();
        }

        /// <summary>Opens the request of that row; Retry opens the next row, then the list is loaded again.</summary>
        private void OpenRequest(int index)
        {
            // The list stays the snapshot of the last load until the loop ends. With five rows,
            // opening row 3 and choosing Retry twice shows rows 3 and 4, and index 5 then ends the
            // loop.
            while (index >= 0 && index < _requests.Count)
            {
                DialogResult result;
                using (var form = new HandlingCustomerSupportRequest(_requests[index]))
                    result = form.ShowDialog(this);
                if (result != DialogResult.Retry)
                    break;
                index++;
            }
            // This runs after every open, even for an out-of-range index, so the grid shows what
            // the API reports as open after the dialogs.
            LoadRequests();
        }

        /// <summary>The open requests of one channel, with their chat, order lines and attachments.</summary>
        public List<CustomerSupportRequest> GetOpenRequests(string channel)
        {
            // Names are compared exactly and case-sensitively; an unknown name gives an empty
            // list.
            if (channel == "BuyBack")
                return GetBuyBackRequests();
            if (channel == SalesChannel.backMarket)
                return GetCareFolderRequests();
            if (channel == SalesChannel.kaufland)
                return GetKauflandRequests();
            if (channel == SalesChannel.ebay)
                return GetEbayRequests();
            return new List<CustomerSupportRequest>();
        }

        private List<CustomerSupportRequest> GetBuyBackRequests()
        {
            var handler = new BackMarketAPIHandler(false);
            // A null API result counts as no orders, and each order costs one more call for its
            // messages.
            return (handler.GetBuyBackOrderPendingReply() ?? new List<BuyBackOrder>()).Select(order =>
            {
                var messages = handler.GetMessagesForBuyBackOrder(order.OrderPublicId) ?? new List<Objects.BackMarketAPI.BuyBackMessage>();
                // Dates are parsed with the invariant culture and adjusted to UTC. A missing or
                // unparsable date becomes DateTime.MinValue, so that message sorts first.
                DateTime Parse(string date) => DateTime.TryParse(date, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out DateTime d) ? d : DateTime.MinValue;
                // The public order id serves as both OrderId and TicketIdAPI. Trim drops the space
                // when a name part is missing. Each attachment string is the link and, through
                // GetFileName, the name, and it carries its message's date.
                return new CustomerSupportRequest
                {
                    Channel = "BuyBack",
                    OrderId = order.OrderPublicId,
                    TicketIdAPI = order.OrderPublicId,
                    CustomerName = $"{order.Customer?.FirstName} {order.Customer?.LastName}".Trim(),
                    Orderlines = new List<CustomerSupportRequestOrderline> { new CustomerSupportRequestOrderline { OrderlineId = order.Listing?.Sku, ProductTitle = order.Listing?.Title } },
                    ChatHistory = messages.Select(m => new ChatEntry { Author = m.Author, Body = m.Body, Date = Parse(m.Date), Attachments = m.Attachments }).ToList(),
                    Attachments = messages.SelectMany(m => (m.Attachments ?? new List<string>()).Select(a => new Attachment { Name = System.IO.Path.GetFileName(a), Link = a, Date = Parse(m.Date) })).ToList(),
                };
            }).ToList();
        }

        /// <summary>Care folders without a closing date; one closed here by hand stays hidden until a newer message comes.</summary>
        private List<CustomerSupportRequest> GetCareFolderRequests()
        {
            var handler = new BackMarketAPIHandler(false);
            // Manual closings are read once from the database and checked against every folder.
            var closed = new BackMarketSupportCaseTrackingService(new DBManager()).GetAllTrackingsList();
            var requests = new List<CustomerSupportRequest>();
            foreach (var folder in handler.GetBackMarketCareFolders().Where(f => f.DateClosed == null))
            {
                var detail = handler.GetCareFolderDetail(folder.Id);
                // The id stays null when the detail has no order line or order.
                string orderId = detail.Orderline?.Order?.OrderId.ToString();
                // A tracking for this id hides the folder if it was closed at or after the last
                // message time, or the creation time when there is none, taken as local time.
                // Closing at 10:00 hides a folder last written at 09:30; a message at 10:15 shows
                // it again.
                if (closed.Any(t => t.OrderlineId == orderId && t.ClosedManuallyAt >= (folder.DateLastMessage ?? folder.DateCreation ?? DateTime.MinValue).ToLocalTime()))
                    continue;
                var messages = detail.Messages ?? new List<APIHandler.BackMarket.Models.BackMarketMessage>();
                // Chat authors are the message kind, and each attachment keeps its own
                // DateCreated.
                requests.Add(new CustomerSupportRequest
                {
                    Channel = SalesChannel.backMarket,
                    OrderId = orderId,
                    TicketIdAPI = detail.Id.ToString(),
                    CustomerName = $"{detail.Client?.FirstName} {detail.Client?.LastName}".Trim(),
                    Orderlines = new List<CustomerSupportRequestOrderline> { new CustomerSupportRequestOrderline { OrderlineId = detail.Orderline?.Id.ToString(), ProductTitle = detail.Orderline?.Snapshot?.Product?.Name } },
                    ChatHistory = messages.Select(m => new ChatEntry { Author = m.Kind, Body = m.Message, Date = m.DateCreation, Attachments = (m.Attachments ?? new List<APIHandler.BackMarket.Models.BackMarketAttachment>()).Select(a => a.Url).ToList() }).ToList(),
                    Attachments = messages.SelectMany(m => m.Attachments ?? new List<APIHandler.BackMarket.Models.BackMarketAttachment>()).Select(a => new Attachment { Name = System.IO.Path.GetFileName(a.Url), Link = a.Url, Date = a.DateCreated }).ToList(),
                });
            }
            return requests;
        }

        /// <summary>
        /// Every order unit becomes an order line, but OrderId comes from the first unit only. The
        /// name comes from the first message in the buyer role, or is null if there is none.
        /// </summary>
        private List<CustomerSupportRequest> GetKauflandRequests()
        {
            var handler = new KauflandAPIHandler();
            // Only merchant_action_required tickets are fetched; each one costs a detail call, and
            // null details are dropped.
            return handler.GetKauflandTickets(new List<string> { "merchant_action_required" }).Select(ticket => handler.GetKauflandTicketDetail(ticket.TicketId)).Where(t => t != null).Select(ticket => new CustomerSupportRequest
            {
                Channel = SalesChannel.kaufland,
                OrderId = ticket.OrderUnits?.FirstOrDefault()?.IdOrder,
                TicketIdAPI = ticket.TicketId,
                CustomerName = ticket.Messages?.FirstOrDefault(m => m.Author?.Role == "buyer")?.Author?.Name,
                Orderlines = (ticket.OrderUnits ?? new List<APIHandler.Kaufland.Models.KauflandOrderUnit>()).Select(u => new CustomerSupportRequestOrderline { OrderlineId = u.IdOrderUnit.ToString(), ProductTitle = u.Product?.Title }).ToList(),
                ChatHistory = (ticket.Messages ?? new List<APIHandler.Kaufland.Models.KauflandTicketMessage>()).Select(m => new ChatEntry { Author = m.Author?.Name, Body = m.Text, Date = m.CreatedAt }).ToList(),
                Attachments = (ticket.Files ?? new List<APIHandler.Kaufland.Models.KauflandTicketFile>()).Select(f => new Attachment { Name = f.Filename, Link = f.Uri, Date = f.CreatedAt }).ToList(),
            }).ToList();
        }

        /// <summary>One request per unanswered question; the chat is the question's HTML body (shown in the browser view).</summary>
        private List<CustomerSupportRequest> GetEbayRequests()
        {
            // A null response or null arrays count as empty, and exchanges without a question are
            // skipped.
            var response = new EbayApiHandler().GetMemberMessages();
            // The item id fills OrderId and the single order line, and the chat holds only the
            // question, with no attachments.
            return (response?.MemberMessages ?? new APIHandler.Ebay.Responses.EbayMemberMessage[0])
                .SelectMany(m => m.Exchanges ?? new APIHandler.Ebay.Responses.EbayMemberMessageExchange[0])
                .Where(x => x.Question != null)
                .Select(x => new CustomerSupportRequest
                {
                    Channel = SalesChannel.ebay,
                    OrderId = x.Item?.ItemID,
                    TicketIdAPI = x.Question.MessageID,
                    CustomerName = x.Question.SenderID,
                    Orderlines = new List<CustomerSupportRequestOrderline> { new CustomerSupportRequestOrderline { OrderlineId = x.Item?.ItemID, ProductTitle = x.Item?.Title } },
                    ChatHistory = new List<ChatEntry> { new ChatEntry { Author = x.Question.SenderID, Body = x.Question.Body, Date = x.CreationDate } },
                    Attachments = new List<Attachment>(),
                }).ToList();
        }
    }
}
