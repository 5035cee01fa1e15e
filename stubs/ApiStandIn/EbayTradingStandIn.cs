// Stand-in for the eBay Trading API (https://api.ebay.com/ws/api.dll, EbayApiHandler): the member messages, i.e. the
// buyers' questions. XML calls told apart by their root element: GetMemberMessages (filtered by MessageStatus and
// the creation time range) and AddMemberMessageRTQ (the answer is kept with its question, which becomes Answered).
// Collection in the data file under "ebay": member_messages [{MessageID, ItemID, Title, SenderID, Subject, Body,
// MessageStatus, CreationDate, Answers:[{Body, Media:[{MediaURL, MediaName}], Date}]}].
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Newtonsoft.Json.Linq;

namespace ApiStandIn
{
    public static class EbayTradingStandIn
    {
        private static readonly XNamespace Ns = "urn:ebay:apis:eBLBaseComponents";

        public static Router Routes(JObject ebay) => new Router()
            .Add("POST api.dll", call =>
            {
                var request = XDocument.Parse(Encoding.UTF8.GetString(call.Body)).Root;
                // The call is chosen by its root element alone, with no check of the auth token or
                // the call-name header that the Trading API requires.
                string name = request.Name.LocalName.Replace("Request", "");
                if (name == "GetMemberMessages")
                    return Xml(name, GetMemberMessages(ebay, request));
                if (name == "AddMemberMessageRTQ")
                    return AddMemberMessageRTQ(ebay, request);
                return Xml(name, null, "Unsupported call " + name);
            });

        private static XElement[] GetMemberMessages(JObject ebay, XElement request)
        {
            string status = request.Element(Ns + "MessageStatus")?.Value;
            string from = request.Element(Ns + "StartCreationTime")?.Value, to = request.Element(Ns + "EndCreationTime")?.Value;
            // Paging and MailMessageType in the request are ignored, so every matching message
            // comes back in a single response.
            var messages = ebay.Items("member_messages").Where("MessageStatus", status).Since("CreationDate", from)
                .Where(m => to == null || DateTimeOffset.Parse((string)m["CreationDate"], CultureInfo.InvariantCulture) <= DateTimeOffset.Parse(to, CultureInfo.InvariantCulture));
            return new[]
            {
                new XElement(Ns + "MemberMessage", messages.Select(m => new XElement(Ns + "MemberMessageExchange",
                    new XElement(Ns + "Item", new XElement(Ns + "ItemID", (string)m["ItemID"]), new XElement(Ns + "Title", (string)m["Title"])),
                    new XElement(Ns + "Question",
                        new XElement(Ns + "MessageType", "AskSellerQuestion"),
                        new XElement(Ns + "SenderID", (string)m["SenderID"]),
                        new XElement(Ns + "Subject", (string)m["Subject"]),
                        new XElement(Ns + "Body", (string)m["Body"]),
                        new XElement(Ns + "MessageID", (string)m["MessageID"])),
                    new XElement(Ns + "MessageStatus", (string)m["MessageStatus"]),
                    new XElement(Ns + "CreationDate", (string)m["CreationDate"]),
                    new XElement(Ns + "LastModifiedDate", (string)m["LastModifiedDate"] ?? (string)m["CreationDate"])))),
            };
        }

        private static Answer AddMemberMessageRTQ(JObject ebay, XElement request)
        {
            var member = request.Element(Ns + "MemberMessage");
            var question = ebay.Find("member_messages", "MessageID", member?.Element(Ns + "ParentMessageID")?.Value);
            if (question == null || (string)question["ItemID"] != request.Element(Ns + "ItemID")?.Value)
                return Xml("AddMemberMessageRTQ", null, "Parent message not found for this item");
            ((JArray)(question["Answers"] ?? (question["Answers"] = new JArray()))).Add(new JObject
            {
                ["Body"] = member.Element(Ns + "Body")?.Value,
                ["Media"] = new JArray(member.Elements(Ns + "MessageMedia").Select(m => new JObject
                {
                    ["MediaURL"] = m.Element(Ns + "MediaURL")?.Value,
                    ["MediaName"] = m.Element(Ns + "MediaName")?.Value,
                })),
                ["Date"] = Store.Now,
            });
            question["MessageStatus"] = "Answered";
            question["LastModifiedDate"] = Store.Now;
            return Xml("AddMemberMessageRTQ", null);
        }

        /// <summary>The call's response document: Ack Success with the content, or Ack Failure with the error text.</summary>
        private static Answer Xml(string call, XElement[] content, string error = null)
        {
            var root = new XElement(Ns + (call + "Response"),
                new XElement(Ns + "Timestamp", Store.Now),
                new XElement(Ns + "Ack", error == null ? "Success" : "Failure"),
                error == null ? null : new XElement(Ns + "Errors", new XElement(Ns + "ShortMessage", error), new XElement(Ns + "SeverityCode", "Error")),
                content);
            return new Answer { Status = 200, Body = new XDeclaration("1.0", "utf-8", null) + root.ToString(SaveOptions.DisableFormatting), ContentType = "text/xml" };
        }
    }
}
