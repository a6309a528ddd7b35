using Autodesk.Revit.DB;
using System;

namespace CalviRix.Class.Enums
{
    /// <summary>
    /// The EnumGuid attribute wraps the hardcoded GUID that is required by Revit while creating the shared parameters.
    /// Each shared parameter has it’s unique GUID (like unique identification) once the GUID is hardcoded to the shared parameter file.
    /// Extends the System.Attribute. 
    /// Properties are defined in the class for targeting the instance of the shared parameter with its specification and group definition like 
    /// whether the shared parameter is instance parameter or type parameter, to which Revit categories the shared parameter binds, 
    /// whether the shared parameters could vary between groups, and whether the shared parameter is visible.
    /// </summary>
    public class EnumGuid : Attribute
    {
        // The arguments as SharedParameters in EnumShared.cs gives them: name, GUID, binding, data type, group, two flags, categories.
        public EnumGuid(string name, string guid, BindingType binding, SpecTypeEnum type, BuiltInParameterGroup group, bool allowVaryBetweenGroups, bool visible, params BuiltInCategory[] categories)
        {
            Name = name; Guid.TryParse(guid, out Guid); /* the GUID texts in EnumShared.cs are not well-formed: those leave Guid empty */ _binding = binding; Type = type; Group = group;
            _allowVaryBetweenGroups = allowVaryBetweenGroups; _Visible = visible; _Categories = categories;
        }
        public SpecTypeEnum Type;
        public BuiltInParameterGroup Group;

        /// <summary>
        /// This is the Enum Guid field. It holds the globally unique identifier (GUID), unique across computers, 
        /// for the shared parameters. 
        /// </summary>
        public Guid Guid;
        /// <summary>
        /// following is the Enum Name field. It holds the name of the shared parameters which will be unique within the file. 
        /// If two shared parameters have the same name and the same GUID, 
        /// Revit will treat them as the same shared parameter. No two shared parameters in the file may have the same name.
        /// </summary>
        public string Name = string.Empty;
        /// <summary>
        /// The following Binding field holds the binding type of the shared parameter, either an instance binding or a type binding. 
        /// Whether to bind the parameter to Revit element as an instance of the shared parameter or as a type of the shared parameter.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BindingType _binding;
        /// <summary>
        /// Query the parameter binding type 
        /// </summary>
        public BindingType Binding
        {
            // Plain storage; no check ties the binding type to the categories.
            get { return _binding; }
            set { _binding = value; }
        }
        /// <summary>
        /// The built-in categories (OST_) the shared parameter binds to, such as OST_Walls or OST_StructuralColumns.
        /// The categories control which types of Revit elements can act as hosts for the parameter.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private BuiltInCategory[] _Categories;
        /// <summary>
        /// Query the categories the parameter binds to
        /// </summary>
        public BuiltInCategory[] Categories
        {
            // May stay null when the attribute does not set it; readers have to allow for that.
            get { return _Categories; }
            set { _Categories = value; }
        }

        /// <summary>
        /// The AllowVaryBetweenGroups field describes whether the parameter may have different values in the instances of element groups. 
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _allowVaryBetweenGroups = false;
        /// <summary>
        /// If true, the parameter may have different values in the instances of element groups.
        /// </summary>
        public bool AllowVaryBetweenGroups
        {
            // False unless the attribute sets it.
            get { return _allowVaryBetweenGroups; }
            set { _allowVaryBetweenGroups = value; }
        }
        /// <summary>
        /// If true, the parameter is visible to the user.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool _Visible = true;

        /// <summary>
        /// Query the visibility of the Parameter
        /// </summary>
        public bool Visible
        {
            // True unless the attribute sets it.
            get { return _Visible; }
            set { _Visible = value; }
        }
    }
}
