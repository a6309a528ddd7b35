/*
 * Loads a comma-separated type list into memory, lets the caller rewrite one version column, and
 * writes it back. Read must come first. It records the source file and the encoding found from its
 * byte order mark. It takes the first line as the header list and turns each later line into a
 * FamilyTypeLine whose first field is the type name. UpdateVersion edits both the parsed Version
 * and the raw Values list. Save then rewrites the whole file from the headers and those Values
 * lists in the same encoding, so only what is held in Values reaches disk.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace CalviRix.Class
{
    public class FamilyTypesFile
    {
        public FamilyTypesFile()
        {

        }

        /// <summary>
        /// Exact, case-sensitive header text that marks the version column. HasVersion and the
        /// version column index both compare against it.
        /// </summary>
        public const string VersionParameterName = "AXIS Version##OTHER##";

        FileInfo textFile;
        private FileInfo GetTextFile()
        {
            return this.textFile;
        }

        private void SetTextFile(FileInfo value)
        {
            this.textFile = value;
        }

        List<String> headers = new List<string>();
        private List<string> GetHeaders()
        {
            return this.headers;
        }

        private void SetHeaders(List<String> value)
        {
            this.headers = value;
        }

        List<FamilyTypeLine> _FamilyTypes = new List<FamilyTypeLine>();
        public List<FamilyTypeLine> FamilyTypeLines
        {
            get
            {
                return this._FamilyTypes;
            }
            set
            {
                this._FamilyTypes = value;
            }
        }
        /// <summary>
        /// Set by Read from the byte order mark. It stays null on an instance built with the
        /// constructor, and then Save writes ASCII.
        /// </summary>
        Encoding enc;
        private Encoding GetFileEncoding()
        {
            return this.enc;
        }

        private void SetFileEncoding(Encoding value)
        {
            this.enc = value;
        }

        public bool HasVersion
        {
            get
            {
                return this.GetHeaders().Contains(FamilyTypesFile.VersionParameterName);
            }
        }
        public String FamilyTypes
        {
            get
            {
                String csv = ",";

                return string.Join(csv, this.FamilyTypeLines.Select(x => x.TypeName).ToList());
            }
        }

        public System.Collections.Generic.List<String> FamilyTypeNames
        {
            get
            {
                return this.FamilyTypeLines.Select(x => x.TypeName).ToList();
            }
        }

        /// <summary>
        /// Position of the version column in the header list, or -1 when there is none. Read uses
        /// it to size each row.
        /// </summary>
        private int versionColumnIndex()
        {
            return this.HasVersion ? this.GetHeaders().IndexOf(FamilyTypesFile.VersionParameterName) : -1;
        }
        /// <summary>
        /// Only lines whose Version differs from the new value are changed, both in Version and in
        /// their Values slot so that Save writes it. Returns false when there is no version column,
        /// otherwise true if any line changed. For example, versions "1" and "2" set to "2" change
        /// only the first line and return true.
        /// </summary>
        public bool UpdateVersion(String Version)
        {
            var changed = false;

            var colindex = this.versionColumnIndex();
            if (colindex < 0)
                return false;

            foreach (var ft in this.FamilyTypeLines)
            {
                if (Version != ft.Version)
                {
                    changed = true;
                    ft.Version = Version;
                    ft.Values[colindex] = Version;
                }
            }
            return changed;
        }
        /// <summary>
        /// The old file is deleted and its folder recreated first, so the output is exactly the
        /// header line followed by one line per entry, in list order. Null values join as empty
        /// fields: {"A", "B", null, null} becomes "A,B,,".
        /// </summary>
        public void Save()
        {
            var enc = ASCIIEncoding.ASCII;

            if (this.GetFileEncoding() != null)
                enc = this.GetFileEncoding();
            if (this.GetTextFile().Exists)
                System.IO.File.Delete(this.GetTextFile().FullName);
            this.GetTextFile().Directory.Create();

            var stream = new System.IO.StreamWriter(new System.IO.FileStream(this.GetTextFile().FullName,
                                    System.IO.FileMode.OpenOrCreate,
                                    System.IO.FileAccess.ReadWrite), enc);
            using (stream)
            {
                var fileheaders = String.Join<String>(",", this.GetHeaders().ToArray());
                if (fileheaders is null)
                    fileheaders = string.Empty;

                stream.WriteLine(fileheaders);
                foreach (var familyType in this.FamilyTypeLines)
                {
                    var line = String.Join<String>(",", familyType.Values.ToArray());
                    if (line is null)
                        line = string.Empty;
                    stream.WriteLine(line);
                }
            }
        }

        /// <summary>
        /// The header line is split on every comma, while data lines go through SplitCSV. An empty
        /// file yields no headers and no lines.
        /// </summary>
        public static FamilyTypesFile Read(FileInfo TextFile)
        {
            var returnfile = new FamilyTypesFile();

            returnfile.SetTextFile(TextFile);
            returnfile.SetFileEncoding(GetEncoding(TextFile.FullName));
            var lines = System.IO.File.ReadAllLines(TextFile.FullName, returnfile.GetFileEncoding());
            var firstLine = true;
            foreach (var line in lines)
            {
                if (firstLine)
                {
                    returnfile.SetHeaders(new System.Collections.Generic.List<string>(line.Split(',')));
                    firstLine = false;
                }
                else
                {
                    var familyType = new FamilyTypeLine();
                    returnfile.FamilyTypeLines.Add(familyType);
                    var ft_index = 0;
                    var values = FamilyTypesFile.SplitCSV(line);
                    // Rows are padded with nulls up to the version column. For example, a
                    // two-field row with the version at index 3 gets four slots, so UpdateVersion
                    // can write there. With no version column the index is -1 and the size is just
                    // the field count.
                    var nullvalues = new String[Math.Max(values.Length, returnfile.versionColumnIndex() + 1)];
                    familyType.Values = new List<string>(nullvalues);
                    foreach (var value in values)
                    {
                        // Headers are looked up by field position, so a row must not have more
                        // fields than the header line.
                        var column = returnfile.GetHeaders()[ft_index];
                        if (ft_index == 0)
                        {
                            familyType.TypeName = value;
                        }
                        else
                        {
                            // Field 0 is always taken as the type name, so only later fields can
                            // be picked out as the version.
                            if (column == FamilyTypesFile.VersionParameterName)
                            {
                                familyType.Version = value;
                            }
                        }
                        familyType.Values[ft_index] = value;
                        ft_index++;
                    }
                }
            }
            return returnfile;
        }
        /// <summary>
        /// Only the first four bytes are inspected. Files without a recognized byte order mark,
        /// including ones shorter than four bytes, are treated as Windows-1252 (ANSI).
        /// </summary>
        public static Encoding GetEncoding(string filename)
        {
            // Read the BOM
            var bom = new byte[4];
            using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                file.Read(bom, 0, 4);
            }

            // Analyze the BOM
            if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76) return Encoding.UTF7;
            if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf) return Encoding.UTF8;
            if (bom[0] == 0xff && bom[1] == 0xfe) return Encoding.Unicode; //UTF-16LE
            if (bom[0] == 0xfe && bom[1] == 0xff) return Encoding.BigEndianUnicode; //UTF-16BE
            if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff) return Encoding.UTF32;
            return Encoding.GetEncoding(1252);
        }

        /// <summary>
        /// Splits on commas outside double-quoted text. A comma counts only if an even number of
        /// quotes follows it to the end of the line, so A,"B,C",D gives A, "B,C" and D, with the
        /// quotes kept in the field.
        /// </summary>
        public static string[] SplitCSV(string input)
        {
            var list = new List<string>();
            string str = null;
            System.Text.RegularExpressions.Regex CSVParser = new System.Text.RegularExpressions.Regex(",(?=(?:[^\"]*\"[^\"]*\")*(?![^\"]*\"))",
                System.Text.RegularExpressions.RegexOptions.Compiled);

            foreach (string field in CSVParser.Split(input))
            {
                str = field;
                list.Add(str);
            }
            return list.ToArray();
        }
    }
}
