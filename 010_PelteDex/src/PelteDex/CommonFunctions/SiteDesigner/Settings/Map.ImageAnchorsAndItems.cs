/*
 * Describes one site map: its image file, pixel width and height, and scale, plus four corner
 * anchors, a background position, a north angle and the objects placed on it.
 */
using System.Collections.Generic;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings;

public class Map
{
    public string id { get; set; }
    public string revision { get; set; }
    public string name { get; set; }
    public string fileName { get; set; }
    public string size { get; set; }
    public int width { get; set; }
    public int height { get; set; }
    public double imageScale { get; set; }
    public bool rotation { get; set; }
    public string type { get; set; }
    public Backgroundposition backgroundPosition { get; set; }
    public Topleft topLeft { get; set; }
    public Topright topRight { get; set; }
    public Bottomleft bottomLeft { get; set; }
    public Bottomright bottomRight { get; set; }
    /// <summary>
    /// Has no initializer, so it stays null unless something sets it, and readers must allow for
    /// that.
    /// </summary>
    public List<Mapitem> items { get; set; }
    public double northAngle { get; set; }
}
