/*
 * Shared enumerations for the application. They cover product entry and exit, the PIS and COFINS
 * tax kinds and their search keys, record and item edit states, label printing modes, person type
 * and tax regime, promotion kinds, selectable client data fields, and the external ordering
 * integrations.
 */
namespace Draberix.Solus.Enums {

    /// <summary>
    /// This class has no members of its own. It only groups its nested enums, which callers reach
    /// through it, as in enmProdutos.enmTipoES.ENTRADA.
    /// </summary>
    public class enmProdutos {

        public enum enmTipoES {
            ENTRADA,
            SAIDA
        }

        public enum enmTipo {
            PIS,
            COFINS          
        }

        public enum enmPesquisa {
            BASECALCCREDPIS,
            BASECALCCREDCOFINS,
            TIPOCREDAPURPERIODOPIS,
            TIPOCREDAPURPERIODOCOFINS,
            NATRECEITAPIS,
            NATRECEITACOFINS
        }
    }

    /// <summary>
    /// New is the first member, so it is the default value of an unassigned enmStatusReg.
    /// </summary>
    public enum enmStatusReg {
        New,
        Old,
        Old_Disabled,
        ImportedFromPedidoCompra
    }

    public enum enmStatusItem {
        Included,
        Modified,
        Excluded
    }

    /// <summary>
    /// These values are set explicitly, so their stored or compared integers stay 0 to 3 even if
    /// members are reordered.
    /// </summary>
    public enum enmTipoEmissaoEtiqueta {
        NaoImprime = 0,
        Lote = 1,
        LoteTotal = 2,
        Individual = 3
    }    

    public enum enmTipoPessoa { Fisica, Juridica }

    public enum enmRegimeTributario { RegimeNormal, SimplesNacional }

    public enum enmTipoPromocao {
        DescontoSimples,
        LeveXPagueY,
        LeveMaisPagueMenos
    }

    /// <summary>
    /// Nenhum comes first, so default(enmDadosCliente) means that no client field is selected.
    /// </summary>
    public enum enmDadosCliente {
        Nenhum,
        CodCli,
        TipoCli,
        TipoJurFis,
        RazaoSocial,
        Fantasia,
        Cnpj,
        IE,
        Cpf,
        RG,
        Endereco,
        Complemento,
        Bairro,
        Cep,
        CxPostal,
        Cidade,
        Estado,
        Email,
        WebSite,
        Fone,
        Fone2,
        Celular,
        Fax,
        Obs,
        Contato,
        EndCobr,
        ComplCobr,
        BairroCobr,
        CepCobr,
        EstadoCobr,
        CidadeCobr,
        EndEntrg,
        ComplEntrg,
        BairroEntrg,
        CepEntrg,
        EstadoEntrg,
        CidadeEntrg,
        DtCadast,
        DtAlteracao,
        DtNasc,
        Renda,
        Cargo,
        Empresa,
        FoneEmpr,
        PermiteBarrar,
        DiaVctoFatCard,
        BloqCartao,
        MotBloqCard,
        BloqCli,
        MotBloqCli,
        NrCartao,
        LimiteCred,
        Saldo,
        CentroCusto,
        CliAutorizado1,
        CliAutorizado2,
        Inativo,
        DtAlter,
        HrAlter,
        DataValCard
    }

    public enum enmTipoIntegracao {
        IFOOD,
        PEDEMAIS
    }
}
