using System;
using System.Collections.Generic;
using Draberix.Forms;

namespace Draberix.Models
{
    /// <summary>Kind of a record field (RAttribute): numbers and dates lose their separators.</summary>
    public enum FieldType
    {
        Alphanumeric,
        Numeric
    }
}

namespace Draberix.Solus.EFD.PisCofins
{
    /// <summary>Record writer: fills its block's static list of records.</summary>
    public interface IRegistroDAO
    {
        void Retrieve();
    }

    /// <summary>A block: builds its records and gives their lines.</summary>
    public interface IBlocoBO
    {
        void Gerar();
        string ArquivoDigitalBloco { get; }
    }

    /// <summary>The bookkeeping file generator.</summary>
    public interface IEFD
    {
        void GerarArquivoDigital(List<ucItemList> list, Action<int> increment);
    }

    public enum CSTTipoPisCofins
    {
        PIS,
        COFINS
    }

    /// <summary>Entry/exit kind of a CST; an operation's kind is compared with it.</summary>
    public enum CSTTipoES
    {
        Nenhum,
        Entrada,
        Saida,
        Ambos,
        OperacoesEntrada = Entrada,
        OperacoesSaida = Saida
    }

    public enum TipoNota
    {
        NFENTRADA,
        NFFAT
    }

    public enum TipoParticipante
    {
        Cliente,
        Fornecedor
    }

    /// <summary>Financial postings by the screen that made them (LANC_FIN.IDLANCTELAS holds the name).</summary>
    public enum LancTelas
    {
        E,
        F
    }
}

namespace SAF
{
    public enum enmTipoEmpresa
    {
    }

    public enum enmBloco
    {
    }
}
