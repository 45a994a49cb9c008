using System;

namespace Draberix.Solus.Entity.Entities.DBSOLUS
{
    /// <summary>
    /// Objeto de entidade para a tabela CDSUBGRUPOS (subgrupo de um grupo de um gênero)
    /// </summary>
    public class CDSUBGRUPOS : ICloneable
    {
        public int CODSUBGRUPO { get; set; }
        public int CODGRUPO { get; set; }
        public int CODGENERO { get; set; }
        public string DESCRICAO { get; set; }
        public string INATIVO { get; set; }
        public string USA_NO_PDA { get; set; }

        public object Clone()
        {
            return this.MemberwiseClone();
        }
    }
}
