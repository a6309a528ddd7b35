/*
 * Holds one installation point: its height, identity and revision strings, location and color, the
 * lists of devices mounted there, and ids that tie it to an item, a parent item and a parent
 * installation point. The three device lists start empty, and every other reference property
 * starts null.
 */
using System.Collections.Generic;

namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Installationpoint
    {
        public double height
        {
            get;
            set;
        }

        public string id
        {
            get;
            set;
        }

        public string linkedId
        {
            get;
            set;
        }

        public string revision
        {
            get;
            set;
        }

        public Location location
        {
            get;
            set;
        }

        public string color
        {
            get;
            set;
        }

        /// <summary>
        /// Because the list starts empty, callers can add sensors without a null check. Setting it
        /// to null later brings that check back.
        /// </summary>
        public List<Imagesensor>imageSensors
        {
            get;
            set;
        } = new List<Imagesensor>();

        public List<Radar> radars
        {
            get;
            set;
        } = new List<Radar>();

        public List<Speaker> speakers
        {
            get;
            set;
        } = new List<Speaker>();

        public string itemId
        {
            get;
            set;
        }

        public string parentItemId
        {
            get;
            set;
        }

        public string parentInstallationPointId
        {
            get;
            set;
        }
    }
}
