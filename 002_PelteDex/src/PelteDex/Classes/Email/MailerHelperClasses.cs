using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace PelteDex.Classes.Email
{
    public class MailerHelperClasses
    {
        public static HttpResponseMessage ReportIssue(string subject, string body, List<Attachment> attachments, List<string> labels, string from = "noreply@mailer.example")
        {
            try
            {
                // Running the async helper on a thread-pool thread lets GetResult block without
                // waiting on the caller's synchronization context, such as a UI thread that the
                // awaited continuation might otherwise need.
                var task = Task.Run(() =>
                {
                    return HelperEmailHelper(subject, body, attachments, labels, from);
                });

                // Any failure, including one from the helper itself, ends as null, so callers must
                // null-check the result.
                return task.GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        private static async Task<HttpResponseMessage> HelperEmailHelper(string subject, string body, List<Attachment> attachments, List<string> labels, string from)
        {
            try
            {
                var jsonObject = new MailRequest
                {
                    type = StringTable.bwk(-1962560585),
                    from = from,
                    subject = subject,
                    body = body,
                    attachments = attachments,
                    tags = labels
                };

                // PropertyNameCaseInsensitive only affects reading, so properties are written with
                // their names exactly as declared on MailRequest.
                var json = JsonSerializer.Serialize(jsonObject, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
                // StringContent built from a plain string is sent as UTF-8 with a text/plain
                // content type.
                StringContent content = new StringContent(json);

                using (content)
                {
                    string url = StringTable.bwk(-1962560612);

                    HttpClient client = new HttpClient();
                    using (HttpResponseMessage response = await client.PostAsync(url, content))
                    {
                        return response;
                    }
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public static HttpResponseMessage SendEmail(string to, string cc, string subject, string body, List<Attachment> attachments, string from = "NoReply@Mailer")
        {
            try
            {
                var task = Task.Run(() =>
                {
                    return HelperEmailHelper(to, cc, subject, body, attachments, from);
                });

                return task.GetAwaiter().GetResult();
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public static async Task<HttpResponseMessage> SendEmailAsync(string to, string cc, string subject, string body, List<Attachment> attachments, string from = "NoReply@Mailer")
        {
            try
            {
                return await HelperEmailHelper(to, cc, subject, body, attachments, from);
            }
            catch (Exception e)
            {
                return null;
            }
        }

        private static async Task<HttpResponseMessage> HelperEmailHelper(string to, string cc, string subject, string body, List<Attachment> attachments, string from)
        {
            try
            {
                // type, bcc and replyTo are sent as empty strings rather than left out of the
                // JSON.
                var jsonObject = new MailRequest
                {
                    type = string.Empty,
                    bcc = string.Empty,
                    replyTo = string.Empty,
                    source = StringTable.bwk(-1962558143),
                    from = from,
                    subject = subject,
                    to = to,
                    body = body,
                    attachments = attachments
                };

                // A null or empty cc leaves the field unassigned instead of sending an empty copy
                // address.
                if (!string.IsNullOrEmpty(cc))
                {
                    jsonObject.cc = cc;
                }

                var json = JsonSerializer.Serialize(jsonObject, new JsonSerializerOptions { PropertyNameCaseInsensitive = true });
                StringContent content = new StringContent(json);

                using (content)
                {
                    string url = StringTable.bwk(-1962558119);
                    HttpClient client = new HttpClient();
                    using (HttpResponseMessage response = await client.PostAsync(url, content))
                    {
                        return response;
                    }
                }
            }
            catch (Exception e)
            {
                return null;
            }
        }

        public static string FileToBase64(string path)
        {
            var info = new FileInfo(path);
            var res = FileToBase64(info);
            return res;
        }

        public static string FileToBase64(FileInfo file)
        {
            // A missing file gives an empty string, the same result as an empty file, so callers
            // cannot tell the two apart.
            if (file.Exists == false) return string.Empty;
            var bytes = File.ReadAllBytes(file.FullName);
            return Convert.ToBase64String(bytes);
        }

        public static string StringToBase64(string text)
        {
            // Three UTF-8 bytes become four base64 characters, so "abc" gives "YWJj".
            var bytes = Encoding.UTF8.GetBytes(text);
            var base64 = Convert.ToBase64String(bytes);
            return base64;
        }

        public static byte[] GetBytes(string b64Str)
        {
            // Throws FormatException on input that is not valid base64.
            var bytes = Convert.FromBase64String(b64Str);
            return bytes;
        }

        public static void CreateFile(string path, byte[] bytes)
        {
            // Replaces any existing file at path, and the target directory must already exist.
            File.WriteAllBytes(path, bytes);
        }
    }
}
