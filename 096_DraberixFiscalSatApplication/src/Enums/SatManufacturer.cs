/*
 * Implementation kinds that an ISatService reports. Values run from 0 in declared order, so
 * inserting a member renumbers every later one.
 */
namespace Draberix.Fiscal.Sat.Application.Enums
{
    public enum SatManufacturer
    {
        Bematech,
        BematechGo,
        Bematechll,
        ControliD,
        Custom,
        Daruma,
        Dimep,
        Elgin,
        Elginll,
        ElginSmart,
        Epson,
        Gertec,
        Kriptus,
        Nitere,
        Sweda,
        Tanca,
        InMemory
    }
}
