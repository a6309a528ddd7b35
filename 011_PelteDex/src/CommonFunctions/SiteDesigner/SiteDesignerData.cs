/*
 * Models a site-design document stored as JSON through Newtonsoft.Json. ToJson serializes the
 * whole object to a side file and then moves it onto the target path. Load reads a file under a
 * temporarily replaced culture, and FromJson parses a string; both pass the same bq.tm argument.
 * The Order values fix the top-level keys as fileVersion, fileType, application, project,
 * children.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;

namespace PelteDex.CommonFunctions.SiteDesigner
{
	public class SiteDesignerData
	{
		private long? _fileVersion;
		private string _fileType;
		private string _application;
		private Project _project;
		/// <summary>
		/// Starts as an empty list, so a new document writes "children": [] instead of omitting the
		/// key; only setting it to null drops it.
		/// </summary>
		private List<Child> _children = new List<Child>();
		[JsonProperty("fileVersion", NullValueHandling = NullValueHandling.Ignore, Order = 1)]
		public long? FileVersion
		{
			get
			{
				return this._fileVersion;
			}
			set
			{
				this._fileVersion = value;
			}
		}
		[JsonProperty("fileType", NullValueHandling = NullValueHandling.Ignore, Order = 2)]
		public string FileType
		{
			get
			{
				return this._fileType;
			}
			set
			{
				this._fileType = value;
			}
		}
		[JsonProperty("application", NullValueHandling = NullValueHandling.Ignore, Order = 3)]
		public string Application
		{
			get
			{
				return this._application;
			}
			set
			{
				this._application = value;
			}
		}
		[JsonProperty("project", NullValueHandling = NullValueHandling.Ignore, Order = 4)]
		public Project Project
		{
			get
			{
				return this._project;
			}
			set
			{
				this._project = value;
			}
		}
		[JsonProperty("children", NullValueHandling = NullValueHandling.Ignore, Order = 5)]
		public List<Child> Children
		{
			get
			{
				return this._children;
			}
			set
			{
				this._children = value;
			}
		}
		/// <summary>
		/// Returns false when creating or writing the temporary file throws, and true once it has
		/// been moved onto the path; None matches neither branch below and leaves the compact
		/// default.
		/// </summary>
		public bool ToJson(string path, JsonFormat jsonFormat)
		{
            // The JSON is written to a .tmp file beside the path first, so a failed write leaves an
            // existing file as it was.
            string tmp = path + ".tmp";

			JsonSerializer jsonSerializer = new JsonSerializer();
			jsonSerializer.Converters.Add(new Newtonsoft.Json.Converters.IsoDateTimeConverter
			{
				DateTimeFormat = am.oy(-2073825549),
				DateTimeStyles = System.Globalization.DateTimeStyles.AdjustToUniversal
			});
			// This is set on the serializer, so nulls are dropped in nested types as well, even on
			// properties without an attribute of their own.
			jsonSerializer.NullValueHandling = NullValueHandling.Ignore;
			bool result;
			try
			{
				using (StreamWriter streamWriter = new StreamWriter(tmp))
				{
					using (JsonTextWriter jsonTextWriter = new JsonTextWriter(streamWriter))
					{
						JsonFormat jsonFormat2 = jsonFormat;
						if (jsonFormat2 != JsonFormat.Pretty)
						{
							if (jsonFormat2 == JsonFormat.PrettyTabbed)
							{
								// Indentation stays at its default of 2, so each nesting level
								// gets two tabs.
								jsonTextWriter.IndentChar = '\t';
								jsonTextWriter.Formatting = Formatting.Indented;
							}
						}
						else
						{
							jsonTextWriter.Formatting = Formatting.Indented;
							jsonTextWriter.Indentation = 4;
						}
						jsonSerializer.Serialize(jsonTextWriter, this);
					}
				}
			}
			catch
			{
				result = false;
				return result;
			}
            // Only then is an existing file deleted, and a failed delete is rethrown to the caller,
            // unlike write errors above, which return false.
            if (File.Exists(path))
            {
                try
                {
                    File.Delete(path);
                }
                catch (Exception)
                {
                    throw;
                }
            }
			// Reached only after the using blocks have flushed and closed the temporary file, so
			// the path receives the complete output.
			File.Move(tmp, path);
			result = true;
			return result;
		}
		/// <summary>
		/// Returns null when no file exists at the path; read and parse errors are not caught and
		/// reach the caller.
		/// </summary>
		public static SiteDesignerData Load(string path)
		{
            System.Globalization.CultureInfo currentCulture = System.Globalization.CultureInfo.CurrentCulture;
            // The current culture is swapped for the read and restored in the finally block, even
            // when parsing throws.
            System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo(am.oy(-2073825441));

			try
			{
				FileInfo fileInfo = new FileInfo(path);
				SiteDesignerData result;
				if (!fileInfo.Exists)
				{
					result = null;
				}
				else
				{
					string text = File.ReadAllText(path);
					SiteDesignerData siteDesignerData = JsonConvert.DeserializeObject<SiteDesignerData>(text, bq.tm);

					result = siteDesignerData;
				}
				return result;
			}
			finally
			{
				System.Globalization.CultureInfo.CurrentCulture = currentCulture;
			}
		}
		/// <summary>
		/// Uses the same bq.tm argument as Load, but runs under the caller's current culture.
		/// </summary>
		public static SiteDesignerData FromJson(string json)
		{
			return JsonConvert.DeserializeObject<SiteDesignerData>(json, bq.tm);
		}
	}
}
