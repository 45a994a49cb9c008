/*
 * Holds one product record as a struct of public fields covering codes, quantities, prices,
 * percentages, flags and date and time values, so any caller can write any field directly. Start
 * returns a new record in which every field is assigned. Strings are set to empty, numbers to zero
 * and flags to false, and the date and time fields are filled from the system clock.
 */
using System;

namespace Draberix.Solus.Structs
{
    public struct ralmefenProdutos
    {
        //Campos do cadastro de produtos
        public string CodBarra;
        /// <summary>
        /// A new ralmefenProdutos() leaves these dates at DateTime.MinValue; Start sets them to today.
        /// </summary>
        public DateTime dtCadast;
        public DateTime dtAlter;
        public string Descricao;
        public string DescrNf;
        public string Unidade;
        public string UndCompra;
        public int QtdEmbal;
        public decimal QtdEmbalCpr;
        public string CodFabric;
        public string Referencia;
        public int CodGenero;
        public int CodGrupo;
        public int CodSubGrupo;
        public int CodFamilia;
        public decimal EstoAtu;
        public decimal EstoMin;
        public decimal PrecoEntr;
        public decimal PrecoCusto;
        public decimal PrecoMed;
        public decimal PrecoVend;
        public int CodTrib;
        public int CodAliq;
        public int CodAliqNf;
        public int CodClasIPI;
        public decimal PercIcmsCr;
        public decimal Perc_CredIcms;
        public decimal PercReduc;
        public string Obs;
        public decimal MargBrut;
        public decimal MargParam;
        public string Corredor;
        public int CodSetor;
        public string InfoBal;
        public string DescrBal;
        public int ValBalanca;
        public decimal Comissao;
        public int CodReceita;
        public bool Pesavel;
        public bool AplicaPis;
        public bool AplicCofins;
        public bool Promocao;
        public bool Embalagem;
        public bool Composicao;
        public bool Pegar_Peso;
        public bool Iss;
        public bool Combustivel;
        public bool Grade;
        public DateTime dtAlterPreco;
        public DateTime dtValidPreco;
        public int Terminal;
        public bool Imprime;
        public int CodSetorImp;
        public bool Inativo;
        public int CodProd;
        /// <summary>
        /// Unlike the dt fields, which Start truncates to midnight, hrAlter and hrAlterPreco keep
        /// the time of day.
        /// </summary>
        public DateTime hrAlter;
        public int QtdeEtiq;
        public decimal EstoIdeal;
        public int CodImp_Remota;
        public decimal LimiteCred;
        public bool ChecaLimite;
        public bool ProdAux;
        public bool ProdGeraAux;
        public DateTime hrAlterPreco;
        public int Garantia_Qtde;
        public string Garantia_Periodo;
        public decimal Peso_Liquido;
        public decimal Peso_Bruto;
        public decimal Dimensao_Largura;
        public decimal Dimensao_Altura;
        public decimal Dimensao_Prodfund;
        public string Dimensao_TipoMedida;
        public string Descricao_Tecnica;
        public bool Celular;
        public int Pontos;

        /// <summary>
        /// Start ignores the instance it is called on and returns a fresh record, so the result has
        /// to be assigned, as in p = p.Start(). It reads DateTime.Now six separate times, so the
        /// values can differ by a few ticks. Around midnight, the dt fields and the hr fields can
        /// fall on different days.
        /// </summary>
        public ralmefenProdutos Start()
        {
            // new ralmefenProdutos() already zeroes every field. The assignments below matter
            // mainly for strings, which would otherwise be null, and for dates, which would
            // otherwise be DateTime.MinValue. They also matter for decimals written as 0.00M.
            ralmefenProdutos r = new ralmefenProdutos();
            r.AplicaPis = false;
            r.AplicCofins = false;
            r.Celular = false;
            r.ChecaLimite = false;
            r.CodAliq = 0;
            r.CodAliqNf = 0;
            r.CodBarra = string.Empty;
            r.CodClasIPI = 0;
            r.CodFabric = string.Empty;
            r.CodFamilia = 0;
            r.CodGenero = 0;
            r.CodGrupo = 0;
            r.CodImp_Remota = 0;
            r.CodProd = 0;
            r.CodReceita = 0;
            r.CodSetor = 0;
            r.CodSetorImp = 0;
            r.CodSubGrupo = 0;
            r.CodTrib = 0;
            r.Combustivel = false;
            // 0.00M carries a scale of two, so Comissao.ToString() prints "0.00" rather than the
            // "0" of a default decimal, though it still compares equal to 0.
            r.Comissao = 0.00M;
            r.Composicao = false;
            r.Corredor = string.Empty;
            r.DescrBal = string.Empty;
            r.Descricao = string.Empty;
            r.Descricao_Tecnica = string.Empty;
            r.DescrNf = string.Empty;
            r.Dimensao_Altura = 0.00M;
            r.Dimensao_Largura = 0.00M;
            r.Dimensao_Prodfund = 0.00M;
            r.Dimensao_TipoMedida = string.Empty;
            // DateTime.Now.Date keeps today's date at 00:00:00. Called at 14:30, dtAlter gets
            // today at 00:00 while hrAlter below gets today at 14:30.
            r.dtAlter = DateTime.Now.Date;
            r.dtAlterPreco = DateTime.Now.Date;
            r.dtCadast = DateTime.Now.Date;
            r.dtValidPreco = DateTime.Now.Date;
            r.Embalagem = false;
            r.EstoAtu = 0.00M;
            r.EstoIdeal = 0.00M;
            r.EstoMin = 0.00M;
            r.Garantia_Periodo = string.Empty;
            r.Garantia_Qtde = 0;
            r.Grade = false;
            r.hrAlter = DateTime.Now;
            r.hrAlterPreco = DateTime.Now;
            r.Imprime = false;
            r.Inativo = false;
            r.InfoBal = string.Empty;
            r.Iss = false;
            r.LimiteCred = 0.00M;
            r.MargBrut = 0.00M;
            r.MargParam = 0.00M;
            r.Obs = string.Empty;
            r.Pegar_Peso = false;
            r.Perc_CredIcms = 0.00M;
            r.PercIcmsCr = 0.00M;
            r.PercReduc = 0.00M;
            r.Pesavel = false;
            r.Peso_Bruto = 0.00M;
            r.Peso_Liquido = 0.00M;
            r.PrecoCusto = 0.00M;
            r.PrecoEntr = 0.00M;
            r.PrecoMed = 0.00M;
            r.PrecoVend = 0.00M;
            r.ProdAux = false;
            r.ProdGeraAux = false;
            r.Promocao = false;
            r.QtdeEtiq = 0;
            r.QtdEmbal = 0;
            r.QtdEmbalCpr = 0.00M;
            r.Referencia = string.Empty;
            r.Terminal = 0;
            r.UndCompra = string.Empty;
            r.Unidade = string.Empty;
            r.ValBalanca = 0;
            // Pontos is set last, outside the alphabetical order used above. A field added to the
            // struct should be checked against this list to keep Start assigning every field.
            r.Pontos = 0;

            return r;
        }
    }
}
