/*
 * Stores a horizontal and vertical size as ints, both zero until set; Motion creates one by
 * default, so its resolution is non-null on a new Motion.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Resolution
    {
        private int _horizontal = new int();
        public int horizontal
        {
            get { return this._horizontal; }
            set { this._horizontal = value; }
        }
        private int _vertical = new int();
        public int vertical
        {
            get { return this._vertical; }
            set { this._vertical = value; }
        }
    }
}
