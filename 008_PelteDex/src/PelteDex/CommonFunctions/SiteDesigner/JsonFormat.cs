/*
 * Three output choices: None, Pretty and PrettyTabbed, with no logic.
 */
using log4net;
using System.Xml.Serialization;
using System.Linq.Expressions;

namespace PelteDex.CommonFunctions.SiteDesigner {
    public enum JsonFormat {
        None, Pretty, PrettyTabbed
    }
}
