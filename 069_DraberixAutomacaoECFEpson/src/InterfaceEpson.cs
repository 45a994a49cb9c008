using System;
using System.Text;
using System.Runtime.InteropServices;

namespace Epson
{
    /// <summary>
    /// Calls of the Epson fiscal printer library (InterfaceEpson.dll), looked up in the current
    /// directory that ECF.EstruturaPastas sets (Drivers\ECF\Epson). ref string parameters must
    /// hold a buffer the library can fill.
    /// </summary>
    internal static class InterfaceEpson
    {
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Config_Corte_Papel(bool p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Config_Habilita_EAD(bool p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Config_Mensagem_Aplicacao(string p0, string p1);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Config_ReducaoZ_Automatica(bool p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Config_Serial_Impressora(string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Fiscal_Abrir_Cupom(string p0, string p1, string p2, string p3, int p4);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Fiscal_Cancelar_Cupom();
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Fiscal_Cancelar_Desconto_Acrescimo_ItemEX(string p0, bool p1);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Fiscal_Cancelar_Item(string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Fiscal_Dados_Consumidor(string p0, string p1, string p2, string p3, int p4);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Fiscal_Desconto_Acrescimo_ItemEX(string p0, string p1, short p2, bool p3, bool p4);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Fiscal_Desconto_Acrescimo_Subtotal(string p0, short p1, bool p2, bool p3);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Fiscal_Fechar_Cupom(bool p0, bool p1);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Fiscal_Imprimir_MensagemEX(string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Fiscal_Obter_SubTotal(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Fiscal_Pagamento(string p0, string p1, short p2, string p3, string p4);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Fiscal_Vender_Item(string p0, string p1, string p2, short p3, string p4, string p5, short p6, string p7, int p8);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Impressora_Abrir_Gaveta();
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Impressora_Avancar_Papel(int p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Impressora_Cortar_Papel();
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Abrir_CCD(string p0, string p1, short p2, string p3);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Abrir_Comprovante(string p0, string p1, string p2, string p3, int p4);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Abrir_Relatorio_Gerencial(string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Cancelar_CCD(string p0, string p1, short p2, string p3, string p4);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Cancelar_Comprovante();
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Cancelar_Desconto_Acrescimo_ItemEX(string p0, bool p1);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Cancelar_Item(string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Desconto_Acrescimo_Item(string p0, short p1, bool p2, bool p3);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Desconto_Acrescimo_Subtotal(string p0, short p1, bool p2, bool p3);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Fechar_CCD(bool p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Fechar_Comprovante(bool p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Fechar_Relatorio_Gerencial(bool p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Fundo_Troco(string p0, short p1);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Imprimir_LinhaEX(string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Nova_Via_CCD();
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Pagamento(string p0, string p1, short p2, string p3, string p4);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Sangria(string p0, short p1);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_NaoFiscal_Vender_Item(string p0, string p1, short p2);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Arredonda_Trunca_Fabricacao(ref string p0, ref string p1);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_AtoCOTEPE_SeparadoEX(string p0, int p1);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Casas_Decimais(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Contadores(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Dados_Impressora(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Dados_Jornada(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Dados_MF_MFD_Progresso(string p0, string p1, int p2, int p3, int p4, int p5, string p6, ref string p7);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Dados_Ultima_RZ(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Dados_Usuario(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Estado_Cupom(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Estado_Horario_Verao(ref bool p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Estado_ImpressoraEX(ref string p0, ref string p1, ref string p2, ref string p3);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Estado_Memoria_Fiscal(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_GT(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Hora_Relogio(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Informacao_Item(string p0, ref string p1);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Numero_ECF_Loja(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Numero_Ultimo_Item(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Tabela_Aliquotas(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Tabela_NaoFiscais(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Tabela_Pagamentos(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Tabela_Relatorios_Gerenciais(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Total_Acrescimos(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Total_Bruto(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Total_Cancelado(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Total_Descontos(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Valores_Cupom(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Venda_Bruta(ref string p0, ref string p1);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Venda_Liquida_ICMS(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Versao_DLL(ref string p0);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Obter_Versao_SWBasicoEX(ref string p0, ref string p1, ref string p2);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_RelatorioFiscal_Abrir_Jornada();
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_RelatorioFiscal_LeituraX();
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_RelatorioFiscal_Leitura_MF(string p0, string p1, int p2, ref string p3, string p4, int p5, int p6);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_RelatorioFiscal_RZ(string p0, string p1, int p2, ref string p3);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Serial_Abrir_Porta(int p0, int p1);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Serial_Abrir_PortaAD(ref string p0, ref string p1);
        [DllImport("InterfaceEpson.dll")]
        public static extern int EPSON_Sys_Log(string p0, int p1);
    }
}
