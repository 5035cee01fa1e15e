/*
 * Maps the DeepL translate response: a list of translations, each with the translated text and the
 * source language the service detected.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.APIHandler.DeepL.Responses
{
    public class TextTranslateResponse
    {
        [JsonProperty("translations")]
        public List<Translation> Translations { get; set; }
    }

    public class Translation
    {
        [JsonProperty("detected_source_language")]
        public string DetectedSourceLanguage { get; set; }
        [JsonProperty("text")]
        public string Text { get; set; }
    }
}
