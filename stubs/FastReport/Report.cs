// Stand-in for the FastReport report renderer (FastReport.Report): loads a plain FastReport XML
// template (.frx), fills the [Name] and [Source.Column] placeholders of its text objects with the
// parameters and registered data, lays the bands out on pages and hands them to an export.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using FastReport.Export;

namespace FastReport
{
    /// <summary>
    /// A report built from a template: &lt;Report&gt;&lt;Dictionary&gt;&lt;Parameter Name=".."/&gt;&lt;/Dictionary&gt;
    /// &lt;ReportPage PaperWidth=".." PaperHeight=".."&gt; bands (a DataBand with DataSource repeats once per row)
    /// holding &lt;TextObject Left Top Width Height Text Font/&gt; (positions in pixels, paper in millimetres).
    /// </summary>
    public class Report : IDisposable
    {
        private const float PixelsPerMillimetre = 96f / 25.4f;
        private XElement _template = new XElement("Report");
        private readonly Dictionary<string, object> _parameters = new Dictionary<string, object>();
        private readonly Dictionary<string, List<Dictionary<string, object>>> _data = new Dictionary<string, List<Dictionary<string, object>>>();

        internal List<PreparedPage> PreparedPages { get; private set; }

        public void Load(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
                Load(stream);
        }

        public void Load(Stream stream)
        {
            _template = XDocument.Load(stream).Root;
            _parameters.Clear();
            // Nested parameters are stored under their own short name here. FastReport addresses
            // them by complex name, such as "Parent.Child", which is the form SetParameterValue
            // expects.
            foreach (XElement parameter in _template.Descendants("Parameter"))
                _parameters[(string)parameter.Attribute("Name")] = null;
            PreparedPages = null;
        }

        public void SetParameterValue(string complexName, object value)
        {
            _parameters[complexName] = value;
        }

        /// <summary>Registers every table of the data set under its table name.</summary>
        public void RegisterData(DataSet data)
        {
            foreach (DataTable table in data.Tables)
                RegisterData(table, table.TableName);
        }

        public void RegisterData(DataTable data, string name)
        {
            _data[name] = data.Rows.Cast<DataRow>()
                .Select(row => data.Columns.Cast<DataColumn>().ToDictionary(c => c.ColumnName, c => row[c]))
                .ToList();
        }

        /// <summary>Registers a list of objects; their public properties are the columns.</summary>
        public void RegisterData(IEnumerable data, string name)
        {
            _data[name] = data.Cast<object>()
                .Select(item => TypeDescriptor.GetProperties(item).Cast<PropertyDescriptor>().ToDictionary(p => p.Name, p => p.GetValue(item)))
                .ToList();
        }

        /// <summary>Builds the pages from the template and the values present now.</summary>
        public void Prepare()
        {
            // Prepare returns nothing here, unlike FastReport's Report.Prepare, which returns a
            // bool telling whether the report was prepared.
            PreparedPages = new List<PreparedPage>();
            foreach (XElement page in _template.Elements("ReportPage"))
            {
                float width = Number(page, "PaperWidth", 210) * PixelsPerMillimetre;
                float height = Number(page, "PaperHeight", 297) * PixelsPerMillimetre;
                float left = Number(page, "LeftMargin", 10) * PixelsPerMillimetre;
                float top = Number(page, "TopMargin", 10) * PixelsPerMillimetre;
                PreparedPage current = NewPage(width, height);
                float y = top;
                // Each band is laid out once, in template order, and only its direct TextObject
                // children are placed. FastReport also renders picture, line, shape and table
                // objects, and it repeats page header and footer bands on every page, which this
                // stub does not do.
                foreach (XElement band in page.Elements())
                {
                    string source = (string)band.Attribute("DataSource");
                    List<Dictionary<string, object>> rows;
                    if (source == null)
                        rows = new List<Dictionary<string, object>> { null };
                    else if (!_data.TryGetValue(source, out rows))
                        continue;
                    float bandHeight = Number(band, "Height", band.Elements("TextObject").Select(o => Number(o, "Top", 0) + Number(o, "Height", 0)).DefaultIfEmpty(0).Max());
                    foreach (Dictionary<string, object> row in rows)
                    {
                        if (y > top && y + bandHeight > height - top)
                        {
                            current = NewPage(width, height);
                            y = top;
                        }
                        foreach (XElement text in band.Elements("TextObject"))
                            current.Texts.Add(new PreparedText
                            {
                                Left = left + Number(text, "Left", 0),
                                Top = y + Number(text, "Top", 0),
                                Width = Number(text, "Width", 0),
                                Height = Number(text, "Height", 0),
                                FontName = Font(text, 0, "Arial"),
                                FontSize = float.Parse(Font(text, 1, "10pt").Replace("pt", ""), CultureInfo.InvariantCulture),
                                Text = Fill((string)text.Attribute("Text") ?? "", source, row)
                            });
                        y += bandHeight;
                    }
                }
            }
        }

        public void Export(ExportBase export, string fileName)
        {
            if (PreparedPages == null)
                Prepare();
            export.Export(PreparedPages, fileName);
        }

        public void Export(ExportBase export, Stream stream)
        {
            if (PreparedPages == null)
                Prepare();
            export.Export(PreparedPages, stream);
        }

        public void Dispose()
        {
            _data.Clear();
            PreparedPages = null;
        }

        private PreparedPage NewPage(float width, float height)
        {
            PreparedPage page = new PreparedPage { Width = width, Height = height };
            PreparedPages.Add(page);
            return page;
        }

        /// <summary>Replaces [Parameter] and [Source.Column]; a placeholder naming nothing known stays as written.</summary>
        private string Fill(string text, string bandSource, Dictionary<string, object> bandRow)
        {
            return Regex.Replace(text, @"\[([^\[\]]+)\]", match =>
            {
                string name = match.Groups[1].Value.Trim();
                object value;
                if (_parameters.TryGetValue(name, out value))
                    return Format(value);
                int dot = name.LastIndexOf('.');
                List<Dictionary<string, object>> rows;
                if (dot < 0 || !_data.TryGetValue(name.Substring(0, dot), out rows))
                    return match.Value;
                Dictionary<string, object> row = name.Substring(0, dot) == bandSource ? bandRow : rows.FirstOrDefault();
                return row != null && row.TryGetValue(name.Substring(dot + 1), out value) ? Format(value) : match.Value;
            });
        }

        private static string Format(object value)
        {
            return value == null || value is DBNull ? "" : Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        private static float Number(XElement element, string attribute, float defaultValue)
        {
            string value = (string)element.Attribute(attribute);
            return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Part of a Font attribute such as "Arial, 12pt" (0 = family, 1 = size).</summary>
        private static string Font(XElement text, int part, string defaultValue)
        {
            string[] parts = ((string)text.Attribute("Font") ?? "").Split(',');
            return parts.Length > part && parts[part].Trim().Length > 0 ? parts[part].Trim() : defaultValue;
        }
    }

    /// <summary>One laid-out page: its size and the filled text objects on it, in pixels.</summary>
    internal class PreparedPage
    {
        public float Width;
        public float Height;
        public List<PreparedText> Texts = new List<PreparedText>();
    }

    internal class PreparedText
    {
        public float Left, Top, Width, Height, FontSize;
        public string FontName, Text;
    }
}
