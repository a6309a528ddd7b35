// Origin: where a relation comes from (read by OriginConverter).
namespace TelnoBex.PIAAPI.Classes.DataSource
{
    public enum Origin
    {
        Parent
    }
}
