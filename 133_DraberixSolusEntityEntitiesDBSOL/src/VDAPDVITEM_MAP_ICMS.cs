using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Base de VDAPDVITEM_BASE (mapa de ICMS dos itens vendidos no PDV)
    /// </summary>
    public class VDAPDVITEM_MAP_ICMS
    {
    }
}
