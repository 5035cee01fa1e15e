/*
 * A support message to send: body text, author and any files to upload.
 */
using System.Collections.Generic;

namespace EigenbelegToolAlpha.Objects
{
    public class SendSupportMessageCommand
    {
        public string Body { get; set; }
        public List<UploadFile> Files { get; set; }
        public string Author { get; set; }
    }
}
