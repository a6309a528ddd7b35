// Origin: where a relation comes from (written from its caller OriginConverter; no copy of it was in the repo).
namespace TelnoBex.PIAAPI.Classes.DataSource
{
    public enum Origin
    {
        Parent
    }
}
