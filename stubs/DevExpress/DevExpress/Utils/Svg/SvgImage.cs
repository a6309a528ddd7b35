// Stand-in for DevExpress.Utils.Svg.SvgImage: holds the SVG document text; loadable from file/stream, serializable for designer resources.
using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;

namespace DevExpress.Utils.Svg
{
    [Serializable]
    public class SvgImage : ISerializable, ICloneable
    {
        private readonly string source;

        public SvgImage() : this(string.Empty) { }
        public SvgImage(Stream stream) : this(ReadAll(stream)) { }
        private SvgImage(string svgText)
        {
            source = svgText ?? string.Empty;
            Width = ReadSize("width"); Height = ReadSize("height");
        }
        protected SvgImage(SerializationInfo info, StreamingContext context) : this(ReadData(info)) { }

        public double Width { get; }
        public double Height { get; }
        public string Tag { get; set; }

        public static SvgImage FromFile(string path) => new SvgImage(File.ReadAllText(path));
        public static SvgImage FromStream(Stream stream) => new SvgImage(stream);
        public static SvgImage FromResources(string resourceName, System.Reflection.Assembly assembly)
        {
            using (var s = assembly.GetManifestResourceStream(resourceName))
                return s == null ? null : new SvgImage(s);
        }

        public void Save(Stream stream) { var b = Encoding.UTF8.GetBytes(source); stream.Write(b, 0, b.Length); }
        public void Save(string path) => File.WriteAllText(path, source);
        public override string ToString() => source;
        public object Clone() => new SvgImage(source);

        public void GetObjectData(SerializationInfo info, StreamingContext context) => info.AddValue("Data", Encoding.UTF8.GetBytes(source));

        private static string ReadAll(Stream stream) { using (var r = new StreamReader(stream)) return r.ReadToEnd(); }
        private static string ReadData(SerializationInfo info)
        {
            try { return Encoding.UTF8.GetString((byte[])info.GetValue("Data", typeof(byte[]))); } catch (SerializationException) { return string.Empty; }
        }
        private double ReadSize(string attr)
        {
            var m = Regex.Match(source, "<svg[^>]*\\s" + attr + "\\s*=\\s*[\"']([0-9.]+)", RegexOptions.IgnoreCase);
            return m.Success && double.TryParse(m.Groups[1].Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : 0;
        }
    }
}
