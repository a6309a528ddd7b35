/*
 * Pairs a dhcp flag, false by default, with an Ipv4 object that is created up front, so ipV4 is
 * non-null on a new instance.
 */
namespace PelteDex.PridaDor.Functions.AllaZa.Classes.SiteDesignerSettings
{
    public class Networksetting
    {
        private bool _dhcp = new bool();
        public bool dhcp
        {
            get { return this._dhcp; }
            set { this._dhcp = value; }
        }
        private Ipv4 _ipV4 = new Ipv4();
        public Ipv4 ipV4
        {
            get { return this._ipV4; }
            set { this._ipV4 = value; }
        }
    }
}
