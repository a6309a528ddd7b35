/*
 * Loads a comma-separated table whose first line is a header row, lets callers overwrite the
 * version column in every data row, and writes the table back to the same path. Read is the only
 * member that fills an instance: it detects the encoding from the file's first bytes, keeps the
 * header cells, and turns each later line into a FamilyTypeLine through SplitCSV. UpdateVersion
 * changes both a row's Version property and its cell list, so Save, which writes only the cell
 * lists, picks the change up. Save reuses the encoding Read found, so text is written back in the
 * encoding it was read in.
 */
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
        /// The header cell that marks the version column; HasVersion, VersionHeaderIndex and Read
        /// compare against the same text written out literally, so a change here has to be made in
        /// all of them.
        /// </summary>
        public const string VersionParameterName = "AXIS Version##OTHER##";

        private FileInfo _file;

        /// <summary>
        /// Stays null unless Read sets it, in which case Save falls back to ASCII.
        /// </summary>
        private Encoding _encoding;

        /// <summary>
        /// Header cells in file order; a header's index is also the index of its cell in every
        /// row's Values.
        /// </summary>
        private List<string> _headers = new List<string>();

        private List<FamilyTypeLine> _values = new List<FamilyTypeLine>();

        public bool HasVersion
        {
            get
            {
                // An exact, case-sensitive match against a whole header cell.
                bool result = GetHeaders().Contains("AXIS Version##OTHER##");
                return result;
            }
        }

        /// <summary>
        /// Returns -1 when no header matches, otherwise its position; for headers "Name,Width,AXIS
        /// Version##OTHER##" it returns 2. Read adds 1 to this, so -1 leaves a row's length
        /// unchanged.
        /// </summary>
        private int VersionHeaderIndex()
        {
            int result = ((!HasVersion) ? (-1) : GetHeaders().IndexOf("AXIS Version##OTHER##"));
            return result;
        }

        /// <summary>
        /// Returns true only when at least one row changed; it returns false when the version
        /// column is absent or every row already holds Version. Rows that already match are
        /// skipped, so calling it twice with the same value returns false the second time.
        /// </summary>
        public bool UpdateVersion(string Version)
        {
            bool flag = false;
            int num = VersionHeaderIndex();
            bool result;
            if (num < 0)
            {
                result = false;
            }
            else
            {
                foreach (FamilyTypeLine value in GetValues())
                {
                    bool flag2 = Version != value.Version;
                    if (flag2)
                    {
                        flag = true;
                        value.Version = Version;
                        // Read gives every row a slot up to the version column, so num is in range.
                        value.Values[num] = Version;
                    }
                }
                result = flag;
            }

            return result;
        }

        public void Save()
        {
            // FileMode.OpenOrCreate does not truncate, so without this delete a shorter output
            // would leave the old file's trailing bytes in place.
            bool flag = GetFile().Exists;
            if (flag)
            {
                System.IO.File.Delete(GetFile().FullName);
            }

            Encoding encoding = Encoding.ASCII;
            bool flag2 = GetFileEncoding() != null;
            if (flag2)
            {
                encoding = GetFileEncoding();
            }

            // Creates the parent folder if it is missing; does nothing when it already exists.
            GetFile().Directory.Create();
            StreamWriter streamWriter = new StreamWriter(new FileStream(GetFile().FullName, FileMode.OpenOrCreate, FileAccess.ReadWrite), encoding);
            try
            {
                // Cells are joined with "," so each row keeps the comma layout Read expects.
                string value = string.Join(",", GetHeaders().ToArray()) ?? "";
                streamWriter.WriteLine(value);
                foreach (FamilyTypeLine value2 in GetValues())
                {
                    string value3 = string.Join(",", value2.Values.ToArray()) ?? "";
                    streamWriter.WriteLine(value3);
                }
            }
            finally
            {
                // Disposing in finally flushes buffered text and releases the file handle even
                // when a write throws.
                streamWriter.Dispose();
            }
        }

        private FileInfo GetFile()
        {
            FileInfo result = _file;
            return result;
        }

        private void SetFile(FileInfo value)
        {
            _file = value;
        }

        private List<string> GetHeaders()
        {
            List<string> result = _headers;
            return result;
        }

        private void SetHeaders(List<string> value)
        {
            _headers = value;
        }

        private List<FamilyTypeLine> GetValues()
        {
            List<FamilyTypeLine> result = _values;
            return result;
        }

        private void SetValues(List<FamilyTypeLine> value)
        {
            _values = value;
        }

        private Encoding GetFileEncoding()
        {
            Encoding result = _encoding;
            return result;
        }

        private void SetFileEncoding(Encoding value)
        {
            _encoding = value;
        }

        /// <summary>
        /// An empty file yields no headers and no rows. Every later line becomes one row, blank
        /// lines included.
        /// </summary>
        public static FamilyTypesFile Read(FileInfo TextFile)
        {
            FamilyTypesFile fileObject = new FamilyTypesFile();
            fileObject.SetFile(TextFile);
            fileObject.SetFileEncoding(GetEncoding(TextFile.FullName));
            int num = 0;
            string[] lines = System.IO.File.ReadAllLines(TextFile.FullName, fileObject.GetFileEncoding());
            FamilyTypeLine fileLine;
            int columnIndex;
            string[] array;
            foreach (string text in lines)
            {
                bool flag = num == 0;
                if (flag)
                {
                    // Headers are split on every comma, without the quote handling that SplitCSV
                    // applies to data rows.
                    fileObject.SetHeaders(new List<string>(text.Split(',')));
                    num++;
                    continue;
                }

                fileLine = new FamilyTypeLine();
                fileObject.GetValues().Add(fileLine);
                columnIndex = 0;
                array = SplitCSV(text);
                // Long enough for the version column at least, so a row missing its trailing cells
                // can still be stamped; a row that holds the version cell keeps its own length.
                fileLine.Values = new List<string>(new string[Math.Max(array.Length, fileObject.VersionHeaderIndex() + 1)]);
                string[] array2 = array;
                foreach (string value in array2)
                {
                    // A cell is matched to the header at its own position, so cell 2 of a row is
                    // read as the column named by header 2.
                    string text2 = fileObject.GetHeaders()[columnIndex];
                    bool flag2 = columnIndex == 0;
                    // The first cell is taken as TypeName whatever its header says.
                    if (flag2)
                    {
                        fileLine.TypeName = value;
                    }
                    else
                    {
                        bool flag3 = text2 == "AXIS Version##OTHER##";
                        if (flag3)
                        {
                            // Copying the version cell into Version lets UpdateVersion compare
                            // values without indexing into Values.
                            fileLine.Version = value;
                        }
                    }

                    // Every cell, TypeName and Version included, is also kept at its position so
                    // that Save writes the whole row back.
                    fileLine.Values[columnIndex] = value;
                    columnIndex++;
                }
            }

            return fileObject;
        }

        /// <summary>
        /// Picks an encoding from the byte-order mark in the first four bytes; files without a
        /// known mark are read as Windows-1252 (ANSI).
        /// </summary>
        public static Encoding GetEncoding(string filename)
        {
            // A file shorter than four bytes leaves the unread slots at zero.
            byte[] buffer = new byte[4];
            FileStream fileStream = new FileStream(filename, FileMode.Open, FileAccess.Read);
            try
            {
                fileStream.Read(buffer, 0, 4);
            }
            finally
            {
                fileStream.Dispose();
            }

            // The checks run in this order and the first match wins; any other start falls through
            // to the final default.
            bool flag = buffer[0] == 43 && buffer[1] == 47 && buffer[2] == 118;
            Encoding result;
            if (flag)
            {
                result = Encoding.UTF7;
            }
            else
            {
                bool flag2 = buffer[0] == 239 && buffer[1] == 187 && buffer[2] == 191;
                if (flag2)
                {
                    result = Encoding.UTF8;
                }
                else
                {
                    bool flag3 = buffer[0] == byte.MaxValue && buffer[1] == 254;
                    if (flag3)
                    {
                        result = Encoding.Unicode;
                    }
                    else
                    {
                        bool flag4 = buffer[0] == 254 && buffer[1] == byte.MaxValue;
                        if (flag4)
                        {
                            result = Encoding.BigEndianUnicode;
                        }
                        else
                        {
                            bool flag5 = buffer[0] == 0 && buffer[1] == 0 && buffer[2] == 254 && buffer[3] == byte.MaxValue;
                            if (flag5)
                            {
                                result = Encoding.UTF32;
                            }
                            else
                            {
                                result = Encoding.GetEncoding(1252);
                            }
                        }
                    }
                }
            }

            return result;
        }

        public static string[] SplitCSV(string input)
        {
            // Each match is one field: an optional leading comma, then either a quoted run that
            // may contain commas or an unquoted run without commas or quotes, followed by a comma
            // or the end of the line.
            Regex csvSplit = new Regex("(?:^|,)(?=[^\"]|(\")?)\"?((?(1)[^\"]*|[^,\"]*))\"?(?=,|$)", RegexOptions.Compiled);
            List<string> output = new List<string>();

            string field = null;

            foreach (Match match in csvSplit.Matches(input))
            {
                field = match.Value;
                bool flag = field.Length == 0;
                if (flag)
                {
                    output.Add("");
                }

                // match.Value holds the leading comma and any quotes; only the comma is removed.
                // For a,"b,c" the result is a and "b,c" with its quotes kept, so Save's plain join
                // writes the quoted field back unchanged.
                output.Add(field.TrimStart(','));
            }

            return output.ToArray();
        }
    }
}
