/*
 * Carries one outgoing email as a JSON-bound record: SMTP connection and login values, addresses,
 * subject, body, attachments and tags, each scalar under the key named in its attribute.
 */
using PelteDex.Classes.Email;
using System.Collections.Generic;
using System.Text.Json.Serialization;

internal sealed class EmailMessage
{
    [JsonPropertyName("key")]
    public string? Key { get; set; }
    [JsonPropertyName("sender-host")]
    public string? SenderHost { get; set; }
    /// <summary>
    /// Stays 587, the usual SMTP submission port, when the JSON omits the key.
    /// </summary>
    [JsonPropertyName("sender-host-port")]
    public int SenderHostPort { get; set; } = 587;
    [JsonPropertyName("sender-user")]
    public string? SenderUser { get; set; }
    [JsonPropertyName("sender-pass")]
    public string? SenderPass { get; set; }
    [JsonPropertyName("from")]
    public string? From { get; set; }
    [JsonPropertyName("to")]
    public string? To { get; set; }
    [JsonPropertyName("cc")]
    public string? Cc { get; set; }
    [JsonPropertyName("bcc")]
    public string? Bcc { get; set; }
    [JsonPropertyName("subject")]
    public string? Subject { get; set; }
    [JsonPropertyName("body")]
    public string? Body { get; set; }
    /// <summary>
    /// Without attributes, these two take their JSON names from the property names and start as
    /// empty lists rather than null.
    /// </summary>
    public List<Attachment> attachments { get; set; } = new();
    public List<string> tags { get; set; } = new();
}
