// SupportRequest: a support e-mail request (sent by the support forms through ApiService.SendSupportRequest).
namespace TelnoBex
{
    public class SupportRequest
    {
        public string Name { get; set; }

        public string Email { get; set; }

        public string Subject { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Path of a file to attach; empty for none.
        /// </summary>
        public string Attatchment { get; set; }
    }
}
