/*
 * Mutable settings holder for a family update: path, source file, target family, two flags and a
 * bindable list of parameter associations, with the strings starting empty rather than null.
 */
using System.ComponentModel;

namespace CalviRix.Forms
{
    public class FamilyUpdaterConfiguration
    {
        public string FamilyPath { get; set; } = string.Empty;

        public string SourceFile { get; set; } = string.Empty;

        public string TargetFamily { get; set; } = string.Empty;

        public bool SpecifyName { get; set; } = false;

        public bool CleanupFiles { get; set; } = false;

        public BindingList<AssociateParameter> AssociateParameters { get; set; } = new();
    }
}
