/*
 * Sends one email through an SMTP server whose host, port and login are read from a credentials
 * file through CredentialsLoader when the helper is constructed. Each SendEmail call opens its own
 * SSL SMTP client with those values, builds one message with an optional file attachment, sends it
 * and reports the outcome on the console instead of throwing.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Mail;
using EigenbelegToolAlpha.Services.Config;

namespace EigenbelegToolAlpha.Services.Mail
{ 
    public class EmailHelper
    {
        /// <summary>
        /// Set only in the constructor, from the Email section of the loaded credentials.
        /// </summary>
        private readonly string _smtpHost;
        private readonly int _smtpPort;
        private readonly string _username;
        private readonly string _password;

        public EmailHelper()
        {
            // The path is fixed, so every instance reads the same settings.
            var credentialsPath = "https://203.0.113.10/app.publish/credentials.json";
            var theCreds = CredentialsLoader.Load(credentialsPath);
            var smtpConfig = theCreds.Email;

            _smtpHost = smtpConfig.SmtpHost;
            _smtpPort = smtpConfig.SmtpPort;
            _username = smtpConfig.Username;
            _password = smtpConfig.Password;
        }

        public void SendEmail(string toEmail, string subject, string body, string attachmentPath = null, bool isBodyHtml = false)
        {
            try
            {
                using (var smtpClient = new SmtpClient(_smtpHost, _smtpPort))
                {
                    smtpClient.Credentials = new NetworkCredential(_username, _password);
                    smtpClient.EnableSsl = true;

                    using (var mailMessage = new MailMessage())
                    {
                        // The login name doubles as the sender address, so it must parse as an
                        // email address or MailAddress throws.
                        mailMessage.From = new MailAddress(_username);
                        mailMessage.To.Add(toEmail);
                        mailMessage.Subject = subject;
                        mailMessage.Body = body;
                        mailMessage.IsBodyHtml = isBodyHtml;

                        // A null or empty path means no attachment; a missing file throws before
                        // anything is sent.
                        if (!string.IsNullOrEmpty(attachmentPath))
                        {
                            if (!File.Exists(attachmentPath))
                            {
                                throw new FileNotFoundException($"Attachment file not found: {attachmentPath}");
                            }

                            var attachment = new Attachment(attachmentPath);
                            mailMessage.Attachments.Add(attachment);
                        }

                        smtpClient.Send(mailMessage);
                        // Mono's MailMessage.Dispose does not close the attachment's file.
                        mailMessage.Attachments.Dispose();
                        Console.WriteLine("Email sent successfully.");
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure ends here, including a missing attachment, so callers receive
                // neither an exception nor a result telling them the send failed.
                Console.WriteLine($"Failed to send email: {ex.Message}");
            }
        }


    }

}
