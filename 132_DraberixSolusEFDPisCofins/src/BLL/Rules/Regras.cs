using System;
using System.Linq;

namespace Draberix.Solus.EFD.PisCofins.BLL.Rules
{
    /// <summary>Entry/exit kind of a CFOP (CDCFOP.TIPOES); an operation's kind is compared with it.</summary>
    public enum CFOPTipoES
    {
        Nenhum,
        Entrada,
        Saida,
        Ambos,
        OperacoesEntrada = Entrada,
        OperacoesSaida = Saida
    }

    /// <summary>What a CFOP does for PIS/COFINS (CDCFOP.TIPOOPERACAO: C credit, D revenue).</summary>
    public enum CFOPReceita
    {
        Nenhum,
        GeraCredito,
        GeraReceita
    }

    /// <summary>CFOP rules read from CDCFOP, as CST reads its tables.</summary>
    public class CFOP
    {
        static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.CDCFOP> _DataSource;

        /// <summary>The CFOPs of the period (QueryObjects.CDCFOPQuery) until another source is set.</summary>
        static IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.CDCFOP> DataSource
        {
            get { return _DataSource ?? (_DataSource = Globals.DBSOLUSQueries.CDCFOPQuery); }
        }

        public static void SetDataSource(IQueryable<Draberix.Solus.Entity.Entities.DBSOLUS.SAF.CDCFOP> datasource)
        {
            _DataSource = datasource;
        }

        public static CFOPTipoES GetTipoES(string codCfop)
        {
            var cfop = DataSource.FirstOrDefault(c => c.CODCFOP == codCfop);
            switch (cfop == null ? null : cfop.TIPOES)
            {
                case "E": return CFOPTipoES.Entrada;
                case "S": return CFOPTipoES.Saida;
                case null: return CFOPTipoES.Nenhum;
                default: return CFOPTipoES.Ambos;
            }
        }

        public static CFOPReceita GetTipoReceita(string codCfop)
        {
            var cfop = DataSource.FirstOrDefault(c => c.CODCFOP == codCfop);
            switch (cfop == null ? null : cfop.TIPOOPERACAO)
            {
                case "C": return CFOPReceita.GeraCredito;
                case "D": return CFOPReceita.GeraReceita;
                default: return CFOPReceita.Nenhum;
            }
        }
    }

    /// <summary>PIS amounts: base = item total - discount + freight + insurance + other expenses + financial expenses + IPI.</summary>
    public class PIS
    {
        public static decimal GetValorBasePIS(decimal total, decimal desconto, decimal frete, decimal seguro, decimal despesas, decimal financeiras, decimal ipi)
        {
            return total - desconto + frete + seguro + despesas + financeiras + ipi;
        }

        public static decimal GetValorBasePISSSemIcms(decimal basePis, decimal icms)
        {
            return basePis - icms;
        }

        public static decimal GetValorPIS(decimal basePis, decimal percentual)
        {
            return basePis * percentual / 100;
        }
    }

    /// <summary>COFINS amounts, on the same base as PIS.</summary>
    public class COFINS
    {
        public static decimal GetValorBaseCOFINS(decimal total, decimal desconto, decimal frete, decimal seguro, decimal despesas, decimal financeiras, decimal ipi)
        {
            return total - desconto + frete + seguro + despesas + financeiras + ipi;
        }

        public static decimal GetValorBaseCOFINSSemIcms(decimal baseCofins, decimal icms)
        {
            return baseCofins - icms;
        }

        public static decimal GetValorCOFINS(decimal baseCofins, decimal percentual)
        {
            return baseCofins * percentual / 100;
        }
    }
}
