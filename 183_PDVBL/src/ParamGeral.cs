/*
 * Holds a company's general parameters: CPF and CNPJ validation switches, the rounding-rule text,
 * and digit counts for values, quantities and scale readings. It also holds working directories, a
 * help-server URL, barcode complements, four payment-method ids and password digit counts. It has
 * no behaviour, and ParamPdv repeats these fields in its general-parameter region with two more
 * payment-method slots.
 */
using Draberix.Solus.GB;
using System;

namespace PDV.BL
{
    public class ParamGeral
    {
        #region Atributos Públicos

        public int IdEmpresa { get; set; }
        public int IdParamGeral { get; set; }

        public short ValidaCpf { get; set; }
        public short ValidaCnpj { get; set; }
        public string Regraiat { get; set; }
        public int NumDigitoVlr { get; set; }
        public int NumDigitoQtde { get; set; }
        public int NumDigitoBalanca { get; set; }

        public String DirImgProduto { get; set; }
        public string DirArqImpressao { get; set; }
        public string UrlSrvHelp { get; set; }

        public string CodBarraComplConsumacao { get; set; }
        public string CodBarraComplCouvert { get; set; }

        public int IdFormaPgto1 { get; set; }
        public int IdFormaPgto2 { get; set; }
        public int IdFormaPgto3 { get; set; }
        public int IdFormaPgto4 { get; set; }

        public String DirArqNfp { get; set; }
        public String DirArqServidor { get; set; }
        public String DirArqCfe { get; set; }


        public int SenhaNumeroDigitosPDV { get; set; }
        public int SenhaNumeroDigitosSenha { get; set; }
       
        #endregion

        #region Metodos



        #endregion

    }
}
