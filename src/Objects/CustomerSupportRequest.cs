/*
 * Models a support case for an order: the customer, channel, chat history, repair id, ticket id, a
 * send-message command, orderlines and attachments. ChatEntry holds one message with its author,
 * date and attachment strings. None of the lists has an initializer, so each is null until set.
 */
using System;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Objects
{
    public class CustomerSupportRequest
    {
        public string OrderId { get; set; }
        public string CustomerName { get; set; }
        public string Channel { get; set; }
        public List<ChatEntry> ChatHistory { get; set; }
        public int RepairId { get; set; }
        public string TicketIdAPI { get; set; }
        public SendSupportMessageCommand SendMessage { get; set; }
        public List<CustomerSupportRequestOrderline> Orderlines { get; set; }
        public List<Attachment> Attachments { get; set; }
    }

    public class ChatEntry
    {
        public string Body { get; set; }
        public DateTime Date { get; set; }
        public List<string> Attachments { get; set; }
        public string Author { get; set; }
    }
}
