/*
 * Maps one message of a care folder: the text, the sender and group ids, the creation time and its
 * attachments.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using EigenbelegToolAlpha.APIHandler.BackMarket.Models;


namespace EigenbelegToolAlpha.APIHandler.BackMarket.Responses
{
    public class BackMarketCareFolderMessageResponse
    {
        /// <summary>
        /// The single attachment and the attachments list map separate JSON keys, so either one can
        /// be null independently.
        /// </summary>
        [JsonProperty("attachment")]
        public BackMarketCareFolderAttachment Attachment { get; set; }

        [JsonProperty("attachments")]
        public List<BackMarketCareFolderAttachment> Attachments { get; set; }

        /// <summary>
        /// Not nullable, so a JSON null date fails deserialization.
        /// </summary>
        [JsonProperty("date_creation")]
        public DateTime DateCreation { get; set; }

        [JsonProperty("group")]
        public int Group { get; set; }

        [JsonProperty("id")]
        public int Id { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("sender")]
        public int Sender { get; set; }
    }
}
