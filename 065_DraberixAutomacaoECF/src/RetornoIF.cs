/*
 * Turns numeric result codes into MensagemIF objects that pair the code with a Portuguese message,
 * and bundles such objects into a holder with one main result, a list of errors and one warning.
 * RetornaMensagem is the single lookup. A switch maps each known integer to a fixed text, integers
 * without a case fall back to code -1 and a generic text, and an exception's message, when given,
 * is appended. The constructor fills the holder through that same lookup, so a new instance reads
 * as an unidentified result with no warning until callers overwrite it.
 */
using System;
using System.Collections.Generic;

namespace Draberix.Automacao.ECF
{
    /// <summary>
    /// A result holder whose three properties are all filled by RetornaMensagem, so from
    /// construction on every slot carries a code and a text rather than null. The public constants
    /// and the nested enum give names to codes in the same table. That lets callers write
    /// RetornaMensagem(SUCESSO) or compare Retorno.Codigo with ERRO instead of using bare numbers.
    /// After the constructor, nothing in the class changes the properties again; callers set or
    /// replace them through the public setters.
    /// </summary>
    public class RetornoIF
    {        
        /// <summary>
        /// Main outcome slot. After construction it holds Codigo -1 with "Retorno não
        /// identificado.", the same pair RetornaMensagem gives for any code outside its table. A
        /// Codigo of -1 here therefore cannot tell "never set" apart from "set from an unknown
        /// code". Reading Retorno.Codigo right after construction cannot hit a null, because the
        /// constructor always assigns it. A caller that assigns null through the public setter
        /// removes that guarantee.
        /// </summary>
        public MensagemIF Retorno { get; set; }
        /// <summary>
        /// Collects any number of error messages. The constructor gives each instance its own empty
        /// list, so Erros.Count is 0 for a fresh holder and Add works without a null check. Order
        /// and duplicates are whatever callers add, and the same code may appear more than once.
        /// Nothing in this class sorts, filters or de-duplicates the entries.
        /// </summary>
        public List<MensagemIF> Erros { get; set; }
        /// <summary>
        /// Single warning slot, seeded with code 250, "Sem aviso.". Unlike Retorno's default, this
        /// is a real table entry, so its Codigo is 250 and not -1. A test for "no warning" has to
        /// compare Codigo with 250; a test against -1 would treat the fresh default as a warning.
        /// The neighbouring codes 249 and 251 to 254 carry paper, battery, compacting and drawer
        /// texts.
        /// </summary>
        public MensagemIF Aviso { get; set; }

        /// <summary>Code names some drivers use for this table.</summary>
        public const int STATUS_ECF_SEM_RETORNO_ECF = -1;
        /// <summary>
        /// 0 is the first case of the lookup, so RetornaMensagem(ERRO) gives Codigo 0 with the
        /// DLL-execution failure text. STATUS_ECF_SEM_RETORNO_ECF above holds -1, which is the
        /// Codigo the lookup falls back to when no case matches. Comparing a result with that
        /// constant therefore also catches every code missing from the table, not just an explicit
        /// -1.
        /// </summary>
        public const int ERRO = 0;
        /// <summary>
        /// 1 maps to "Operação realizada com sucesso." and equals enmRetornos.ESTORNOOK. A value
        /// cast from that enum member and this constant select the same table entry.
        /// </summary>
        public const int SUCESSO = 1;
        /// <summary>
        /// 2 maps to "Erro do Método.". When passed with an exception to the two-argument overload,
        /// the exception text is glued on without a space. Example: RetornaMensagem(TryCatchMsg,
        /// ex) with ex.Message "Falha" yields Codigo 2 and "Erro do Método.Falha".
        /// </summary>
        public const int TryCatchMsg = 2;
        /// <summary>
        /// RetornaMensagem(124) returns Codigo 124 with "CCD não aberto.", because 124 is an
        /// ordinary case in the switch. The constant adds no handling of its own; whether 124
        /// counts as success is decided by the code that compares with it.
        /// </summary>
        public const int SUCESSO_ECF_SEM_CCD_PENDENTE = 124;
        /// <summary>
        /// 597 is likewise a plain table entry: RetornaMensagem(597) returns Codigo 597 and "Não
        /// foi possível imprimir nova via", a text with no closing period, like much of the 470 to
        /// 620 block.
        /// </summary>
        public const int ERRO_ECF_SEM_CCD_PARA_SEGUNDA_VIA = 597;

        /// <summary>Result codes the PDV compares TEF results with (0 failure, 1 success).</summary>
        public enum enmRetornos
        {
            /// <summary>
            /// Same numeric value as the ERRO constant, so (int)enmRetornos.ERRO passed to
            /// RetornaMensagem yields case 0's text with Codigo 0. The enum does not convert
            /// implicitly to int, so a cast is needed to use the lookup or to compare with the int
            /// constants.
            /// </summary>
            ERRO = 0,
            /// <summary>
            /// Value 1 lines up with SUCESSO and with the "Operação realizada com sucesso." entry.
            /// The enum has just these two members, so any other result value has no name here even
            /// if the table has a text for it.
            /// </summary>
            ESTORNOOK = 1
        }

        /// <summary>
        /// Builds a holder in a known default state: the main result is the unknown-code fallback,
        /// the error list is empty and the warning is the explicit "no warning" entry. Both
        /// messages go through RetornaMensagem. Changing the fallback text or the text for 250
        /// therefore changes what every new holder shows.
        /// </summary>
        public RetornoIF()
        {
            // -1 matches no case in the switch, so the lookup takes its fallback branch. It
            // returns Codigo -1 with "Retorno não identificado.", the value
            // STATUS_ECF_SEM_RETORNO_ECF names.
            this.Retorno = RetornaMensagem(-1);
            // A new list per instance, so two holders never share an error list unless a caller
            // assigns the same one to both.
            this.Erros = new List<MensagemIF>();
            // 250 is a table entry, so the warning starts with Codigo 250 rather than the -1
            // fallback.
            this.Aviso = RetornaMensagem(250);
        }

        /// <summary>
        /// Shortcut for lookups with no exception. Passing null as the exception means the second
        /// overload appends nothing, so the result is exactly the table text. Example:
        /// RetornaMensagem(7) gives Codigo 7 and "Impressora Desligada.", while
        /// RetornaMensagem(9999) gives Codigo -1 and "Retorno não identificado.". Each call returns
        /// a new object.
        /// </summary>
        public static MensagemIF RetornaMensagem(int cod)
        {
            // The null here fails the first check of the append condition, so no exception text is
            // added.
            return RetornaMensagem(cod, null);
        }

        /// <summary>
        /// Maps any int to a new MensagemIF. It clears the fields to a sentinel, lets the switch
        /// fill in a table text, and then keeps the input code or falls back to -1 and a generic
        /// text. Last, it appends the exception's message if there is one. The result is never null
        /// and its Mensagem is never empty. Codigo equals cod for table entries and -1 otherwise,
        /// so an explicit -1 and an unknown code such as 469 come back the same. The method is
        /// static and touches no fields, so calls do not affect each other.
        /// </summary>
        public static MensagemIF RetornaMensagem(int cod, Exception exception)
        {
            // A fresh object on every call, so callers may change Mensagem or Codigo on the
            // returned value without affecting later lookups or other holders.
            MensagemIF msg = new MensagemIF();
            // Null is the sentinel that the check after the switch reads as "no case matched".
            // This works because every case assigns a non-empty literal.
            msg.Mensagem = null;
            // Provisional code. It stays -1 unless the known-code branch after the switch copies
            // cod in.
            msg.Codigo = -1;
            // There is no default label, so values below 0, above 620 and gaps inside the range
            // such as 468 and 469 leave Mensagem null and reach the fallback. Several texts repeat
            // under different codes: 112, 249 and 262 all report paper out or cover open, and 549
            // and 602 both read "Itens em excesso". Callers should tell results apart by Codigo,
            // not by comparing Mensagem.
            switch (cod)
            {
                // Codes 0 to 2 are the general outcomes that the ERRO, SUCESSO and TryCatchMsg
                // constants name: DLL-call failure, success and a method error.
                case 0: msg.Mensagem = "Erro durante a execução da função da DLL."; break;
                case 1: msg.Mensagem = "Operação realizada com sucesso."; break;
                case 2: msg.Mensagem = "Erro do Método."; break;
                // From 3 to 31 the table lists failures around calling the DLL. These cover bad
                // parameters, registry keys, and opening, configuring and closing the
                // communication port. They also cover log and file access, missing auxiliary DLLs
                // and dates outside the range of issued documents or reductions.
                case 3: msg.Mensagem = "Parâmetro incorreto."; break;
                case 4: msg.Mensagem = "Alíquota (Situação tributária) não programada."; break;
                case 5: msg.Mensagem = "Chave do Registry não encontrada."; break;
                case 6: msg.Mensagem = "Erro ao Abrir a porta de Comunicação."; break;
                case 7: msg.Mensagem = "Impressora Desligada."; break;
                case 8: msg.Mensagem = "Erro no Número do Banco."; break;
                case 9: msg.Mensagem = "Erro ao Gravar as informações no arquivo de Status ou de Retorno de Info."; break;
                case 10: msg.Mensagem = "Erro ao Fechar a porta de Comunicação."; break;
                case 11: msg.Mensagem = "O ECF não tem a forma de pagamento e não permite cadastrar esta forma."; break;
                case 12: msg.Mensagem = "A função executou o comando porém o ECF sinalizou Erro."; break;
                case 13: msg.Mensagem = "Forma de Pagamento não Programada."; break;
                case 14: msg.Mensagem = "Totalizador nao ECF Não Vinculado não Programado."; break;
                case 15: msg.Mensagem = "Foi Detectado Erro ou Warning na Impressora."; break;
                case 16: msg.Mensagem = "Time-Out."; break;
                case 17: msg.Mensagem = "Tag XML Inválida."; break;
                case 18: msg.Mensagem = "Problemas ao Criar Chave no Registry."; break;
                case 19: msg.Mensagem = "Erro ao Gravar LOG."; break;
                case 20: msg.Mensagem = "Erro ao abrir arquivo."; break;
                case 21: msg.Mensagem = "Fim de arquivo."; break;
                case 22: msg.Mensagem = "Erro na tag de formatação DHTML."; break;
                case 23: msg.Mensagem = "Erro Configurar a Porta de Comunicação."; break;
                case 24: msg.Mensagem = "Parâmetro inválido ou ponteiro nulo de parâmetro."; break;
                case 25: msg.Mensagem = "Erro ao LER ou ESCREVER arquivo."; break;
                case 26: msg.Mensagem = "Erro arquivo corrompido."; break;
                case 27: msg.Mensagem = "Não foram encontradas as DLLs auxiliares (lebin.dll e LeituraMFDBin.dll)."; break;
                case 28: msg.Mensagem = "Data informada é inferior ao primeiro documento emitido."; break;
                case 29: msg.Mensagem = "Data informada é maior que a ultima redução Z impressa."; break;
                case 30: msg.Mensagem = "Não possui movimento fiscal."; break;
                case 31: msg.Mensagem = "Porta de comunicação ocupada."; break;
                // 32 to 34 concern the PAF registration file: GT updated, serial number already
                // present, connected ECF not registered. 35 to 53 report the state of the MF and
                // MFD memories: damaged, not connected, exhausted, not initialized or replaced.
                case 32: msg.Mensagem = "GT foi atualizado no arquivo de registro do PAF."; break;
                case 33: msg.Mensagem = "O número de série já existe no arquivo do PAF."; break;
                case 34: msg.Mensagem = "ECF conectado não cadastrado no arquivo do PAF."; break;
                case 35: msg.Mensagem = "MFD Danificada."; break;
                case 36: msg.Mensagem = "Erro ao abrir arquivos .idx/.dat/.mf."; break;
                case 37: msg.Mensagem = "Intervalo solicitado não é válido."; break;
                case 38: msg.Mensagem = "Impressora não identificada durante download dos binários."; break;
                case 39: msg.Mensagem = "Erro ao abrir porta serial."; break;
                case 40: msg.Mensagem = "Leitura dos binários abortada."; break;
                case 41: msg.Mensagem = "ECF com falha mecânica."; break;
                case 42: msg.Mensagem = "MF não conectada."; break;
                case 43: msg.Mensagem = "MFD não conectada."; break;
                case 44: msg.Mensagem = "MFD esgotada."; break;
                case 45: msg.Mensagem = "Erro na comunicação com a MF."; break;
                case 46: msg.Mensagem = "Erro na comunicação com a MFD."; break;
                case 47: msg.Mensagem = "MF não inicializada."; break;
                case 48: msg.Mensagem = "MFD não inicializada."; break;
                case 49: msg.Mensagem = "MFD já inicializada."; break;
                case 50: msg.Mensagem = "MFD foi substituída."; break;
                case 51: msg.Mensagem = "MFD já cadastrada."; break;
                case 52: msg.Mensagem = "Erro na inicialização da MFD."; break;
                case 53: msg.Mensagem = "Faltam parâmetros de inicialização na MF."; break;
                // 54 to 117 mix rejected commands, device conditions such as overheating or lost
                // MT data, and out-of-range configuration values. Several texts quote the accepted
                // range; for example, 104 asks for values between 25 and 80. A caller can show
                // these texts directly without adding limits of its own.
                case 54: msg.Mensagem = "Comando não suportado."; break;
                case 55: msg.Mensagem = "Superaquecimento da cabeça de impressão."; break;
                case 56: msg.Mensagem = "Perda de dados da MT."; break;
                case 57: msg.Mensagem = "Operação habilitada apenas em MIT."; break;
                case 58: msg.Mensagem = "Operação habilitada apenas em modo fiscal."; break;
                case 59: msg.Mensagem = "Data inexistente."; break;
                case 60: msg.Mensagem = "Data inferior ao do último documento."; break;
                case 61: msg.Mensagem = "Intervalo inconsistente."; break;
                case 62: msg.Mensagem = "Não existem dados."; break;
                case 63: msg.Mensagem = "Cliche de formato inválido."; break;
                case 64: msg.Mensagem = "Erro no verificador da comunicação."; break;
                case 65: msg.Mensagem = "Senha incorreta."; break;
                case 66: msg.Mensagem = "Número de decimais para quantidade inválido."; break;
                case 67: msg.Mensagem = "Número de decimais para valor unitário inválido."; break;
                case 68: msg.Mensagem = "Tipo de impressão de FD inválido."; break;
                case 69: msg.Mensagem = "Caracter não estampável."; break;
                case 70: msg.Mensagem = "Caracter não estampável ou em branco."; break;
                case 71: msg.Mensagem = "Caracteres não podem ser repetidos."; break;
                case 72: msg.Mensagem = "Limite de itens atingido."; break;
                case 73: msg.Mensagem = "Todos os totalizadores fiscais já estão programados."; break;
                case 74: msg.Mensagem = "Totalizador fiscal já programado."; break;
                case 75: msg.Mensagem = "Todos os totalizadores não fiscais já estão programados."; break;
                case 76: msg.Mensagem = "Totalizador não fiscal já programado."; break;
                case 77: msg.Mensagem = "Todos os relatórios gerenciais já estão programados."; break;
                case 78: msg.Mensagem = "Relatório gerencial já programado."; break;
                case 79: msg.Mensagem = "Meio de pagamento já programado."; break;
                case 80: msg.Mensagem = "Índice inválido."; break;
                case 81: msg.Mensagem = "Índice do meio de pagamento inválido."; break;
                case 82: msg.Mensagem = "Erro gravando número de decimais na MF."; break;
                case 83: msg.Mensagem = "Erro gravando moeda na MF."; break;
                case 84: msg.Mensagem = "Erro gravando símbolos de decodificação do GT na MF."; break;
                case 85: msg.Mensagem = "Erro gravando número de fabricação da MFD na MF."; break;
                case 86: msg.Mensagem = "Erro gravando usuário na MF."; break;
                case 87: msg.Mensagem = "Erro gravando GT do usuário anterior na MF."; break;
                case 88: msg.Mensagem = "Erro gravando registro de marcação na MF."; break;
                case 89: msg.Mensagem = "Erro gravando CRO na MF."; break;
                case 90: msg.Mensagem = "Erro gravando impressão de FD na MF."; break;
                case 91: msg.Mensagem = "Campo em branco ou zero não permitido."; break;
                case 92: msg.Mensagem = "Campo reservado a gravação da moeda na MF esgotado."; break;
                case 93: msg.Mensagem = "Campo reservado a gravação da tabela de GT na MF esgotado."; break;
                case 94: msg.Mensagem = "Campo reservado a gravação do NS da MFD na MF esgotado."; break;
                case 95: msg.Mensagem = "Campo reservado a gravação de usuário na MF esgotado."; break;
                case 96: msg.Mensagem = "CNPJ inválido."; break;
                case 97: msg.Mensagem = "CRZ e CRO em zero."; break;
                case 98: msg.Mensagem = "Intervalo invertido."; break;
                case 99: msg.Mensagem = "Utilize apenas 0 ou 1."; break;
                case 100: msg.Mensagem = "Configuração permitida apenas imediatamente a RZ."; break;
                case 101: msg.Mensagem = "Símbolo gráfico inválido."; break;
                case 102: msg.Mensagem = "Falta pelo menos 1 campo no nome da moeda para cheque."; break;
                case 103: msg.Mensagem = "Código supera o valor 255."; break;
                case 104: msg.Mensagem = "Utilize valores entre 25 e 80."; break;
                case 105: msg.Mensagem = "Utilize valores entre 1 e 15."; break;
                case 106: msg.Mensagem = "Utilize valores entre 0 e 7250."; break;
                case 107: msg.Mensagem = "Data informada não coincide com a data do ECF."; break;
                case 108: msg.Mensagem = "Deve ajustar o relógio - permitido apenas em MIT."; break;
                case 109: msg.Mensagem = "Erro ao ajustar o relógio."; break;
                case 110: msg.Mensagem = "Capacidade da MF esgotada."; break;
                case 111: msg.Mensagem = "Versão do SB gravado na MF incorreta."; break;
                // 112 returns the paper-out or cover-open text without the final period, while 249
                // and 262 return the same words with a period. Code comparisons still separate
                // them, since Codigo keeps the value that was passed in.
                case 112: msg.Mensagem = "Fim do papel ou Tampa aberta"; break;
                case 113: msg.Mensagem = "Nenhum usuário programado."; break;
                case 114: msg.Mensagem = "Utilize apenas dígitos numéricos."; break;
                case 115: msg.Mensagem = "Campo não pode estar em zero."; break;
                case 116: msg.Mensagem = "Campo não pode estar em branco."; break;
                case 117: msg.Mensagem = "Valor da operação não pode ser zero."; break;
                // 118 to 126 report which document is or is not open: CF, CNF, CCD, RG.
                // RetornaMensagem(124), the code behind the SUCESSO_ECF_SEM_CCD_PENDENTE constant,
                // lands in this group.
                case 118: msg.Mensagem = "CF aberto."; break;
                case 119: msg.Mensagem = "CNF aberto."; break;
                case 120: msg.Mensagem = "CCD aberto."; break;
                case 121: msg.Mensagem = "RG aberto."; break;
                case 122: msg.Mensagem = "CF não aberto."; break;
                case 123: msg.Mensagem = "CNF não aberto."; break;
                case 124: msg.Mensagem = "CCD não aberto."; break;
                case 125: msg.Mensagem = "RG não aberto."; break;
                case 126: msg.Mensagem = "CCD ou RG não aberto."; break;
                // 127 to 157 cover rules for item sale, cancellation and discount or surcharge
                // inside a document, including the overflow cases 143 to 146 and the decimal-place
                // limits 149 and 150.
                case 127: msg.Mensagem = "Documento já totalizado."; break;
                case 128: msg.Mensagem = "RZ do movimento anterior pendente."; break;
                case 129: msg.Mensagem = "Já emitiu RZ de hoje."; break;
                case 130: msg.Mensagem = "Totalizador sem alíquota programada."; break;
                case 131: msg.Mensagem = "Campo de código ausente."; break;
                case 132: msg.Mensagem = "Campo de descrição ausente."; break;
                case 133: msg.Mensagem = "VU ou quantidade em zero."; break;
                case 134: msg.Mensagem = "Item ainda não vendido."; break;
                case 135: msg.Mensagem = "Desconto ou acréscimo não pode ser zero."; break;
                case 136: msg.Mensagem = "Item já possui desconto ou acréscimo."; break;
                case 137: msg.Mensagem = "Item cancelado."; break;
                case 138: msg.Mensagem = "Operação inibida por configuração."; break;
                case 139: msg.Mensagem = "Opção não suportada."; break;
                case 140: msg.Mensagem = "O desconto ou acréscimo é igual ou superior ao valor bruto."; break;
                case 141: msg.Mensagem = "Desconto ou acréscimo final de valor zero."; break;
                case 142: msg.Mensagem = "Valor bruto zero."; break;
                case 143: msg.Mensagem = "Overflow no valor do item."; break;
                case 144: msg.Mensagem = "Overflow no valor do desconto ou acréscimo."; break;
                case 145: msg.Mensagem = "Overflow na capacidade do documento."; break;
                case 146: msg.Mensagem = "Overflow na capacidade do totalizador."; break;
                case 147: msg.Mensagem = "Item não possui desconto ou acréscimo."; break;
                case 148: msg.Mensagem = "Item já possui desconto."; break;
                case 149: msg.Mensagem = "Quantidade possui mais de 2 decimais."; break;
                case 150: msg.Mensagem = "Valor unitário possui mais de 2 decimais."; break;
                case 151: msg.Mensagem = "Quantidade a cancelar deve ser inferior a total."; break;
                case 152: msg.Mensagem = "Campo de descrição deste item não mais presente na MT."; break;
                case 153: msg.Mensagem = "Subtotal não possui desconto ou acréscimo."; break;
                case 154: msg.Mensagem = "Não em fase de totalização."; break;
                case 155: msg.Mensagem = "Não em fase de venda ou totalização."; break;
                case 156: msg.Mensagem = "Mais de 1 desconto ou acréscimo não permitido."; break;
                case 157: msg.Mensagem = "Valor do desconto ou acréscimo é igual ou superior ao subtotal."; break;
                // 158 to 179 are payment and CCD rules: unprogrammed payment, reversal,
                // installment sequencing, copies and second copies, and payments that do not admit
                // a CCD.
                case 158: msg.Mensagem = "Meio de pagamento não programado."; break;
                case 159: msg.Mensagem = "Não em fase de pagamento ou totalização."; break;
                case 160: msg.Mensagem = "Não em fase de finalização de documento."; break;
                case 161: msg.Mensagem = "Já emitiu mais CCDs que poderia estornar."; break;
                case 162: msg.Mensagem = "Último documento não é cancelável."; break;
                case 163: msg.Mensagem = "Estorne CCDs."; break;
                case 164: msg.Mensagem = "Último documento não foi CF."; break;
                case 165: msg.Mensagem = "Último documento não foi CNF."; break;
                case 166: msg.Mensagem = "Não pode cancelar."; break;
                case 167: msg.Mensagem = "Pagamento não mais na MT."; break;
                case 168: msg.Mensagem = "Já emitiu CCD deste pagamento."; break;
                case 169: msg.Mensagem = "RG não programado."; break;
                case 170: msg.Mensagem = "Totalizador não fiscal não programado."; break;
                case 171: msg.Mensagem = "Cópia não disponível."; break;
                case 172: msg.Mensagem = "Segunda via não permitida"; break;
                case 173: msg.Mensagem = "Já emitiu reimpressão."; break;
                case 174: msg.Mensagem = "Informações sobre o pagamento não disponíveis."; break;
                case 175: msg.Mensagem = "Já emitiu todas as parcelas."; break;
                case 176: msg.Mensagem = "Parcelamento somente na sequência."; break;
                case 177: msg.Mensagem = "CCD não encontrado."; break;
                case 178: msg.Mensagem = "Não pode utilizar SANGRIA ou SUPRIMENTO."; break;
                case 179: msg.Mensagem = "Pagamento não admite CCD."; break;
                // 180 to 248 mix several groups: clock, user CNPJ and IM, and length limits such
                // as 198 to 200. They also include the CMC-7 reader, bitmap, and key or encoding
                // errors. 247 is the text for a manufacturer DLL that cannot be found; 263 in the
                // status block below reports the opposite case.
                case 180: msg.Mensagem = "Relógio inoperante."; break;
                case 181: msg.Mensagem = "Usuário sem CNPJ."; break;
                case 182: msg.Mensagem = "Usuário sem IM."; break;
                case 183: msg.Mensagem = "Não se passou 1 hora após o fechamento do último documento."; break;
                case 184: msg.Mensagem = "ECF OFF LINE."; break;
                case 185: msg.Mensagem = "Documento em emissão."; break;
                case 186: msg.Mensagem = "COO não coincide."; break;
                case 187: msg.Mensagem = "Erro na autenticação."; break;
                case 188: msg.Mensagem = "Erro na impressão de cheque."; break;
                case 189: msg.Mensagem = "Data não pertence ao século XXI."; break;
                case 190: msg.Mensagem = "Usuário já programado."; break;
                case 191: msg.Mensagem = "Descrição do pagamento já utilizada."; break;
                case 192: msg.Mensagem = "Descrição do totalizador já utilizada."; break;
                case 193: msg.Mensagem = "Descrição do RG já utilizada."; break;
                case 194: msg.Mensagem = "Já tem desconto após acréscimo ( ou vice versa )."; break;
                case 195: msg.Mensagem = "Já programou 15 totalizadores para ICMS."; break;
                case 196: msg.Mensagem = "Já programou 15 totalizadores para ISS."; break;
                case 197: msg.Mensagem = "MFD com problemas."; break;
                case 198: msg.Mensagem = "Razão social excede 48 caracteres."; break;
                case 199: msg.Mensagem = "Nome fantasia excede 48 caracteres."; break;
                case 200: msg.Mensagem = "Endereço excede 120 caracteres."; break;
                case 201: msg.Mensagem = "Identificação do programa aplicativo ausente."; break;
                case 202: msg.Mensagem = "Valor de desconto supera valor acumulado em totalizador."; break;
                case 203: msg.Mensagem = "Número de parcelas no pagamento não pode exceder 24."; break;
                case 204: msg.Mensagem = "MFD não cadastrada."; break;
                case 205: msg.Mensagem = "Excedeu limite de impressão de FD ( capacidade na MF esgotada )."; break;
                case 206: msg.Mensagem = "Efetivado é igual ao estornado."; break;
                case 207: msg.Mensagem = "Símbolo da moeda já programado."; break;
                case 208: msg.Mensagem = "UF inválida."; break;
                case 209: msg.Mensagem = "UF já programada."; break;
                case 210: msg.Mensagem = "Erro gravando UF."; break;
                case 211: msg.Mensagem = "Leitor CMC-7 não instalado."; break;
                case 212: msg.Mensagem = "Erro de leitura do código CMC-7."; break;
                case 213: msg.Mensagem = "Autenticação não permitida."; break;
                case 214: msg.Mensagem = "Operação somente com mecanismo matricial de impacto."; break;
                case 215: msg.Mensagem = "Coordenadas de cheque inválidas."; break;
                case 216: msg.Mensagem = "Impressão do verso do cheque somente após a impressão da frente."; break;
                case 217: msg.Mensagem = "Indice do bitmap inválido."; break;
                case 218: msg.Mensagem = "Bitmap de tamanho inválido."; break;
                // 219 asks that the RZ command carry the correct date when the last RZ is more
                // than 30 days old. Like every entry, it is only a message; nothing in this lookup
                // checks dates or enforces the rule.
                case 219: msg.Mensagem = "Última RZ a mais de 30 dias. Comando da RZ deve informar data correta."; break;
                case 220: msg.Mensagem = "Parâmetro só pode ser A ou T."; break;
                case 221: msg.Mensagem = "Falta a unidade do produto."; break;
                case 222: msg.Mensagem = "Velocidade não permitida."; break;
                case 223: msg.Mensagem = "Código repetido."; break;
                case 224: msg.Mensagem = "Fora dos limites."; break;
                case 225: msg.Mensagem = "Já identificou o consumidor."; break;
                case 226: msg.Mensagem = "Número de fabricação incorreto."; break;
                case 227: msg.Mensagem = "Informação disponível não corresponde a MF informada."; break;
                case 228: msg.Mensagem = "MF já em uso."; break;
                case 229: msg.Mensagem = "Falha não recuperável durante a operação."; break;
                case 230: msg.Mensagem = "Opção inválida."; break;
                case 231: msg.Mensagem = "Parâmetros inválidos."; break;
                case 232: msg.Mensagem = "Caracter HEXA inválido."; break;
                case 233: msg.Mensagem = "Valor insuficiente de pagamento."; break;
                case 234: msg.Mensagem = "IE inválido."; break;
                case 235: msg.Mensagem = "IM inválido."; break;
                case 236: msg.Mensagem = "CFBP inibido."; break;
                case 237: msg.Mensagem = "Modalidade de Transporte inválida."; break;
                case 238: msg.Mensagem = "Categoria de Transporte inválida."; break;
                case 239: msg.Mensagem = "UF incompatível."; break;
                case 240: msg.Mensagem = "Comando disponível apenas em CF genérico."; break;
                case 241: msg.Mensagem = "Chave não carregada."; break;
                case 242: msg.Mensagem = "Chave inválida."; break;
                case 243: msg.Mensagem = "Erro na decodificação."; break;
                case 244: msg.Mensagem = "Erro na codificação."; break;
                case 245: msg.Mensagem = "Valor de desconto supera valor sobre o qual incide."; break;
                case 246: msg.Mensagem = "Valor de desconto ou acréscimo menor ou igual a zero."; break;
                case 247: msg.Mensagem = "Não foi possível encontrar a(s) DLL(s) do fabricante."; break;
                case 248: msg.Mensagem = "Valor total do item menor do que zero."; break;

                // 249 to 254 are warnings: paper out or cover open, the "Sem aviso." entry the
                // constructor puts in Aviso, low paper, low battery, compacting and a disconnected
                // drawer.
                case 249: msg.Mensagem = "Fim do papel ou Tampa aberta."; break;
                case 250: msg.Mensagem = "Sem aviso."; break;
                case 251: msg.Mensagem = "Papel acabando."; break;
                case 252: msg.Mensagem = "Bateria fraca."; break;
                case 253: msg.Mensagem = "Compactando."; break;
                case 254: msg.Mensagem = "Gaveta Desconectada."; break;
                // 255 to 262 return to item, payment and communication errors, including 258 for a
                // printer that is off or not communicating, and 261 for an invalid COO.
                case 255: msg.Mensagem = "Quantidade do item inválida."; break;
                case 256: msg.Mensagem = "Valor unitário do item inválido."; break;
                case 257: msg.Mensagem = "Valor de desconto ou acréscimo inválido."; break;
                case 258: msg.Mensagem = "Impressora desligada ou sem comunicação."; break;
                case 259: msg.Mensagem = "Não é possível cancelar parcialmente item com desconto ou acréscimo."; break;
                case 260: msg.Mensagem = "O número de parcelas é inválido."; break;
                case 261: msg.Mensagem = "COO inválido."; break;
                case 262: msg.Mensagem = "Fim do papel ou Tampa aberta."; break;
                // 263 to 316 are status descriptions, some good and some bad: printer on, paper
                // present, fiscal day open, power OK, but also power loss or blade obstructed.
                // They still get Codigo equal to the input. The table alone does not say which
                // codes are errors; that split belongs to whoever reads Codigo.
                case 263: msg.Mensagem = "DLL do fabricante encontrada."; break;
                case 264: msg.Mensagem = "Impressora Ligada."; break;
                case 265: msg.Mensagem = "Papel Presente."; break;
                case 266: msg.Mensagem = "Redução Z Anterior Executada."; break;
                case 267: msg.Mensagem = "Iniciação concluída."; break;
                case 268: msg.Mensagem = "CF em Registro de Item."; break;
                case 269: msg.Mensagem = "CF em Totalização."; break;
                case 270: msg.Mensagem = "CF em Pagamento."; break;
                case 271: msg.Mensagem = "CF em Finalização."; break;
                case 272: msg.Mensagem = "Gaveta Conectada."; break;
                case 273: msg.Mensagem = "Em Modo Fiscal."; break;
                case 274: msg.Mensagem = "Em Modo de Intervenção Técnica."; break;
                case 275: msg.Mensagem = "MF Disponível."; break;
                case 276: msg.Mensagem = "MF esgotada ou em erro irrecuperável."; break;
                // 277 is a real table entry for an uncatalogued status code and returns Codigo
                // 277. This differs from the -1 fallback used when the switch has no case at all.
                case 277: msg.Mensagem = "Código de status não catalogado."; break;
                case 278: msg.Mensagem = "ECF ON LINE."; break;
                case 279: msg.Mensagem = "CNF em Registro de Item."; break;
                case 280: msg.Mensagem = "CNF em Totalização."; break;
                case 281: msg.Mensagem = "CNF em Pagamento."; break;
                case 282: msg.Mensagem = "CNF em Finalização."; break;
                case 283: msg.Mensagem = "Verificação da Leitura interna do ECF OK."; break;
                case 284: msg.Mensagem = "Verificação de Leitura de Documento OK."; break;
                case 285: msg.Mensagem = "Verificação de Impressão de Leitura do ECF OK."; break;
                case 286: msg.Mensagem = "Verificação de Impressão de Documento OK."; break;
                case 287: msg.Mensagem = "Iniciação não concluída."; break;
                case 288: msg.Mensagem = "Memória Fiscal Presente."; break;
                case 289: msg.Mensagem = "Memória Fiscal Ausente."; break;
                case 290: msg.Mensagem = "Memória de Fita Detalhe Presente."; break;
                case 291: msg.Mensagem = "Memória de Fita Detalhe Ausente."; break;
                case 292: msg.Mensagem = "Memória de Fita Detalhe Disponível."; break;
                case 293: msg.Mensagem = "Memória de Fita Detalhe esgotada ou em erro irrecuperável."; break;
                case 294: msg.Mensagem = "Memória Fiscal Inicializada."; break;
                case 295: msg.Mensagem = "Usuário Programado."; break;
                case 296: msg.Mensagem = "Memória de Fita Detalhe Inicializada."; break;
                case 297: msg.Mensagem = "Memória de Fita Detalhe Não Inicializada."; break;
                case 298: msg.Mensagem = "Tabela de decodificação de GT programada."; break;
                case 299: msg.Mensagem = "Nenhuma entrada na tabela de decodificação de GT."; break;
                case 300: msg.Mensagem = "Configuração do ECF habilitada."; break;
                case 301: msg.Mensagem = "Algum documento emitido após última RZ."; break;
                case 302: msg.Mensagem = "Dia Fiscal Aberto."; break;
                case 303: msg.Mensagem = "Dia Fiscal Não Aberto."; break;
                case 304: msg.Mensagem = "Não há Redução Z pendente."; break;
                case 305: msg.Mensagem = "Redução Z do dia anterior pendente."; break;
                case 306: msg.Mensagem = "Gaveta Fechada."; break;
                case 307: msg.Mensagem = "Gaveta Aberta."; break;
                case 308: msg.Mensagem = "Porta serial do Fisco livre."; break;
                case 309: msg.Mensagem = "Detectado cabo na porta serial do Fisco."; break;
                case 310: msg.Mensagem = "Lâmina da guilhotina aberta."; break;
                case 311: msg.Mensagem = "Lâmina da guilhotina obstruída."; break;
                case 312: msg.Mensagem = "Energia OK."; break;
                case 313: msg.Mensagem = "Queda de energia detectada."; break;
                case 314: msg.Mensagem = "ECF Ativo."; break;
                case 315: msg.Mensagem = "Restaurando dados da MT a partir da MFDE."; break;
                case 316: msg.Mensagem = "Tampa fechada."; break;
                // 317 to 450 resume error texts: value checks, MFD and MF write errors, tax-rate
                // and department setup, and non-fiscal documents. They also cover payment reversal
                // rules, and transaction and context-device faults.
                case 317: msg.Mensagem = "O valor do pagamento informado é inválido."; break;
                case 318: msg.Mensagem = "O valor do item informado é inválido."; break;
                case 319: msg.Mensagem = "O valor informado é inválido."; break;
                case 320: msg.Mensagem = "O valor de desconto ou acréscimo é inválido."; break;
                case 321: msg.Mensagem = "O intervalo entre as datas ou nº dos crz informado é inválido."; break;
                case 322: msg.Mensagem = "Nenhum documento na mémoria no ECF."; break;
                case 323: msg.Mensagem = "Não é possível criar/encontrar o diretório de destino."; break;
                case 324: msg.Mensagem = "Erro de gravação na MFD."; break;
                case 325: msg.Mensagem = "Relatório Gerencial não programado."; break;
                case 326: msg.Mensagem = "Memória fiscal sem espaço para gravar versão do SB."; break;
                case 327: msg.Mensagem = "Estorno de valor zero ou nulo."; break;
                case 328: msg.Mensagem = "Redução não permitida em MIT."; break;
                case 329: msg.Mensagem = "Data e hora inválida."; break;
                case 330: msg.Mensagem = "ECF ocupado."; break;
                case 331: msg.Mensagem = "Estorno maior que a forma de pagamento."; break;
                case 332: msg.Mensagem = "Nome do totalizador em branco."; break;
                case 333: msg.Mensagem = "Item anterior aos trezentos últimos."; break;
                case 334: msg.Mensagem = "Item não vendido ou já cancelado."; break;
                case 335: msg.Mensagem = "Aguardando gravação na MF."; break;
                case 336: msg.Mensagem = "Versão já gravada na MF."; break;
                case 337: msg.Mensagem = "Dados da última redução Z corrompidos."; break;
                case 338: msg.Mensagem = "Aguardando acerto do Relógio."; break;
                case 339: msg.Mensagem = "Operação de Estorno inválida."; break;
                case 340: msg.Mensagem = "Forma de pagamento já programada."; break;
                case 341: msg.Mensagem = "Acerto do Horário de verão só imediatamente após redução Z."; break;
                case 342: msg.Mensagem = "Forma de pagamento inválida."; break;
                case 343: msg.Mensagem = "Documento não totalizado."; break;
                case 344: msg.Mensagem = "Subtotal já possui desconto ou acréscimo."; break;
                case 345: msg.Mensagem = "Acréscimo ou desconto em item não permitido."; break;
                case 346: msg.Mensagem = "Alíquota com valor nulo."; break;
                case 347: msg.Mensagem = "Erro de gravação na MF."; break;
                case 348: msg.Mensagem = "Erro de CMOS do ECF."; break;
                case 349: msg.Mensagem = "Capacidade de alíquota lotada."; break;
                case 350: msg.Mensagem = "O mês selecionado ainda não está terminado."; break;
                case 351: msg.Mensagem = "Gerencial não definido."; break;
                case 352: msg.Mensagem = "Índice do Gerencial fora da faixa."; break;
                case 353: msg.Mensagem = "Gerencial não disponível para carga."; break;
                case 354: msg.Mensagem = "Nome do Gerencial inválido."; break;
                case 355: msg.Mensagem = "Esgotado número de Gerenciais."; break;
                case 356: msg.Mensagem = "Já acertou horário de verão."; break;
                case 357: msg.Mensagem = "Sem Alíquotas disponíveis para carga."; break;
                case 358: msg.Mensagem = "Cabeçalho possui campo(s) inválido(s)."; break;
                case 359: msg.Mensagem = "Nome do Departamento não válido."; break;
                case 360: msg.Mensagem = "Departamento não encontrado."; break;
                case 361: msg.Mensagem = "Departamento não definido."; break;
                case 362: msg.Mensagem = "Nome do Documento Não Fiscal não pode ser vazio."; break;
                case 363: msg.Mensagem = "Não há mais Documentos Não Fiscais disponíveis."; break;
                case 364: msg.Mensagem = "Documento Não Fiscal indisponível para carga."; break;
                case 365: msg.Mensagem = "Número da redução inicial inválida."; break;
                case 366: msg.Mensagem = "Cabeçalho do documento já foi impresso."; break;
                case 367: msg.Mensagem = "Número máximo de linhas de propaganda excedidas."; break;
                case 368: msg.Mensagem = "Memória está setada apenas para leitura."; break;
                case 369: msg.Mensagem = "Falta definir valor percentual ou absoluto em operação de desc/acres"; break;
                case 370: msg.Mensagem = "Cancelamento de acréscimo/desconto inválido."; break;
                case 371: msg.Mensagem = "Operação de acréscimo/desconto inválida."; break;
                case 372: msg.Mensagem = "Número de Departamentos esgotados."; break;
                case 373: msg.Mensagem = "Índice de Documento Não Fiscal fora da faixa."; break;
                case 374: msg.Mensagem = "Falta(m) parâmetro(s) no comando de abertura de Comprovante de Crédito ou Débito."; break;
                case 375: msg.Mensagem = "Alíquota não definida no comando de venda."; break;
                case 376: msg.Mensagem = "Parâmetro de comando não informado."; break;
                case 377: msg.Mensagem = "Não há Documentos Não Fiscais definidos."; break;
                case 378: msg.Mensagem = "Operação de acréscimo em item ou subtotal só é valido para ICMS."; break;
                case 379: msg.Mensagem = "Valor do Comprovante Crédito ou Débito não informado."; break;
                case 380: msg.Mensagem = "Sequência de pagamento não encontrada no cupom."; break;
                case 381: msg.Mensagem = "Meio de pagamento não permite CDC."; break;
                case 382: msg.Mensagem = "Valor do estorno não pode exceder o valor do pagamento no meio origem."; break;
                case 383: msg.Mensagem = "Meios de pagamento origem e destino devem ser diferentes no estorno."; break;
                case 384: msg.Mensagem = "Código do departamento fora da faixa."; break;
                case 385: msg.Mensagem = "Percentual da alíquota inválido."; break;
                case 386: msg.Mensagem = "Cupom sem venda em alíquota de ICMS."; break;
                case 387: msg.Mensagem = "Não houve venda de item não fiscal."; break;
                case 388: msg.Mensagem = "Sem função."; break;
                case 389: msg.Mensagem = "A operação de CDC deve preceder as operações de estorno."; break;
                case 390: msg.Mensagem = "Não foi encontrado nenhum cartucho de dados vazio para ser inicializado."; break;
                case 391: msg.Mensagem = "Cartucho com o número de série informado não foi encontrado."; break;
                case 392: msg.Mensagem = "Número de série do ECF é inválido na inicialização."; break;
                case 393: msg.Mensagem = "Leitura da MFD serial é interrompida por comando diferente de LeImpressao."; break;
                case 394: msg.Mensagem = "Endereço do Bad Sector informado é inválido."; break;
                case 395: msg.Mensagem = "Texto adicional do meio de pagamento deve ter no máximo 2 linhas."; break;
                case 396: msg.Mensagem = "Valor inválido para parâmetro do comando."; break;
                case 397: msg.Mensagem = "String contém sequência de caracteres inválidos."; break;
                case 398: msg.Mensagem = "Parâmetro foi declarado 2 ou mais vezes na lista."; break;
                case 399: msg.Mensagem = "Parâmetro obrigatório ausente na lista."; break;
                case 400: msg.Mensagem = "Estado atual não permite a execução deste comando."; break;
                case 401: msg.Mensagem = "Sinalização indicando que comando aborta a impressão da segunda via."; break;
                case 402: msg.Mensagem = "Tipo de registrador inválido."; break;
                case 403: msg.Mensagem = "Tentativa de escrita em registrador de apenas leitura."; break;
                case 404: msg.Mensagem = "Tentativa de leitura em registrador de apenas escrita."; break;
                case 405: msg.Mensagem = "Comando recebido diferente do anterior no buffer de recepção."; break;
                case 406: msg.Mensagem = "Fila de comandos cheia."; break;
                case 407: msg.Mensagem = "Número de emissões do Logger foi excedido na Intervenção Técnica."; break;
                case 408: msg.Mensagem = "Divisão por 0 (zero) nas rotinas de BDC."; break;
                case 409: msg.Mensagem = "Memória RAM do ECF não está consistente."; break;
                case 410: msg.Mensagem = "Mecanismo impressor não selecionado."; break;
                case 411: msg.Mensagem = "Sem dados do proprietário no ECF."; break;
                case 412: msg.Mensagem = "ECF encontra-se indevidamente em linha."; break;
                case 413: msg.Mensagem = "Mecanismo está indisponível para impressão."; break;
                case 414: msg.Mensagem = "Meio de Pagamento indisponível para carga."; break;
                case 415: msg.Mensagem = "Descrição inválida."; break;
                case 416: msg.Mensagem = "Código mercadoria não válido."; break;
                case 417: msg.Mensagem = "Mecanismo não possui capacidade suficiente para realizar esta operação."; break;
                case 418: msg.Mensagem = "Data/hora informadas não estão consistentes."; break;
                case 419: msg.Mensagem = "Tentativa de escrita fora da área de contexto."; break;
                case 420: msg.Mensagem = "CRC do dispositivo está incorreto."; break;
                case 421: msg.Mensagem = "Versão de contexto fiscal no dispositivo não foi reconhecida."; break;
                case 422: msg.Mensagem = "Escrita após final do arquivo."; break;
                case 423: msg.Mensagem = "Leitura após final do arquivo."; break;
                case 424: msg.Mensagem = "Dispositivo de contexto foi desconectado."; break;
                case 425: msg.Mensagem = "Erro de escrita no dispositivo."; break;
                case 426: msg.Mensagem = "Erro de leitura no dispositivo físico."; break;
                case 427: msg.Mensagem = "Tentativa de fechar uma transação que não se encontrava."; break;
                case 428: msg.Mensagem = "Tentativa de abrir nova transação com transação já aberta."; break;
                case 429: msg.Mensagem = "Registro de transações está esgotado."; break;
                case 430: msg.Mensagem = "Tipo de registro a ser gravado inválido."; break;
                case 431: msg.Mensagem = "Dispositivo de transações foi desconectado."; break;
                case 432: msg.Mensagem = "Número máximo de reduções foi atingido."; break;
                case 433: msg.Mensagem = "Número máximo de versões foi atingido."; break;
                case 434: msg.Mensagem = "Número máximo de intervenções foi atingido."; break;
                case 435: msg.Mensagem = "Número máximo de usuários foi atingido."; break;
                case 436: msg.Mensagem = "Número máximo de cartuchos excedidos."; break;
                case 437: msg.Mensagem = "Registro fora dos padrões (erro interno)."; break;
                case 438: msg.Mensagem = "Erro de leitura na Memória Fiscal."; break;
                case 439: msg.Mensagem = "Memória RAM desconectada"; break;
                case 440: msg.Mensagem = "Relógio já está no estado desejado."; break;
                case 441: msg.Mensagem = "Texto de cliche do usuário deve ter no máximo três linhas."; break;
                case 442: msg.Mensagem = "Erro Interno."; break;
                case 443: msg.Mensagem = "Comando fora de sequência."; break;
                case 444: msg.Mensagem = "Não houve operação em subtotal para ser cancelada."; break;
                case 445: msg.Mensagem = "Forma de Pagamento Aberta."; break;
                case 446: msg.Mensagem = "Formas de Pagamento Encerradas."; break;
                case 447: msg.Mensagem = "Meio de pagamento diferente do total do recebimento."; break;
                case 448: msg.Mensagem = "Valor da forma de pagamento maior que o máximo permitido."; break;
                case 449: msg.Mensagem = "Cancelamento de acrés/desc em subtotal não permitido."; break;
                case 450: msg.Mensagem = "Comprovante de crédito ou débito não permitido ou já emitido."; break;
                // 451 has no statement of its own and falls through to 452, so both return the
                // LeituraMFDBin text. Codigo still keeps the number that was passed, 451 or 452.
                case 451:
                case 452: msg.Mensagem = "Não foi possível encontrar a DLL auxiliar LeituraMFDBin."; break;
                // 453 to 467 cover the lebin DLL, NFP file generation, clock and daylight-saving
                // adjustment state, and binary-file reading and writing.
                case 453: msg.Mensagem = "Não foi possível encontrar a DLL auxiliar lebin."; break;
                case 454: msg.Mensagem = "Para gerar o arquivo NFP o ECF deve estar conectado em uma porta serial inferior a COM6."; break;
                case 455: msg.Mensagem = "Falha na comunicação, não foi possível gerar o arquivo NFP."; break;
                case 456: msg.Mensagem = "Estado inválido para ajuste de relogio ou horário de verão."; break;
                case 457: msg.Mensagem = "Não existe movimentação no período de datas informado."; break;
                case 458: msg.Mensagem = "Já emitiu RZ não pendente hoje."; break;
                case 459: msg.Mensagem = "Arquivo binário encontra-se aberto."; break;
                case 460: msg.Mensagem = "DLL de comunicação do protocolo FiscNET(DLLG2.DLL) não pôde ser carregada."; break;
                case 461: msg.Mensagem = "Canal de comunicação indicado não pôde ser aberto."; break;
                case 462: msg.Mensagem = "Formato do arquivo binário indicado é inválido para esta versão da DLL."; break;
                case 463: msg.Mensagem = "Erro de leitura do arquivo binário indicado."; break;
                case 464: msg.Mensagem = "Erro de escrita no arquivo binário"; break;
                case 465: msg.Mensagem = "Não há memória suficiente para a execução satisfatória da DLL de leitura."; break;
                case 466: msg.Mensagem = "Não foi possível criar o arquivo com o nome especificado"; break;
                case 467: msg.Mensagem = "Não foi possível gerar dados a partir do arquivo binário especificado pois este não encontra-se com a leitura completa."; break;
                // 468 and 469 have no case and fall back to -1. 470 to 620 form a further block,
                // mostly without trailing periods. It covers equipment start-up, frame and field
                // validation, and printer, scanner and display faults. It also covers fiscal
                // journey rules, items, payments with CDC, reprints and cheques.
                case 470: msg.Mensagem = "Erro de iniciação do equipamento"; break;
                case 471: msg.Mensagem = "Erro de processo interno"; break;
                case 472: msg.Mensagem = "Comando inválido para o estado atual"; break;
                case 473: msg.Mensagem = "Comando inválido para o documento atual"; break;
                case 474: msg.Mensagem = "Comando aceito apenas fora de intervenção"; break;
                case 475: msg.Mensagem = "Comando inválido durante processo de scan"; break;
                case 476: msg.Mensagem = "Excesso de intervenções"; break;
                case 477: msg.Mensagem = "Comando com frame inválido"; break;
                case 478: msg.Mensagem = "Campos em excesso"; break;
                case 479: msg.Mensagem = "Campos em falta"; break;
                case 480: msg.Mensagem = "Campo não opcional"; break;
                case 481: msg.Mensagem = "Campo alfanumérico inválido"; break;
                case 482: msg.Mensagem = "Campo alfabético inválido"; break;
                case 483: msg.Mensagem = "Campo numérico inválido"; break;
                case 484: msg.Mensagem = "Campo binário inválido"; break;
                case 485: msg.Mensagem = "Campo imprimível inválido"; break;
                case 486: msg.Mensagem = "Campo data inválido"; break;
                case 487: msg.Mensagem = "Campo hora inválido"; break;
                case 488: msg.Mensagem = "Campo com atributos de impressão inválidos"; break;
                case 489: msg.Mensagem = "Campo booleano inválido"; break;
                case 490: msg.Mensagem = "Campo com tamanho inválido"; break;
                case 491: msg.Mensagem = "Extensão de comando inválida"; break;
                case 492: msg.Mensagem = "Código de barra não permitido"; break;
                case 493: msg.Mensagem = "Atributos de impressão não permitidos"; break;
                case 494: msg.Mensagem = "Atributos de impressão inválidos"; break;
                case 495: msg.Mensagem = "Código de barras incorretamente definido"; break;
                case 496: msg.Mensagem = "Impressora não está pronta"; break;
                case 497: msg.Mensagem = "Erro de Impressão"; break;
                case 498: msg.Mensagem = "Erro em carga ou expulsão do papel"; break;
                case 499: msg.Mensagem = "Característica não suportada pela impressora"; break;
                case 500: msg.Mensagem = "Erro de display"; break;
                case 501: msg.Mensagem = "Seqüência de scan inválida"; break;
                case 502: msg.Mensagem = "Número de área de recorte inválido"; break;
                case 503: msg.Mensagem = "Scanner não preparado"; break;
                case 504: msg.Mensagem = "Qualidade de Logotipo não suportada pela impressora"; break;
                case 505: msg.Mensagem = "Erro de leitura do microcódigo"; break;
                case 506: msg.Mensagem = "Número de série inválido"; break;
                case 507: msg.Mensagem = "Requer dados de fiscalização já configurados"; break;
                case 508: msg.Mensagem = "Data / Hora não configurada"; break;
                case 509: msg.Mensagem = "Data em intervalo inválido"; break;
                case 510: msg.Mensagem = "Nome operador inválido"; break;
                case 511: msg.Mensagem = "Número de caixa inválido"; break;
                case 512: msg.Mensagem = "Dados de Cabeçalho ou rodapé inválidos"; break;
                case 513: msg.Mensagem = "Excesso de fiscalização"; break;
                case 514: msg.Mensagem = "Número máximo de meios de pagamento já definidos"; break;
                case 515: msg.Mensagem = "Descrição do meio de pagamento inválido"; break;
                case 516: msg.Mensagem = "Valor máximo de desconto inválido"; break;
                case 517: msg.Mensagem = "Logotipo do usuário inválido"; break;
                case 518: msg.Mensagem = "Seqüência de logotipo inválido"; break;
                case 519: msg.Mensagem = "Configuração de display inválida"; break;
                case 520: msg.Mensagem = "Dados do MICR inválidos"; break;
                case 521: msg.Mensagem = "Campo de endereço inválido"; break;
                case 522: msg.Mensagem = "Nome da loja não definido"; break;
                case 523: msg.Mensagem = "Dados fiscais não definidos"; break;
                case 524: msg.Mensagem = "Número seqüencial do ECF inválido"; break;
                case 525: msg.Mensagem = "Simbologia do GT inválida, devem ser todos diferentes"; break;
                case 526: msg.Mensagem = "Último documento deve ser uma redução Z"; break;
                case 527: msg.Mensagem = "Identificação da alíquota não cadastrada"; break;
                case 528: msg.Mensagem = "Número de série invalido para a Memória de Fita-detalhe"; break;
                case 529: msg.Mensagem = "Memória de Fita-detalhe não pode estar iniciada"; break;
                case 530: msg.Mensagem = "Número de série da Memória de Fita-detalhe não confere"; break;
                case 531: msg.Mensagem = "Erro Interno na Memória de Fita-detalhe"; break;
                case 532: msg.Mensagem = "Valor inválido para o número do registro"; break;
                case 533: msg.Mensagem = "Intervalo inválido para a leitura da MFD"; break;
                case 534: msg.Mensagem = "Número de usuário inválido para MFD"; break;
                case 535: msg.Mensagem = "Comando inválido com jornada fiscal fechada"; break;
                case 536: msg.Mensagem = "Comando inválido com jornada fiscal aberta"; break;
                case 537: msg.Mensagem = "Jornada fiscal deve ser fechada"; break;
                case 538: msg.Mensagem = "Não há meios de pagamento definidos"; break;
                case 539: msg.Mensagem = "Excesso de meios de pagamento utilizados na jornada fiscal"; break;
                case 540: msg.Mensagem = "Intervalo de jornada fiscal inválido"; break;
                case 541: msg.Mensagem = "Existem mais dados para serem lidos"; break;
                case 542: msg.Mensagem = "Não pode abrir jornada fiscal"; break;
                case 543: msg.Mensagem = "Não pode fechar jornada fiscal"; break;
                case 544: msg.Mensagem = "Limite máximo do período fiscal atingido"; break;
                case 545: msg.Mensagem = "Limite máximo do período fiscal não atingido"; break;
                case 546: msg.Mensagem = "Abertura da jornada fiscal não permitida"; break;
                case 547: msg.Mensagem = "Valor muito grande"; break;
                case 548: msg.Mensagem = "Valor muito pequeno"; break;
                case 549: msg.Mensagem = "Itens em excesso"; break;
                case 550: msg.Mensagem = "Alíquotas em excesso"; break;
                case 551: msg.Mensagem = "Meios de pagamento em excesso"; break;
                case 552: msg.Mensagem = "Total nulo"; break;
                case 553: msg.Mensagem = "Excesso de meios de pagamento com CDC"; break;
                case 554: msg.Mensagem = "Meio de pagamento com CDC já emitido"; break;
                case 555: msg.Mensagem = "Meio de pagamento com CDC ainda não emitido"; break;
                case 556: msg.Mensagem = "Operação não permitida após desconto / acréscimo"; break;
                case 557: msg.Mensagem = "Tipo de item inválido"; break;
                case 558: msg.Mensagem = "Linha de descrição em branco"; break;
                case 559: msg.Mensagem = "Quantidade muito pequena"; break;
                case 560: msg.Mensagem = "Quantidade muito grande"; break;
                case 561: msg.Mensagem = "Total do item com valor muito alto"; break;
                case 562: msg.Mensagem = "Registro de pagamento incompleto"; break;
                case 563: msg.Mensagem = "Registro de pagamento finalizado"; break;
                case 564: msg.Mensagem = "Valor de desconto ou acréscimo não permitido"; break;
                case 565: msg.Mensagem = "Operação não permitida antes do registro de itens"; break;
                case 566: msg.Mensagem = "Não foi possível cancelar último Cupom Fiscal"; break;
                case 567: msg.Mensagem = "Último Cupom Fiscal não encontrado"; break;
                case 568: msg.Mensagem = "Último Comprovante Não-Fiscal não encontrado"; break;
                case 569: msg.Mensagem = "Cancelamento de CDC necessária"; break;
                case 570: msg.Mensagem = "Número de item em Cupom Fiscal inválido"; break;
                case 571: msg.Mensagem = "Operação somente permitida após subtotalização"; break;
                case 572: msg.Mensagem = "Operação somente permitida durante a venda de itens"; break;
                case 573: msg.Mensagem = "Operação não permitida em item com desconto ou acréscimo"; break;
                case 574: msg.Mensagem = "Não há desconto ou acréscimo a cancelar"; break;
                case 575: msg.Mensagem = "Não há item para cancelar"; break;
                case 576: msg.Mensagem = "Desconto ou acréscimo somente no item atual"; break;
                case 577: msg.Mensagem = "Valor unitário inválido"; break;
                case 578: msg.Mensagem = "Quantidade inválida"; break;
                case 579: msg.Mensagem = "Código de item inválido"; break;
                case 580: msg.Mensagem = "Descrição inválida"; break;
                case 581: msg.Mensagem = "Mensagem promocional já impressa"; break;
                case 582: msg.Mensagem = "Linhas adicionais não podem ser impressas"; break;
                case 583: msg.Mensagem = "Dados do consumidor já impresso"; break;
                case 584: msg.Mensagem = "Dados do consumidor somente no fim do documento"; break;
                case 585: msg.Mensagem = "Dados do consumidor somente no inicio do documento"; break;
                case 586: msg.Mensagem = "Comando Inválido para o item"; break;
                case 587: msg.Mensagem = "Número de linhas em documento excedido"; break;
                case 588: msg.Mensagem = "Número do relatório inválido"; break;
                case 589: msg.Mensagem = "Operação não permitida após registro de itens"; break;
                case 590: msg.Mensagem = "Registro de valor nulo não permitido"; break;
                case 591: msg.Mensagem = "Não há desconto a cancelar"; break;
                case 592: msg.Mensagem = "Não há acréscimo a cancelar"; break;
                case 593: msg.Mensagem = "Operação somente permitida durante registro de itens"; break;
                case 594: msg.Mensagem = "Operação não-fiscal inválida"; break;
                case 595: msg.Mensagem = "Último comprovante Não-Fiscal não encontrado"; break;
                case 596: msg.Mensagem = "Meio de pagamento não encontrado"; break;
                case 597: msg.Mensagem = "Não foi possível imprimir nova via"; break;
                case 598: msg.Mensagem = "Não foi possível realizar reimpressão"; break;
                case 599: msg.Mensagem = "Não foi possível imprimir nova parcela"; break;
                case 600: msg.Mensagem = "Registro de item Não-Fiscal inválido"; break;
                case 601: msg.Mensagem = "Não foi possível cancelar o item"; break;
                case 602: msg.Mensagem = "Itens em excesso"; break;
                case 603: msg.Mensagem = "Operação Não-Fiscal não cadastrada"; break;
                case 604: msg.Mensagem = "Excesso de relatórios / operações não-fiscais cadastradas"; break;
                case 605: msg.Mensagem = "Relatório não encontrado"; break;
                case 606: msg.Mensagem = "Comando não permitido"; break;
                case 607: msg.Mensagem = "Comando não permitido em operações não-fiscais para movimento de monetário"; break;
                case 608: msg.Mensagem = "Comando permitido apenas em operações não-fiscais para movimento de monetário"; break;
                case 609: msg.Mensagem = "Número de parcelas inválido para a emissão de CCD"; break;
                case 610: msg.Mensagem = "Operação não fiscal já cadastrada"; break;
                case 611: msg.Mensagem = "Configuração de cheque não registrada"; break;
                case 612: msg.Mensagem = "Configuração de cheque não encontrada"; break;
                case 613: msg.Mensagem = "Valor do cheque já impresso"; break;
                case 614: msg.Mensagem = "Nominal ao cheque já impresso"; break;
                case 615: msg.Mensagem = "Linhas adicionais no cheque já impresso"; break;
                case 616: msg.Mensagem = "Autenticação já impressa"; break;
                case 617: msg.Mensagem = "Número máximo de autenticações já impresso"; break;
                case 618: msg.Mensagem = "Aguardando impressão de folha solta"; break;
                case 619: msg.Mensagem = "Documento não foi inserido"; break;
                // 620 is the highest code with a case, so 621 and above return Codigo -1 with the
                // generic text.
                case 620: msg.Mensagem = "Erro desconhecid"; break;
            }
            // True only when no case matched, because each case assigns a non-empty literal; this
            // is where unknown codes are recognised.
            if (string.IsNullOrEmpty(msg.Mensagem))
            {
                // Generic text for codes outside the table, so callers always get a printable
                // Mensagem.
                msg.Mensagem = "Retorno não identificado.";
                // Sets -1 again here, so unknown codes report -1 even if the provisional value
                // assigned before the switch were changed.
                msg.Codigo = -1;
            }
            else
            {
                // Known codes echo the input, which keeps codes with identical texts
                // distinguishable.
                msg.Codigo = cod;
            }              
            // Both checks must pass. A null exception, as the one-argument overload passes, or an
            // exception with an empty message leaves the text unchanged. The append runs after the
            // fallback, so an unknown code with an exception keeps Codigo -1 but carries the
            // exception's message as well.
            if (exception != null && !string.IsNullOrEmpty(exception.Message))
            {
                // Concatenates with no space or separator. Example: code 16 with exception message
                // "porta COM1" gives "Time-Out.porta COM1". A caller that wants a separator must
                // put it in the exception message or format the text itself.
                msg.Mensagem += exception.Message;                
            }
            // The returned object is fully set: Codigo is cod or -1, and Mensagem is non-empty.
            return msg;
        }

    }
}
