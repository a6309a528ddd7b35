/*
 * Bundles a picture with its metadata: integer height and width, an Imagebounds value, a key
 * string, a Geolocation and the image itself as a string. The three reference-type members start
 * null and the two integers start at 0. No member checks or converts its value.
 */
using System.Diagnostics;

namespace PelteDex.CommonFunctions.SiteDesigner.Settings
{
    public class Image
    {
        /// <summary>
        /// An int, unlike the double height and width in Geolocation, so fractional values cannot
        /// be stored here.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int heightField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Imagebounds imageBoundsField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private int widthField;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string keyField;

        /// <summary>
        /// Separate from this class's integer size fields; Geolocation keeps its own double width
        /// and height, and nothing here keeps the two pairs consistent.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private Geolocation geoLocationField;

        /// <summary>
        /// The picture is held as a string; this class neither decodes nor checks its content.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string imageField;

        public int height
        {
            get
            {
                return this.heightField;
            }
            set
            {
                this.heightField = value;
            }
        }

        public Imagebounds imageBounds
        {
            get
            {
                return this.imageBoundsField;
            }
            set
            {
                this.imageBoundsField = value;
            }
        }

        public int width
        {
            get
            {
                return this.widthField;
            }
            set
            {
                this.widthField = value;
            }
        }

        public string key
        {
            get
            {
                return this.keyField;
            }
            set
            {
                this.keyField = value;
            }
        }

        public Geolocation geoLocation
        {
            get
            {
                return this.geoLocationField;
            }
            set
            {
                this.geoLocationField = value;
            }
        }

        public string image
        {
            get
            {
                return this.imageField;
            }
            set
            {
                this.imageField = value;
            }
        }
    }
}
