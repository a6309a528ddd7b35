/*
 * Pairs a network label string with a settings object for that network.
 */
namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Networksetting
{
    public string network { get; set; }
    public Settings settings { get; set; }
}
