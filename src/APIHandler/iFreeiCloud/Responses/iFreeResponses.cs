/*
 * Each response pairs a Success flag and the Response and Status strings with a typed payload in
 * Object. Object stays null when the JSON carries no object key.
 */
using Newtonsoft.Json;
using System;

namespace EigenbelegToolAlpha.APIHandler.iFreeiCloud.Responses
{
    public class AllInOneBasicInfoResponse
    {
        public bool Success { get; set; }
        public string Response { get; set; }
        public AllInOneBasicInfo Object { get; set; }
        public string Status { get; set; }
    }

    public class ModelColorStorageResponse
    {
        public bool Success { get; set; }
        public string Response { get; set; }
        public ModelColorStorage Object { get; set; }
        public string Status { get; set; }
    }

}
