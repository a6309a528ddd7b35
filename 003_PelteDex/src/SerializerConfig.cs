using PelteDex.PridaDor.Functions.AllaZa.Classes;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections.Generic;

internal static class SerializerConfig
{
	/// <summary>
	/// Metadata properties such as $type are read as ordinary data, never acted on.
	/// </summary>
	public static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
	{
		MetadataPropertyHandling = MetadataPropertyHandling.Ignore,
		DateParseHandling = DateParseHandling.None,
		Converters = { new IsoDateTimeConverter
		{
			// Strings without an offset are read as UTC rather than local time;
			// DateParseHandling.None stops the reader turning dates into DateTime first, so this
			// converter sees the raw text.
			DateTimeStyles = System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal
		} }
	};
}
#if false // another version of ImportExportLog, the one in ImportExportLog.cs
internal sealed class ImportExportLog
{
	public ExportStatus status;

	public List<SDImportExportLogItem> logItems = new List<SDImportExportLogItem>();

	public ImportExportLog()
	{
	}

	public void AddLogItem(SDImportExportLogItemType type, string message, long objectId)
	{
		logItems.Add(new SDImportExportLogItem
		{
			itemType = type, 
			message = message, 
			timeStamp = DateTime.Now, 
			ObjectId = objectId
		});
	}
}
#endif
