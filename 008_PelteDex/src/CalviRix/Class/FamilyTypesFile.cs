using CalviRix.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;

namespace CalviRix.Class
{
    /// <summary>
    /// Holds a type catalog as a header row of column names plus one value row per type, kept in
    /// file order so it can be written back in the same layout.
    /// </summary>
    public class FamilyTypesFile
    {
        #region Constants
        /// <summary>
        /// A type row counts as versioned only when a header column matches this exact text, suffix
        /// included.
        /// </summary>
        public const string VersionParameterName = "AXIS Version##OTHER##";
        #endregion

        #region Fields
        private FileInfo _FullName;
        private Encoding _Encoding;
        private List<string> _ColumnNames = new List<string>();
        private List<FamilyTypeLine> _TypeLines = new List<FamilyTypeLine>();
        #endregion

        #region Constructor
        /// <summary>
        /// Default Constructor
        /// </summary>
        public FamilyTypesFile()
        {
        }
        #endregion

        #region Properties
        //File Attributes
        private FileInfo FullName { get => _FullName; set => _FullName = value; }
        private List<string> ColumnNames { get => _ColumnNames; set => _ColumnNames = value; }
        private List<FamilyTypeLine> TypeLines { get => _TypeLines; set => _TypeLines = value; }
        private Encoding FileEncoding { get => _Encoding; set => _Encoding = value; }
        //File Has Version Data
        public bool HasVersion { get => ColumnNames.Contains(VersionParameterName); }
        #endregion

        #region Methods
        #region Private Methods
        private int GetVersionIndex()
        {
            // Without a version column there is nothing to stamp, so callers get -1 and must treat
            // it as absent.
            if (!HasVersion)
                return -1;

            return ColumnNames.IndexOf(VersionParameterName);
        }
        #endregion
        /// <summary>
        /// Update Version Data
        /// </summary>
        /// <param name="Version">Version Number</param>
        /// <returns>Could Update</returns>
        public bool UpdateVersion(string Version)
        {
            var returnValue = false;
            var colIdx = GetVersionIndex();

            // A catalog without the version column is never changed, and false is returned.
            if (colIdx < 0)
                return false;

            foreach (var typeLine in TypeLines)
            {
                // Only rows whose stored version differs are rewritten, so the result is true only
                // when at least one row actually changed.
                if (Version != typeLine.Version)
                {
                    returnValue = true;
                    typeLine.Version = Version;
                    // The cached Version and the raw value list are both set, because Save writes
                    // from Values alone.
                    typeLine.Values[colIdx] = Version;
                }
            }

            return returnValue;
        }
        /// <summary>
        /// Save File and Overwrite Already Existing File
        /// </summary>
        public void Save()
        {
            // ASCII is only the default for a file never read; a file read with no recognised byte
            // order mark keeps the Windows-1252 that GetEncoding found.
            var encoding = Encoding.ASCII;
            StreamWriter ssw;

            // The old file is removed first so the new content never trails leftover bytes from a
            // longer previous file.
            if (FullName.Exists)
                File.Delete(FullName.FullName);

            if (FileEncoding != null)
                encoding = FileEncoding;

            // Creating the directory is harmless when it already exists and lets a save go to a
            // folder that has not been made yet.
            FullName.Directory.Create();
            ssw = new StreamWriter(new FileStream(FullName.FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite), encoding);

            try
            {
                //Build ColumnNames
                var columnString = string.Join(ResourceStrings.GetString(271195842), ColumnNames.ToArray()) ?? string.Empty;
                ssw.WriteLine(columnString);

                //Build Type Lines
                foreach (var typeLine in TypeLines)
                {
                    var typeLineString = string.Join(ResourceStrings.GetString(271195842), typeLine.Values.ToArray()) ?? string.Empty;
                    ssw.WriteLine(typeLineString);
                }

                return;
            }
            finally
            {
                // The writer is disposed even when a write fails, which flushes its buffer and
                // releases the file handle.
                ssw.Dispose();
            }
        }
        #endregion

        #region Static Methods
        /// <summary>
        ///  Read CSV File
        /// </summary>
        /// <param name="TextFile">File To Read</param>
        /// <returns>FamilyTypesFile</returns>
        public static FamilyTypesFile Read(FileInfo TextFile)
        {
            // Counts only whether the header line has been consumed; it stays at 1 after the first
            // line.
            var iter = default(int);
            var returnValue = new FamilyTypesFile();
            returnValue.FullName = TextFile;
            returnValue.FileEncoding = GetEncoding(TextFile.FullName);
            var lines = File.ReadAllLines(TextFile.FullName, returnValue.FileEncoding);

            //Parse Lines
            foreach (var line in lines)
            {
                //Column Names
                if (iter == 0)
                {
                    // Header names are split on plain commas, so a quoted column name holding a
                    // comma would shift every later index.
                    returnValue.ColumnNames = new List<string>(line.Split(','));
                    iter++;
                    continue;
                }

                //Family Lines
                var typeLine = new FamilyTypeLine();
                returnValue.TypeLines.Add(typeLine);

                var strIdx = 0;
                var rowValues = SplitCSV(line);
                var valueList = new string[Math.Max(rowValues.Length, returnValue.GetVersionIndex() + 1)];
                // The value list is long enough for the version column at least, so a row missing
                // its trailing fields can still be stamped; a row that holds the version field keeps
                // its own length.
                typeLine.Values = new List<string>(valueList);

                //Parse CSV Values
                foreach (var rowValue in rowValues)
                {
                    // Throws when a row has more fields than the header has names.
                    var columnName = returnValue.ColumnNames[strIdx];

                    // The first column is always treated as the type name, whatever its header
                    // says.
                    if (strIdx == 0)
                        typeLine.TypeName = rowValue;
                    else if (columnName == VersionParameterName)
                        typeLine.Version = rowValue;

                    typeLine.Values[strIdx] = rowValue;
                    strIdx++;
                }

            }

            return returnValue;
        }
        /// <summary>
        /// Infer File Encoding
        /// </summary>
        /// <param name="filename">File To Inspect</param>
        /// <returns>Encoding</returns>
        public static Encoding GetEncoding(string filename)
        {
            // Read the BOM
            var bom = new byte[4];
            // A file shorter than four bytes leaves the unread BOM slots at zero, which matches
            // none of the signatures.
            using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                file.Read(bom, 0, 4);
            }
            // Analyze the BOM
            if (bom[0] == 0x2b && bom[1] == 0x2f && bom[2] == 0x76) return Encoding.UTF7;
            if (bom[0] == 0xef && bom[1] == 0xbb && bom[2] == 0xbf) return Encoding.UTF8;
            // UTF-16LE is checked before UTF-32 here, so a UTF-32LE file, which starts FF FE 00
            // 00, is reported as UTF-16LE.
            if (bom[0] == 0xff && bom[1] == 0xfe) return Encoding.Unicode; //UTF-16LE
            if (bom[0] == 0xfe && bom[1] == 0xff) return Encoding.BigEndianUnicode; //UTF-16BE
            if (bom[0] == 0 && bom[1] == 0 && bom[2] == 0xfe && bom[3] == 0xff) return Encoding.UTF32;
            return Encoding.GetEncoding(1252);
        }
        /// <summary>
        /// Split CSV Values
        /// </summary>
        /// <param name="input">CSV Row</param>
        /// <returns>string[]</returns>
        public static string[] SplitCSV(string input)
        {
            // Matches a comma only when an even number of quote characters follows it, meaning the
            // comma lies outside any quoted field.
            var regex = new Regex(@"(,)(?=(?:[^""]|""[^""]*"")*$)", RegexOptions.Compiled);
            var list = new List<string>();
            string Curr = null;

            // Each match covers just a separator comma, so the result is built from the text
            // between the separators.
            var start = 0;
            foreach (Match match in regex.Matches(input))
            {
                Curr = input.Substring(start, match.Index - start);
                list.Add(Curr);
                start = match.Index + match.Length;
            }

            list.Add(input.Substring(start));

            return list.ToArray();
        }
        #endregion
    }
}
