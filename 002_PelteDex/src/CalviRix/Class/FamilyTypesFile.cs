using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace CalviRix.Class
{
	public class FamilyTypesFile
	{
		/// <summary>
		/// The version column's header; HasVersion, the version column index and Read compare
		/// headers against it.
		/// </summary>
		public const string VersionParameterName = "AXIS Version##OTHER##";

		private FileInfo _file;

		private Encoding encoding;

		private List<string> _headers = new List<string>();

		private List<FamilyTypeLine> _familytypelines = new List<FamilyTypeLine>();

		public List<FamilyTypeLine> FamilyTypeLines
		{
			get
			{
				return _familytypelines;
			}
			set
			{
				_familytypelines = value;
			}
		}

		/// <summary>
		/// A file without this header column has no version; it is never added by this class.
		/// </summary>
		public bool HasVersion => _headers.Contains(VersionParameterName);

		public string FamilyTypes => string.Join(",", FamilyTypeLines.Select((FamilyTypeLine x) => x.TypeName).ToList());

		public List<string> FamilyTypeNames => FamilyTypeLines.Select((FamilyTypeLine x) => x.TypeName).ToList();

		/// <summary>
		/// Column index of the version, or -1 when the header lacks it.
		/// </summary>
		private int VersionColumnIndex
		{
			get
			{
				if (!HasVersion)
				{
					return -1;
				}
				return _headers.IndexOf(VersionParameterName);
			}
		}

		/// <summary>
		/// The version is taken from the first type line only; empty when there is no version
		/// column or no types.
		/// </summary>
		public string Version
		{
			get
			{
				if (!HasVersion)
				{
					return string.Empty;
				}
				if (FamilyTypeLines.Count == 0)
				{
					return string.Empty;
				}
				return FamilyTypeLines.FirstOrDefault()?.Version;
			}
		}

		/// <summary>
		/// The first line is the header and is split on bare commas, while every later line goes
		/// through SplitCSV. An empty line still yields one type, with its values empty.
		/// </summary>
		public static FamilyTypesFile Read(FileInfo TextFile)
		{
			FamilyTypesFile familyTypesFile = new FamilyTypesFile();
			familyTypesFile._file = TextFile;
			familyTypesFile.encoding = GetEncoding(TextFile.FullName);
			string[] lines = File.ReadAllLines(TextFile.FullName, familyTypesFile.encoding);
			int lineIndex = 0;
			foreach (string input in lines)
			{
				if (lineIndex == 0)
				{
					familyTypesFile._headers = new List<string>(input.Split(','));
					lineIndex++;
					continue;
				}
				FamilyTypeLine familyTypeLine = new FamilyTypeLine();
				familyTypesFile.FamilyTypeLines.Add(familyTypeLine);
				int column = 0;
				string[] fields = SplitCSV(input);
				// Long enough for the version column at least, so a row missing its trailing cells can
				// still be stamped; a row that holds the version cell keeps its own length.
				familyTypeLine.Values = new List<string>(new string[Math.Max(fields.Length, familyTypesFile.VersionColumnIndex + 1)]);
				foreach (string field in fields)
				{
					string header = familyTypesFile._headers[column];
					if (column == 0)
					{
						// Column 0 is always the type name, whatever its header says.
						familyTypeLine.TypeName = field;
					}
					else if (header == VersionParameterName)
					{
						familyTypeLine.Version = field;
					}
					familyTypeLine.Values[column] = field;
					column++;
				}
			}
			return familyTypesFile;
		}

		/// <summary>
		/// Returns true if any line changed; false when no line differed or there is no version
		/// column, in which case nothing is touched.
		/// </summary>
		public bool UpdateVersion(string Version)
		{
			bool result = false;
			int versionColumn = VersionColumnIndex;
			if (versionColumn < 0)
			{
				return false;
			}
			foreach (FamilyTypeLine familyTypeLine in FamilyTypeLines)
			{
				if (Version != familyTypeLine.Version)
				{
					result = true;
					familyTypeLine.Version = Version;
					// Values is what Save writes, so the version must be set here too, not only on
					// the Version property.
					familyTypeLine.Values[versionColumn] = Version;
				}
			}
			return result;
		}

		public void Save()
		{
			// Deleting first means a shorter rewrite cannot leave old bytes at the end of the
			// OpenOrCreate stream.
			if (_file.Exists)
			{
				File.Delete(_file.FullName);
			}
			Encoding fileEncoding = Encoding.ASCII;
			// The encoding found by Read is reused so the file keeps its original byte-order
			// marker.
			if (encoding != null)
			{
				fileEncoding = encoding;
			}
			_file.Directory.Create();
			using StreamWriter streamWriter = new StreamWriter(new FileStream(_file.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite), fileEncoding);
			streamWriter.WriteLine(string.Join(",", _headers.ToArray()) ?? string.Empty);
			foreach (FamilyTypeLine familyTypeLine in FamilyTypeLines)
			{
				streamWriter.WriteLine(string.Join(",", familyTypeLine.Values.ToArray()) ?? string.Empty);
			}
		}

		/// <summary>
		/// Only the first four bytes are checked; a file with no recognised marker is read and
		/// written as Windows-1252 (ANSI), as a type catalog without a mark is.
		/// </summary>
		public static Encoding GetEncoding(string filename)
		{
			byte[] bom = new byte[4];
			using (FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read))
			{
				fileStream.Read(bom, 0, 4);
			}
			if (bom[0] == 43 && bom[1] == 47 && bom[2] == 118)
			{
				return Encoding.UTF7;
			}
			if (bom[0] == 239 && bom[1] == 187 && bom[2] == 191)
			{
				return Encoding.UTF8;
			}
			if (bom[0] == 255 && bom[1] == 254)
			{
				return Encoding.Unicode;
			}
			if (bom[0] == 254 && bom[1] == 255)
			{
				return Encoding.BigEndianUnicode;
			}
			if (bom[0] == 0 && bom[1] == 0 && bom[2] == 254 && bom[3] == 255)
			{
				return Encoding.UTF32;
			}
			return Encoding.GetEncoding(1252);
		}

		/// <summary>
		/// Quoted fields keep their quotes, and empty fields are kept. Example: a,"b,c",,d gives a
		/// | "b,c" | (empty) | d.
		/// </summary>
		public static string[] SplitCSV(string input)
		{
			List<string> fields = new List<string>();
			Regex regex = new Regex("(?<=^|,)(\"(?:[^\"]|\"\")*\"|[^,]*)", RegexOptions.Compiled);
			string field = null;
			foreach (Match match in regex.Matches(input))
			{
				field = match.Value;
				if (field.Length == 0)
				{
					fields.Add(string.Empty);
				}
				else
				{
					fields.Add(field.TrimStart(','));
				}
			}
			return fields.ToArray();
		}
	}
}
