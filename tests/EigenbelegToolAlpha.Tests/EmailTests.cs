/*
 * Sends mail through EmailHelper and inspects the .eml files that land in
 * StandInFixture.MailFolder: one with an attachment must be written with recipient, attachment
 * name and an HTML part, and one whose attachment path does not exist must write nothing.
 */
using System;
using System.IO;
using System.Linq;
using EigenbelegToolAlpha.Services.Mail;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    [Collection("Database")]
    public class EmailTests
    {
        [Fact]
        public void MailWithAttachmentIsDelivered()
        {
            // A GUID in the name makes the attachment, and thus the mail subject, unique, so
            // Single finds exactly this mail among earlier ones.
            string attachment = Path.Combine(Path.GetTempPath(), "Rechnung-" + Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllText(attachment, "%PDF-1.4 Rechnung");

            new EmailHelper().SendEmail("kunde@example.com", "Ihre Rechnung " + Path.GetFileName(attachment), "<p>Hallo</p>", attachment, true);

            string mail = Directory.GetFiles(StandInFixture.MailFolder, "*.eml").Select(File.ReadAllText)
                .Single(text => text.Contains(Path.GetFileName(attachment)));
            Assert.Contains("To: kunde@example.com", mail);
            Assert.Contains("filename=" + Path.GetFileName(attachment), mail);
            // The body is passed as HTML with the flag true, so an HTML part is expected.
            Assert.Contains("text/html", mail);
        }

        [Fact]
        public void MissingAttachmentSendsNothing()
        {
            // The folder may not exist yet, which counts as zero files.
            int before = Directory.Exists(StandInFixture.MailFolder) ? Directory.GetFiles(StandInFixture.MailFolder).Length : 0;

            new EmailHelper().SendEmail("kunde@example.com", "Ohne Anhang", "Hallo", "/nicht/vorhanden.pdf");

            // The same count afterwards shows that no mail file was written for the missing
            // attachment.
            Assert.Equal(before, Directory.Exists(StandInFixture.MailFolder) ? Directory.GetFiles(StandInFixture.MailFolder).Length : 0);
        }
    }
}
