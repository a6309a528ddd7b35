/*
 * Holds an email attachment's file name with its content as base64 text.
 */
namespace PelteDex.Classes.Email
{
	public class Attachment
	{
		public string FileName { get; set; }
		public string base64 { get; set; }
	}
}
