/*
 * Sends customer-support replies to the sales channel a request names, and prepares incoming chat
 * history for reading. SendMessage checks the request and dispatches on Channel to one sender per
 * channel. Each sender drops empty or nameless attachments before passing the rest on: the eBay
 * sender first uploads them to Firebase and sends links, and the buyback sender may translate the
 * body through DeepL. NormalizeCustomerSupportRequest and TranslateMessages rewrite ChatHistory
 * bodies in place. FindMyPhoneCheck, PayBuyBackOrder and OpenRepair resolve the order reference to
 * a transaction, then to its device and repair through the database services, and then show
 * dialogs or act on the order.
 */
using EigenbelegToolAlpha.APIHandler;
using EigenbelegToolAlpha.APIHandler.DeepL;
using EigenbelegToolAlpha.APIHandler.Ebay;
using EigenbelegToolAlpha.APIHandler.Ebay.Models;
using EigenbelegToolAlpha.APIHandler.Kaufland.Models;
using EigenbelegToolAlpha.APIHandler.Kaufland.Responses;
using EigenbelegToolAlpha.APIs;
using EigenbelegToolAlpha.Objects;
using EigenbelegToolAlpha.Services;
using HtmlAgilityPack;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.UI.Customers.CustomerSupport
{
    public class CustomerSupportLogic
    {
        private DBManager _dbManager;
        private TransactionService _transactionService;
        private DeviceService _deviceService;
        private RepairOrderHistoryService _repairOrderHistoryService;

        private BackMarketAPIHandler _backMarketAPIHandler;
        private iFreeiCloudAPIHandler _iFreeiCloudAPIHandler;
        private DeepLAPIHandler _deepLAPIHandler;
        private KauflandAPIHandler _kauflandAPIHandler;
        private FirebaseApiHandler _firebaseAPIHandler;
        private APIHandler.Ebay.EbayApiHandler _ebayApiHandler;
        private EigenbelegToolAlpha.Services.RepairService _repairService;
        /// <summary>
        /// Every service gets the same DBManager instance, so they all work through one database
        /// manager for the lifetime of this object.
        /// </summary>
        public CustomerSupportLogic()
        {
            _dbManager = new DBManager();
            _transactionService = new TransactionService(_dbManager);
            _deviceService = new DeviceService(_dbManager);
            _repairOrderHistoryService = new RepairOrderHistoryService(_dbManager);
            _repairService = new RepairService(_dbManager);

            _backMarketAPIHandler = new BackMarketAPIHandler(false);
            _iFreeiCloudAPIHandler = new iFreeiCloudAPIHandler();
            _deepLAPIHandler = new DeepLAPIHandler();
            _kauflandAPIHandler = new KauflandAPIHandler();
            _ebayApiHandler = new EbayApiHandler();
            _firebaseAPIHandler = new FirebaseApiHandler();
        }

        /// <summary>
        /// Returns a failure result instead of throwing for a null request, a null SendMessage or
        /// an unknown channel. Channels are compared in order with exact, case-sensitive string
        /// equality. The literal "BuyBack" routes to order messaging, while the backMarket channel
        /// routes to care-folder messages.
        /// </summary>
        public ApiResult<string> SendMessage(CustomerSupportRequest request)
        {
            if (request == null)
                return ApiResult<string>.Fail("Request null");

            if (request.SendMessage == null)
                return ApiResult<string>.Fail("SendMessage null");

            if (request.Channel == "BuyBack")
                return SendMessageBuyBack(request);

            if (request.Channel == ConstsAndEnums.SalesChannel.backMarket)
                return SendMessageBuyBackCareFolder(request);

            if (request.Channel == ConstsAndEnums.SalesChannel.kaufland)
                return SendMessageKaufland(request);


            if (request.Channel == ConstsAndEnums.SalesChannel.ebay)
                return SendMessageEbay(request);


            return ApiResult<string>.Fail("Channel unsupported");
        }

        /// <summary>
        /// TicketIdAPI serves as the eBay parent message id. Attachments are uploaded one by one,
        /// and the first failed upload ends the whole send with a failure before any message goes
        /// out. Files uploaded before that failure are not removed here.
        /// </summary>
        private ApiResult<string> SendMessageEbay(CustomerSupportRequest request)
        {
            string inquiryId = request.TicketIdAPI;
            if (string.IsNullOrWhiteSpace(inquiryId))
                return ApiResult<string>.Fail("ParentMessageID missing");

            string itemId = ResolveEbayItemId(request);
            if (string.IsNullOrWhiteSpace(itemId))
                return ApiResult<string>.Fail("ItemID missing");

            string text = request.SendMessage.Body ?? string.Empty;

            var images = new List<EbayMessageMedia>();
            var otherLinks = new List<string>();

            var files = request.SendMessage.Files;
            if (files != null && files.Count > 0)
            {
                foreach (var f in files)
                {
                    if (f == null)
                        continue;
                    if (string.IsNullOrWhiteSpace(f.FileName))
                        continue;
                    if (f.Content == null || f.Content.Length == 0)
                        continue;

                    var up = _firebaseAPIHandler.UploadFile(f.Content, "customer-support/" + f.FileName);
                    if (up == null || !up.Success || up.Data == null || string.IsNullOrWhiteSpace(up.Data.Url))
                        return ApiResult<string>.Fail("Upload failed: " + (up == null ? "null" : up.ErrorMessage));

                    // Image files travel as eBay message media. Any other file becomes a text line
                    // made of its uploaded URL followed by the file name in brackets, such as "
                    // (rechnung.pdf)".
                    if (IsImageExt(f.FileName))
                    {
                        images.Add(new EbayMessageMedia { Url = up.Data.Url, Name = Path.GetFileNameWithoutExtension(f.FileName) });
                    }
                    else
                    {
                        otherLinks.Add(up.Data.Url + " (" + f.FileName + ")");
                    }
                }
            }

            // Non-image links go below the body under a heading, one per line with a "- " prefix.
            // TrimEnd drops the final line break that AppendLine adds.
            if (otherLinks.Count > 0)
            {
                var sb = new StringBuilder();
                sb.AppendLine(text);
                sb.AppendLine();
                sb.AppendLine("Anhänge:");
                foreach (var l in otherLinks)
                    sb.AppendLine("- " + l);
                text = sb.ToString().TrimEnd();
            }

            var send = _ebayApiHandler.AddMemberMessageRTQ(inquiryId, itemId, text, images);

            // falls Bild-Upload beim Ebay-API Einschränkungen hat, einmal ohne Bilder als Fallback
            if (!send.Success && images.Count > 0)
                return _ebayApiHandler.AddMemberMessageRTQ(inquiryId, itemId, text, null);

            return send;
        }

        /// <summary>
        /// Checks the extension case-insensitively against a fixed list of six. A name without an
        /// extension, such as "scan", counts as non-image and is sent as a link.
        /// </summary>
        private bool IsImageExt(string fileName)
        {
            var ext = Path.GetExtension(fileName);
            if (string.IsNullOrEmpty(ext)) return false;
            ext = ext.ToLowerInvariant();
            return ext == ".jpg" || ext == ".jpeg" || ext == ".png" || ext == ".gif" || ext == ".bmp" || ext == ".webp";
        }

        /// <summary>
        /// Takes the first orderline whose OrderlineId consists only of digits as the eBay item id,
        /// so ids ["A-12", "1234"] yield "1234". Returns null when no orderline qualifies, which
        /// makes the eBay send fail with "ItemID missing".
        /// </summary>
        private string ResolveEbayItemId(CustomerSupportRequest request)
        {
            if (request?.Orderlines == null || request.Orderlines.Count == 0)
                return null;

            foreach (var ol in request.Orderlines)
            {
                var pageId = ol?.OrderlineId;
                if (!string.IsNullOrWhiteSpace(pageId) && pageId.All(char.IsDigit))
                    return pageId;
            }

            return null;
        }

        /// <summary>
        /// Filters attachments the same way as the other senders and returns the Kaufland handler's
        /// result unchanged. TicketIdAPI is passed on without any check.
        /// </summary>
        private ApiResult<string> SendMessageKaufland(CustomerSupportRequest request)
        {
            var files = new List<APIHandler.BackMarket.FileStructure>();

            if (request.SendMessage.Files != null)
            {
                foreach (var f in request.SendMessage.Files)
                {
                    if (f == null) continue;
                    if (string.IsNullOrWhiteSpace(f.FileName)) continue;
                    if (f.Content == null || f.Content.Length == 0) continue;

                    files.Add(new APIHandler.BackMarket.FileStructure
                    {
                        Name = f.FileName,
                        Content = f.Content
                    });
                }
            }
            return _kauflandAPIHandler.PostTicketMessage(
                        request.TicketIdAPI,
                        request.SendMessage.Body ?? string.Empty,
                        files,
                        false);
        }

        /// <summary>
        /// TicketIdAPI must hold an integer, because Convert.ToInt32 throws on other text and
        /// returns 0 for null. The handler's result is reduced to a fixed success text or to its
        /// error message.
        /// </summary>
        private ApiResult<string> SendMessageBuyBackCareFolder(CustomerSupportRequest request)
        {
            var files = new List<APIHandler.BackMarket.FileStructure>();

            if (request.SendMessage.Files != null)
            {
                foreach (var f in request.SendMessage.Files)
                {
                    if (f == null) continue;
                    if (f.Content == null || f.Content.Length == 0) continue;
                    if (string.IsNullOrWhiteSpace(f.FileName)) continue;

                    files.Add(new APIHandler.BackMarket.FileStructure
                    {
                        Name = f.FileName,
                        Content = f.Content
                    });
                }
            }

            var r = _backMarketAPIHandler.PostCareFolderMessage(
                Convert.ToInt32(request.TicketIdAPI),
                request.SendMessage.Body ?? string.Empty,
                files);

            if (r.Success)
                return ApiResult<string>.Ok("Message sent successfully");

            return ApiResult<string>.Fail(r.ErrorMessage);
        }

        /// <summary>
        /// Sends on the buyback order itself, addressed by OrderId. The order lookup happens after
        /// attachment filtering, and a null order simply skips translation.
        /// </summary>
        private ApiResult<string> SendMessageBuyBack(CustomerSupportRequest request)
        {
            var files = new List<APIHandler.BackMarket.FileStructure>();

            if (request.SendMessage.Files != null)
            {
                foreach (var f in request.SendMessage.Files)
                {
                    if (f == null) continue;
                    if (f.Content == null || f.Content.Length == 0) continue;
                    if (string.IsNullOrWhiteSpace(f.FileName)) continue;

                    files.Add(new APIHandler.BackMarket.FileStructure
                    {
                        Name = f.FileName,
                        Content = f.Content
                    });
                }
            }

            var order = _backMarketAPIHandler.GetBuyBackOrder(request.OrderId);
            string messageBody = request.SendMessage.Body ?? string.Empty;
            if (order != null) //Wenn "FR" oder "ES" übersetzen
            {
                // Only FR and ES markets are translated, and the market code doubles as the DeepL
                // target language. If DeepL returns nothing usable, the untranslated body is sent.
                if (order.Market == "FR" || order.Market == "ES")
                {
                    var lang = order.Market;
                    var translations = _deepLAPIHandler.TranslateText(new[] { messageBody }, lang);
                    if (translations != null && translations.Count > 0 && !string.IsNullOrWhiteSpace(translations[0].Text))
                        messageBody = translations[0].Text;
                }
            }

            return _backMarketAPIHandler.SendMessageBuyBack(
                request.OrderId,
                messageBody,
                files);
        }

        /// <summary>
        /// Rewrites in place every chat entry whose body passes IsLikelyHtml. Blank bodies and
        /// plain text stay as they are.
        /// </summary>
        public void NormalizeCustomerSupportRequest(CustomerSupportRequest request)
        {
            if (request == null || request.ChatHistory == null || request.ChatHistory.Count == 0)
                return;

            foreach (var entry in request.ChatHistory)
            {
                if (string.IsNullOrWhiteSpace(entry.Body))
                    continue;

                // Wenn es aussieht wie HTML → konvertieren
                if (IsLikelyHtml(entry.Body))
                {
                    entry.Body = HtmlToPlainText(entry.Body);
                }
            }
        }

        /// <summary>
        /// A cheap heuristic that returns true when the first '&gt;' comes after the first '&lt;'.
        /// "x&lt;b&gt;y" passes, while "a &gt; b &lt; c" fails because its first '&gt;' comes
        /// before its first '&lt;'. Plain text containing such characters can still be taken for
        /// HTML.
        /// </summary>
        private bool IsLikelyHtml(string s)
        {
            if (string.IsNullOrWhiteSpace(s))
                return false;

            return s.IndexOf('<') >= 0 && s.IndexOf('>') > s.IndexOf('<');
        }

        /// <summary>
        /// Converts markup in stages. Links become text nodes first; then line breaks, list bullets
        /// and block newlines are inserted as text nodes, so the final InnerText read carries them.
        /// For example, "&lt;p&gt;Hallo&lt;br&gt;Welt&lt;/p&gt;" becomes "\nHallo\nWelt\n" and,
        /// after trimming, "Hallo\nWelt".
        /// </summary>
        private string HtmlToPlainText(string html)
        {
            var doc = new HtmlAgilityPack.HtmlDocument();
            doc.LoadHtml(html);

            // Links -> Text (URL)
            var links = doc.DocumentNode.SelectNodes("//a[@href]");
            // SelectNodes returns null when nothing matches, which is why each loop falls back to
            // an empty sequence.
            foreach (var a in links ?? Enumerable.Empty<HtmlNode>())
            {
                var href = a.GetAttributeValue("href", string.Empty);
                var linkText = HtmlAgilityPack.HtmlEntity.DeEntitize(a.InnerText ?? string.Empty).Trim();

                // A link with visible text keeps that text and adds the target in brackets, as in
                // "Hilfe (href)". A link without text is replaced by the bare href.
                var replacement = string.IsNullOrWhiteSpace(linkText)
                    ? href
                    : $"{linkText} ({href})";

                var tn = doc.CreateTextNode(replacement);
                // Replacing the whole anchor removes its inner markup, so its text is not emitted
                // twice.
                a.ParentNode.ReplaceChild(tn, a);
            }

            // <br> -> \n
            var brs = doc.DocumentNode.SelectNodes("//br|//BR");
            foreach (var br in brs ?? Enumerable.Empty<HtmlNode>())
            {
                var tn = doc.CreateTextNode("\n");
                br.ParentNode.ReplaceChild(tn, br);
            }

            // <li> -> Bullet + \n
            var lis = doc.DocumentNode.SelectNodes("//li");
            foreach (var li in lis ?? Enumerable.Empty<HtmlNode>())
            {
                // Bullets are added inside the li element, so the newlines added to the
                // surrounding ul or ol still frame the list.
                li.PrependChild(doc.CreateTextNode("• "));
                li.AppendChild(doc.CreateTextNode("\n"));
            }

            // Block-Elemente: p, div, ul, ol, h1..h6
            var blocks = doc.DocumentNode.SelectNodes("//p|//div|//ul|//ol|//h1|//h2|//h3|//h4|//h5|//h6");
            foreach (var n in blocks ?? Enumerable.Empty<HtmlNode>())
            {
                n.PrependChild(doc.CreateTextNode("\n"));
                n.AppendChild(doc.CreateTextNode("\n"));
            }

            // Text extrahieren + Entities dekodieren:
            var text = doc.DocumentNode.InnerText ?? string.Empty;
            // Entities are decoded after the text is extracted. The next two steps strip spaces
            // and tabs before a line break and shrink runs of three or more line breaks to one
            // blank line, so "a \n\n\n\nb" becomes "a\n\nb".
            text = HtmlAgilityPack.HtmlEntity.DeEntitize(text);

            // Whitespace aufräumen
            text = System.Text.RegularExpressions.Regex.Replace(text, @"[ \t]+\n", "\n");
            text = System.Text.RegularExpressions.Regex.Replace(text, @"\n{3,}", "\n\n");
            return text.Trim();
        }

        /// <summary>
        /// Sends all non-blank bodies to DeepL in one call and writes the results back in order.
        /// Blank entries are skipped again so the indexes line up: bodies ["Hi", "", "Bye"] give
        /// two texts, and translations[1] lands on the third entry. A null or miscounted result
        /// throws before any body is changed.
        /// </summary>
        public void TranslateMessages(CustomerSupportRequest request, string targetLanguage)
        {
            if (request?.ChatHistory == null || !request.ChatHistory.Any())
                return;

            var texts = request.ChatHistory
                .Select(c => c.Body)
                .Where(t => !string.IsNullOrWhiteSpace(t))
                .ToArray();

            if (texts.Length == 0)
                return;

            var translations = _deepLAPIHandler.TranslateText(texts, targetLanguage);

            if (translations == null || translations.Count != texts.Length)
                throw new Exception("Übersetzungen konnten nicht abgerufen werden oder Anzahl stimmt nicht überein.");

            int index = 0;
            foreach (var chatEntry in request.ChatHistory)
            {
                if (!string.IsNullOrWhiteSpace(chatEntry.Body))
                {
                    chatEntry.Body = translations[index].Text;
                    index++;
                }
            }
        }

        /// <summary>
        /// Looks up the device behind the buyback order and shows the Find My iPhone and blacklist
        /// status that the iFreeiCloud check returns for its IMEI. A missing transaction ends the
        /// method with a notice.
        /// </summary>
        public void FindMyPhoneCheck(CustomerSupportRequest request)
        {
            Transaction transaction = _transactionService.GetTransactionByReference(request.OrderId);
            if (transaction == null)
            {
                MessageBox.Show("Zu der BuyBack Order wurde kein Eintrag in unserem System gefunden.");
                return;
            }
            Device device = _deviceService.GetDeviceByTransactionId(transaction.Id);
            string devicesImei = device.IMEI;

            // Created here so the reads below have an object even if the loading callback does not
            // assign one.
            iFreeiCloudStatus status = new iFreeiCloudStatus();

            HelperClass.ShowLoadingMessageBox("Loading...",
                 () =>
                 {
                     status = _iFreeiCloudAPIHandler.StatusCheck(devicesImei);
                 }, 7000);

            string findMyIphone = status.FindMyPhone ? "On" : "Off";
            string blackList = status.Blacklist ? "On" : "Off";

            MessageBox.Show($"Der IMEI Check hat folgendes Ergebnis:" +
                $"\r\n\r\n- IMEI: {devicesImei}" +
                $"\r\n- Find My iPhone: {findMyIphone}" +
                $"\r\n- Blacklist Status: {blackList}" +
                $"\r\n\r\n");
        }

        /// <summary>
        /// Asks for confirmation only after the transaction, device and repair are loaded. Inside
        /// the try, a throw from PutOrderRequest skips both the success notice and the history
        /// entry. The history entry is written after the success notice, so an error there is shown
        /// after PutOrderRequest has already returned.
        /// </summary>
        public void PayBuyBackOrder(CustomerSupportRequest request)
        {
            Transaction transaction = _transactionService.GetTransactionByReference(request.OrderId);
            if (transaction == null)
            {
                MessageBox.Show("Zu der BuyBack Order wurde kein Eintrag in unserem System gefunden.\r\nBezahlung zurückgewiesen.");
                return;
            }

            Device device = _deviceService.GetDeviceByTransactionId(transaction.Id);        
            Repair repair = _repairService.GetRepairById(device.RepairId);
            
            if (MessageBox.Show("Möchtest Du die Order " + transaction.Reference + " wirklich freisetzen?", "Bestätigung", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            try
            {
                _backMarketAPIHandler.PutOrderRequest(transaction.Reference);
                MessageBox.Show("Erfolgreich freigesetzt.");

                // Records a BuybackPaid event against the repair, stamped with the current user
                // and the local time.
                RepairOrderHistory rpoh = new RepairOrderHistory()
                {
                    RepairNumber = Convert.ToInt32(repair.Id),
                    Event = ConstsAndEnums.RepairStates.BuybackPaid.Value,
                    MadeByUser = UserFileManagement.CurrentUser,
                    Time = DateTime.Now
                };
                _repairOrderHistoryService.CreateRepairOrderHistory(rpoh);
            }
            catch (Exception e)
            {
                MessageBox.Show("Fehler: " + e.Message);
            }
        }

        /// <summary>
        /// Resolves the order to its repair and opens it in a non-modal RepairEdit window.
        /// </summary>
        public void OpenRepair(CustomerSupportRequest request)
        { 
            Transaction transaction = _transactionService.GetTransactionByReference(request.OrderId);
            if (transaction == null)
            {
                MessageBox.Show("Zu der BuyBack Order wurde kein Eintrag in unserem System gefunden.");
                return;
            }

            Device device = _deviceService.GetDeviceByTransactionId(transaction.Id);
            Repair repair = _repairService.GetRepairById(device.RepairId);

            UI.Reparaturen.RepairEdit repairEdit = new UI.Reparaturen.RepairEdit(repair);
            repairEdit.Show();
        }
    }
}
