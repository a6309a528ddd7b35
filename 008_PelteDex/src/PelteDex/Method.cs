/*
 * Five named choices: Place, Load, Both, Inactive and Replace; no attached logic.
 */
using PelteDex.PridaDor.Functions;
using PelteDex.RenraBex;
using PelteDex.CommonFunctions.SiteDesigner;
using CalviRix.Class.Enums;

namespace PelteDex {
	public enum Method {
		Place,
		Load,
		Both,
		Inactive,
		Replace
	}
}
