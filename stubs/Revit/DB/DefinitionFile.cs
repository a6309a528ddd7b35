// Stand-in for Autodesk.Revit.DB.DefinitionFile: a shared parameter file, read and written in the
// host's tab-separated text form (*META / *GROUP / *PARAM lines).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Autodesk.Revit.DB
{
    public class DefinitionFile
    {
        internal DefinitionFile(string filename)
        {
            Filename = filename;
            Groups = new DefinitionGroups(this);
            Read();
        }

        public string Filename { get; }
        public DefinitionGroups Groups { get; }
        public bool IsValidObject { get { return true; } }

        private void Read()
        {
            var groupsById = new Dictionary<int, DefinitionGroup>();
            foreach (var line in File.ReadAllLines(Filename))
            {
                var cells = line.Split('\t');
                if (cells.Length >= 3 && cells[0] == "GROUP")
                {
                    int id;
                    if (!int.TryParse(cells[1], out id)) continue;
                    var g = new DefinitionGroup(this, id, cells[2]);
                    groupsById[id] = g;
                    Groups.items.Add(g);
                }
                else if (cells.Length >= 6 && cells[0] == "PARAM")
                {
                    Guid guid;
                    int groupId;
                    DefinitionGroup g;
                    if (!Guid.TryParse(cells[1], out guid) || !int.TryParse(cells[5], out groupId) || !groupsById.TryGetValue(groupId, out g)) continue;
                    string visible = cells.Length > 6 ? cells[6] : "1";
                    string description = cells.Length > 7 ? cells[7] : string.Empty;
                    string modifiable = cells.Length > 8 ? cells[8] : "1";
                    g.Definitions.items.Add(new ExternalDefinition(g, cells[2], guid, SpecOf(cells[3]), description, visible != "0", modifiable != "0"));
                }
            }
        }

        internal void Write()
        {
            var sb = new StringBuilder();
            sb.AppendLine("# This is a Revit shared parameter file.");
            sb.AppendLine("# Do not edit manually.");
            sb.AppendLine("*META\tVERSION\tMINVERSION");
            sb.AppendLine("META\t2\t1");
            sb.AppendLine("*GROUP\tID\tNAME");
            foreach (var g in Groups.items) sb.AppendLine("GROUP\t" + g.Id + "\t" + g.Name);
            sb.AppendLine("*PARAM\tGUID\tNAME\tDATATYPE\tDATACATEGORY\tGROUP\tVISIBLE\tDESCRIPTION\tUSERMODIFIABLE\tHIDEWHENNOVALUE");
            foreach (var g in Groups.items)
                foreach (var d in g.Definitions.items)
                    sb.AppendLine("PARAM\t" + d.GUID.ToString("D") + "\t" + d.Name + "\t" + TextOf(d.GetDataType()) + "\t\t" + g.Id + "\t" + (d.Visible ? "1" : "0") + "\t" + d.Description + "\t" + (d.UserModifiable ? "1" : "0") + "\t0");
            File.WriteAllText(Filename, sb.ToString());
        }

        private static readonly Dictionary<string, Func<ForgeTypeId>> specs = new Dictionary<string, Func<ForgeTypeId>>
        {
            { "TEXT", () => SpecTypeId.String.Text },
            { "INTEGER", () => SpecTypeId.Int.Integer },
            { "YESNO", () => SpecTypeId.Boolean.YesNo },
            { "LENGTH", () => SpecTypeId.Length },
            { "ANGLE", () => SpecTypeId.Angle },
            { "NUMBER", () => SpecTypeId.Number },
        };

        private static ForgeTypeId SpecOf(string text)
        {
            Func<ForgeTypeId> f;
            if (specs.TryGetValue(text ?? string.Empty, out f)) return f();
            return text != null && text.StartsWith("autodesk.") ? new ForgeTypeId(text) : SpecTypeId.String.Text;
        }

        private static string TextOf(ForgeTypeId spec)
        {
            foreach (var kv in specs) if (kv.Value() == spec) return kv.Key;
            return spec?.TypeId ?? "TEXT";
        }
    }
}
