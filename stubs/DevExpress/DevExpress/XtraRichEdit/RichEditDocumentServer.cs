// Stand-in for DevExpress.XtraRichEdit.RichEditDocumentServer: a rich edit document without a control. It loads a Word
// template (.dotx) and saves Word documents (.docx) through the Open XML SDK (DocumentFormat.OpenXml): the template's
// styles, headers and footers are kept (with the results of their simple fields as set through the document); the body
// is written from the document's blocks: the template's own paragraphs as read, new paragraphs, and the tables with their
// cells' text, widths, merged cells and styles (a style made through TableStyles.CreateNew is added to the styles part).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using DevExpress.Drawing.Printing;
using DevExpress.XtraRichEdit.API.Native;
using OX = global::DocumentFormat.OpenXml;
using Pkg = global::DocumentFormat.OpenXml.Packaging;
using W = global::DocumentFormat.OpenXml.Wordprocessing;
using A = global::DocumentFormat.OpenXml.Drawing;
using DW = global::DocumentFormat.OpenXml.Drawing.Wordprocessing;
using PIC = global::DocumentFormat.OpenXml.Drawing.Pictures;

namespace DevExpress.XtraRichEdit
{
    public class RichEditDocumentServer
    {
        /// <summary>The loaded template package: the base of a saved document.</summary>
        private byte[] template;

        public RichEditDocumentServer() { Document = new Document(null); }

        public Document Document { get; private set; }
        public RichEditDocumentServerOptions Options { get; } = new RichEditDocumentServerOptions();

        public bool CreateNewDocument()
        {
            Document = new Document(null);
            template = null;
            return true;
        }

        /// <summary>Loads a .dotx/.docx as the new document's template: its body, table styles, page, headers and footers.</summary>
        public void LoadDocumentTemplate(string fileName, DocumentFormat format)
        {
            if (format != DocumentFormat.Dotx && format != DocumentFormat.OpenXml) throw new NotSupportedException("Only Word (Open XML) templates are read here.");
            byte[] bytes = File.ReadAllBytes(fileName);
            var doc = new Document(null);
            using (var stream = new MemoryStream(bytes))
            using (var word = Pkg.WordprocessingDocument.Open(stream, false))
            {
                var main = word.MainDocumentPart;
                var styles = new Dictionary<string, TableStyle>();
                foreach (var s in main.StyleDefinitionsPart?.Styles?.Elements<W.Style>() ?? Enumerable.Empty<W.Style>())
                {
                    if (s.Type == null || s.Type.Value != W.StyleValues.Table) continue;
                    var style = new TableStyle { Name = s.StyleName?.Val?.Value ?? s.StyleId?.Value, FromTemplate = true };
                    styles[s.StyleId?.Value ?? style.Name] = style;
                    doc.TableStyles.Add(style);
                }
                var body = main.Document.Body;
                foreach (var block in body.ChildElements)
                {
                    if (block is W.Table t)
                    {
                        var table = ReadTable(doc, t, styles);
                        doc.Tables.Add(table);
                        doc.blocks.Add(table);
                    }
                    else if (!(block is W.SectionProperties)) doc.blocks.Add(block.CloneNode(true));
                }
                var section = doc.Sections[0];
                var sectPr = body.Elements<W.SectionProperties>().LastOrDefault();
                if (sectPr != null)
                {
                    foreach (var r in sectPr.Elements<W.HeaderReference>())
                        section.headers[PartType(r.Type)] = ReadPart(((Pkg.HeaderPart)main.GetPartById(r.Id)).Header);
                    foreach (var r in sectPr.Elements<W.FooterReference>())
                        section.footers[PartType(r.Type)] = ReadPart(((Pkg.FooterPart)main.GetPartById(r.Id)).Footer);
                    var size = sectPr.GetFirstChild<W.PageSize>();
                    if (size != null)
                    {
                        section.Page.Landscape = size.Orient != null && size.Orient.Value == W.PageOrientationValues.Landscape;
                        uint w = size.Width?.Value ?? 0, h = size.Height?.Value ?? 0, shortSide = Math.Min(w, h), longSide = Math.Max(w, h);
                        section.Page.PaperKind = shortSide == 11906 && longSide == 16838 ? DXPaperKind.A4 : shortSide == 12240 && longSide == 15840 ? DXPaperKind.Letter : DXPaperKind.Custom;
                    }
                }
            }
            Document = doc;
            template = bytes;
        }

        /// <summary>Writes the document as a Word document (.docx), on its template when one was loaded.</summary>
        public void SaveDocument(string fileName, DocumentFormat format)
        {
            if (format != DocumentFormat.OpenXml) throw new NotSupportedException("Only Word documents (OpenXml, .docx) are written here.");
            using (var stream = new MemoryStream())
            {
                if (template != null) stream.Write(template, 0, template.Length);
                using (var word = template != null ? Pkg.WordprocessingDocument.Open(stream, true) : Pkg.WordprocessingDocument.Create(stream, OX.WordprocessingDocumentType.Document))
                {
                    if (template != null) word.ChangeDocumentType(OX.WordprocessingDocumentType.Document);
                    var main = word.MainDocumentPart ?? word.AddMainDocumentPart();
                    if (main.Document == null) main.Document = new W.Document(new W.Body());
                    var body = main.Document.Body;
                    var sectPr = body.Elements<W.SectionProperties>().LastOrDefault() ?? new W.SectionProperties();
                    sectPr.Remove();
                    body.RemoveAllChildren();
                    WriteStyles(main);
                    if (Document.text.Length > 0) foreach (var line in Document.text.Split('\n')) body.Append(Paragraph(line));
                    foreach (var block in Document.blocks)
                        body.Append(block is Table t ? WriteTable(main, t) : block is string s ? Paragraph(s) : block is Image image ? new W.Paragraph(Picture(main, image)) : ((OX.OpenXmlElement)block).CloneNode(true));
                    WritePage(sectPr, Document.Sections[0].Page);
                    body.Append(sectPr);
                    foreach (var r in sectPr.Elements<W.HeaderReference>())
                        if (Document.Sections[0].headers.TryGetValue(PartType(r.Type), out var header)) WriteFields(((Pkg.HeaderPart)main.GetPartById(r.Id)).Header, header);
                    foreach (var r in sectPr.Elements<W.FooterReference>())
                        if (Document.Sections[0].footers.TryGetValue(PartType(r.Type), out var footer)) WriteFields(((Pkg.FooterPart)main.GetPartById(r.Id)).Footer, footer);
                    if (Document.DocumentProperties.Created != default(DateTime)) word.PackageProperties.Created = Document.DocumentProperties.Created;
                    main.Document.Save();
                }
                File.WriteAllBytes(fileName, stream.ToArray());
            }
        }

        private static HeaderFooterType PartType(OX.EnumValue<W.HeaderFooterValues> type)
        {
            if (type == null || type.Value == W.HeaderFooterValues.Default) return HeaderFooterType.Primary;
            return type.Value == W.HeaderFooterValues.First ? HeaderFooterType.First : HeaderFooterType.Even;
        }

        /// <summary>A header/footer's text; each simple field (w:fldSimple) adds its code, then its result, as a Field.</summary>
        private static SubDocument ReadPart(OX.OpenXmlElement part)
        {
            var sub = new SubDocument();
            foreach (var e in part.Descendants())
            {
                if (e is W.SimpleField f)
                {
                    string code = f.Instruction?.Value ?? string.Empty, result = string.Concat(f.Descendants<W.Text>().Select(x => x.Text));
                    sub.Fields.fields.Add(new Field(sub, sub.text.Length, code.Length, result.Length));
                    sub.text += code + result;
                }
                else if (e is W.Text t && !t.Ancestors<W.SimpleField>().Any()) sub.text += t.Text;
            }
            return sub;
        }

        /// <summary>Puts each simple field's result (as the document holds it) into the part, in the format of its first run.</summary>
        private static void WriteFields(OX.OpenXmlPartRootElement part, SubDocument sub)
        {
            var fields = part.Descendants<W.SimpleField>().ToList();
            for (int i = 0; i < fields.Count && i < sub.Fields.Count; i++)
            {
                var format = fields[i].GetFirstChild<W.Run>()?.RunProperties?.CloneNode(true);
                fields[i].RemoveAllChildren<W.Run>();
                var run = new W.Run();
                if (format != null) run.Append(format);
                run.Append(new W.Text(sub.Fields[i].Result) { Space = OX.SpaceProcessingModeValues.Preserve });
                fields[i].Append(run);
            }
            part.Save();
        }

        private static Table ReadTable(Document doc, W.Table source, Dictionary<string, TableStyle> styles)
        {
            var table = new Table(doc, 0, 0);
            string styleId = source.GetFirstChild<W.TableProperties>()?.TableStyle?.Val?.Value;
            if (styleId != null && styles.TryGetValue(styleId, out var style)) table.Style = style;
            foreach (var row in source.Elements<W.TableRow>())
            {
                var cells = row.Elements<W.TableCell>().ToList();
                table.InsertRow(table.rows.Count, cells.Count);
                for (int c = 0; c < cells.Count; c++)
                {
                    var cell = table.rows[table.rows.Count - 1][c];
                    cell.Text = string.Join("\n", cells[c].Elements<W.Paragraph>().Select(p => p.InnerText));
                    cell.ColumnSpan = cells[c].TableCellProperties?.GridSpan?.Val?.Value ?? 1;
                }
            }
            return table;
        }

        private static W.Paragraph Paragraph(string text)
        {
            return text.Length == 0 ? new W.Paragraph() : new W.Paragraph(new W.Run(new W.Text(text) { Space = OX.SpaceProcessingModeValues.Preserve }));
        }

        /// <summary>A run holding the picture inline (as PNG in an image part), 3 inches wide.</summary>
        private int pictureCount;
        private W.Run Picture(Pkg.MainDocumentPart main, Image image)
        {
            var part = main.AddNewPart<Pkg.ImagePart>("image/png", null);
            using (var png = new MemoryStream())
            {
                image.Save(png, System.Drawing.Imaging.ImageFormat.Png);
                png.Position = 0;
                part.FeedData(png);
            }
            long cx = 2743200, cy = image.Width > 0 ? cx * image.Height / image.Width : cx;
            uint id = (uint)++pictureCount;
            string name = "Picture " + id;
            var picture = new PIC.Picture(
                new PIC.NonVisualPictureProperties(new PIC.NonVisualDrawingProperties { Id = 0U, Name = name }, new PIC.NonVisualPictureDrawingProperties()),
                new PIC.BlipFill(new A.Blip { Embed = main.GetIdOfPart(part) }, new A.Stretch(new A.FillRectangle())),
                new PIC.ShapeProperties(new A.Transform2D(new A.Offset { X = 0L, Y = 0L }, new A.Extents { Cx = cx, Cy = cy }), new A.PresetGeometry(new A.AdjustValueList()) { Preset = A.ShapeTypeValues.Rectangle }));
            var inline = new DW.Inline(
                new DW.Extent { Cx = cx, Cy = cy },
                new DW.DocProperties { Id = id, Name = name },
                new DW.NonVisualGraphicFrameDrawingProperties(new A.GraphicFrameLocks { NoChangeAspect = true }),
                new A.Graphic(new A.GraphicData(picture) { Uri = "http://schemas.openxmlformats.org/drawingml/2006/picture" }))
            { DistanceFromTop = 0U, DistanceFromBottom = 0U, DistanceFromLeft = 0U, DistanceFromRight = 0U };
            return new W.Run(new W.Drawing(inline));
        }

        private static string StyleId(string name) => new string((name ?? "Table").Where(char.IsLetterOrDigit).ToArray());

        private W.Table WriteTable(Pkg.MainDocumentPart main, Table table)
        {
            var props = new W.TableProperties();
            if (table.Style != null) props.Append(new W.TableStyle { Val = table.Style.FromTemplate ? TemplateStyleId(table) : StyleId(table.Style.Name) });
            props.Append(table.AutoFitBehavior == AutoFitBehaviorType.AutoFitToWindow
                ? new W.TableWidth { Type = W.TableWidthUnitValues.Pct, Width = "5000" }
                : new W.TableWidth { Type = W.TableWidthUnitValues.Auto, Width = "0" });
            props.Append(new W.TableLook { Val = "04A0" }); // first row and first column formatted, rows banded
            var result = new W.Table(props);
            int columns = table.rows.Count == 0 ? 0 : table.rows.Max(r => r.Sum(c => c.ColumnSpan));
            result.Append(new W.TableGrid(Enumerable.Range(0, columns).Select(i => new W.GridColumn())));
            foreach (var row in table.rows)
            {
                var tr = new W.TableRow();
                foreach (var cell in row)
                {
                    var cellProps = new W.TableCellProperties(cell.PreferredWidthType == WidthType.Fixed
                        ? new W.TableCellWidth { Type = W.TableWidthUnitValues.Dxa, Width = ((int)Math.Round(cell.PreferredWidth * 4.8f)).ToString() }
                        : new W.TableCellWidth { Type = W.TableWidthUnitValues.Auto, Width = "0" });
                    if (cell.ColumnSpan > 1) cellProps.Append(new W.GridSpan { Val = cell.ColumnSpan });
                    var tc = new W.TableCell(cellProps);
                    foreach (var line in cell.Text.TrimEnd('\n').Split('\n')) tc.Append(Paragraph(line));
                    foreach (var image in cell.Images) tc.Append(new W.Paragraph(Picture(main, image)));
                    tr.Append(tc);
                }
                result.Append(tr);
            }
            return result;
        }

        /// <summary>A template style keeps the id it had in the template (found again by its name).</summary>
        private string TemplateStyleId(Table table) => templateStyleIds.TryGetValue(table.Style.Name, out var id) ? id : StyleId(table.Style.Name);
        private readonly Dictionary<string, string> templateStyleIds = new Dictionary<string, string>();

        /// <summary>Adds the styles made through TableStyles.CreateNew (borders, cell shading, conditional parts) to the styles part.</summary>
        private void WriteStyles(Pkg.MainDocumentPart main)
        {
            var part = main.StyleDefinitionsPart ?? main.AddNewPart<Pkg.StyleDefinitionsPart>();
            if (part.Styles == null) part.Styles = new W.Styles();
            templateStyleIds.Clear();
            foreach (var s in part.Styles.Elements<W.Style>())
                if (s.StyleName?.Val?.Value != null && s.StyleId?.Value != null) templateStyleIds[s.StyleName.Val.Value] = s.StyleId.Value;
            foreach (var style in Document.TableStyles.Where(s => !s.FromTemplate))
            {
                string id = StyleId(style.Name);
                if (part.Styles.Elements<W.Style>().Any(s => s.StyleId?.Value == id)) continue;
                var written = new W.Style { Type = W.StyleValues.Table, CustomStyle = true, StyleId = id };
                written.Append(new W.StyleName { Val = style.Name });
                written.Append(new W.StyleTableProperties(new W.TableBorders(
                    new W.InsideHorizontalBorder { Val = Line(style.TableBorders.InsideHorizontalBorder.LineStyle), Size = 4, Color = Hex(style.TableBorders.InsideHorizontalBorder.LineColor) },
                    new W.InsideVerticalBorder { Val = Line(style.TableBorders.InsideVerticalBorder.LineStyle), Size = 4, Color = Hex(style.TableBorders.InsideVerticalBorder.LineColor) })));
                if (!style.CellBackgroundColor.IsEmpty) written.Append(new W.StyleTableCellProperties(Shading(style.CellBackgroundColor)));
                foreach (var part2 in style.ConditionalStyleProperties.styles.Where(c => !c.CellBackgroundColor.IsEmpty))
                    written.Append(new W.TableStyleProperties(new W.TableStyleConditionalFormattingTableCellProperties(Shading(part2.CellBackgroundColor))) { Type = Override(part2.ConditionType) });
                part.Styles.Append(written);
            }
            part.Styles.Save();
        }

        private static W.Shading Shading(Color color) => new W.Shading { Val = W.ShadingPatternValues.Clear, Color = "auto", Fill = Hex(color) };
        private static string Hex(Color color) => color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");

        private static W.BorderValues Line(TableBorderLineStyle style)
        {
            switch (style)
            {
                case TableBorderLineStyle.None: return W.BorderValues.None;
                case TableBorderLineStyle.Thick: return W.BorderValues.Thick;
                case TableBorderLineStyle.Double: return W.BorderValues.Double;
                case TableBorderLineStyle.Dotted: return W.BorderValues.Dotted;
                case TableBorderLineStyle.Dashed: return W.BorderValues.Dashed;
                default: return W.BorderValues.Single;
            }
        }

        private static W.TableStyleOverrideValues Override(ConditionalTableStyleFormattingTypes type)
        {
            switch (type)
            {
                case ConditionalTableStyleFormattingTypes.FirstRow: return W.TableStyleOverrideValues.FirstRow;
                case ConditionalTableStyleFormattingTypes.LastRow: return W.TableStyleOverrideValues.LastRow;
                case ConditionalTableStyleFormattingTypes.FirstColumn: return W.TableStyleOverrideValues.FirstColumn;
                case ConditionalTableStyleFormattingTypes.LastColumn: return W.TableStyleOverrideValues.LastColumn;
                case ConditionalTableStyleFormattingTypes.OddRowBanding: return W.TableStyleOverrideValues.Band1Horizontal;
                case ConditionalTableStyleFormattingTypes.EvenRowBanding: return W.TableStyleOverrideValues.Band2Horizontal;
                case ConditionalTableStyleFormattingTypes.OddColumnBanding: return W.TableStyleOverrideValues.Band1Vertical;
                case ConditionalTableStyleFormattingTypes.EvenColumnBanding: return W.TableStyleOverrideValues.Band2Vertical;
                case ConditionalTableStyleFormattingTypes.TopLeftCell: return W.TableStyleOverrideValues.NorthWestCell;
                case ConditionalTableStyleFormattingTypes.TopRightCell: return W.TableStyleOverrideValues.NorthEastCell;
                case ConditionalTableStyleFormattingTypes.BottomLeftCell: return W.TableStyleOverrideValues.SouthWestCell;
                case ConditionalTableStyleFormattingTypes.BottomRightCell: return W.TableStyleOverrideValues.SouthEastCell;
                default: return W.TableStyleOverrideValues.WholeTable;
            }
        }

        /// <summary>The section's paper size (A4/Letter) and orientation.</summary>
        private static void WritePage(W.SectionProperties sectPr, SectionPage page)
        {
            uint w, h;
            if (page.PaperKind == DXPaperKind.A4) { w = 11906; h = 16838; }
            else if (page.PaperKind == DXPaperKind.Letter) { w = 12240; h = 15840; }
            else return;
            var size = sectPr.GetFirstChild<W.PageSize>();
            if (size == null)
            {
                size = new W.PageSize();
                var before = sectPr.Elements<W.HeaderReference>().Cast<OX.OpenXmlElement>().Concat(sectPr.Elements<W.FooterReference>()).LastOrDefault();
                if (before != null) before.InsertAfterSelf(size); else sectPr.PrependChild(size);
            }
            size.Width = page.Landscape ? h : w;
            size.Height = page.Landscape ? w : h;
            size.Orient = page.Landscape ? W.PageOrientationValues.Landscape : W.PageOrientationValues.Portrait;
        }
    }
}
