/*
 * Fills a text template from disk by replacing each {key} token with its value. The path is
 * checked once at construction, but the file is reread on every GenerateBody call.
 */
using System;
using System.Collections.Generic;

using System;
using System.IO;
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Services.Mail
{
    public class Body
    {
        private readonly string _templatePath;

        public Body(string templatePath)
        {
            if (string.IsNullOrEmpty(templatePath) || !File.Exists(templatePath))
            {
                throw new ArgumentException("Template file does not exist.");
            }

            _templatePath = templatePath;
        }

        public string GenerateBody(Dictionary<string, string> placeholders)
        {
            var template = File.ReadAllText(_templatePath);

            foreach (var placeholder in placeholders)
            {
                // The triple braces produce literal braces around the key, so the key "name"
                // replaces the token {name}. Tokens with no matching key stay in the text
                // unchanged.
                template = template.Replace($"{{{placeholder.Key}}}", placeholder.Value);
            }

            return template;
        }
    }
}
