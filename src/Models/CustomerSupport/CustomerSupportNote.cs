/*
 * A support note with its author, text and creation time, linked to an order through its OrderId
 * text.
 */
using System;

namespace EigenbelegToolAlpha.Models.CustomerSupport
{
    public class CustomerSupportNote
    {
        public int Id { get; set; }
        public DateTime CreatedAt { get; set; }
        public string Author { get; set; }
        public string Text { get; set; }
        public string OrderId { get; set; }
    }
}
