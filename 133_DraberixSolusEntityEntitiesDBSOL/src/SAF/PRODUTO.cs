using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS.SAF
{
    /// <summary>
    /// Base dos cadastros de produto do SAF: as colunas de CDPRODUTOS
    /// </summary>
    public class PRODUTO : CDPRODUTOS
    {
    }
}
