/*
 * Maps a numeric message code to the Portuguese text the point-of-sale program shows for startup
 * progress, failures, confirmations, and fiscal-printer, payment and peripheral events. The struct
 * holds no instance state, and callers use only the static method, passing a code and getting a
 * string back. Codes are grouped in ranges with gaps between them. Any code without a case yields
 * an empty string. Every text is a constant except one, which reads the shared point-of-sale
 * configuration at call time, so its result depends on whether that configuration has been loaded.
 */
using System;

namespace PDV.BL
{
    /// <summary>
    /// Estrutura para armazenar as mensagens do sistema
    /// </summary>
    public struct BsMsg
    {
        /// <summary>
        /// Monta a mensagem de acordo com o codigo
        /// </summary>
        /// <param name="codigo">Codigo da mensagem</param>
        /// <returns>Retorna a mensagem do codigo</returns>
        public static string RetornaMensagem(int codigo)
        {
            // This initial value is what codes with no case return, such as 6 through 9, 49
            // through 59, 71 through 79, negatives or anything above 132. Callers therefore get an
            // empty string rather than an exception and must test for it if a blank message
            // matters.
            string msg = "";
            // There is no default branch, and each case only assigns a text and breaks. Adding a
            // message means adding one case with its own break, and reusing an existing number is
            // a compile error.
            switch (codigo)
            {
                //PDV
                case 0:
                    // Codes 0 to 5 are progress texts ending in an ellipsis. Failures for the same
                    // steps start at 10: for example, 1 says the local database is being tested
                    // and 11 says that connection failed.
                    msg = "Iniciando o programa...";
                    break;

                case 1:
                    msg = "Testando conexão com banco de dados local...";
                    break;

                case 2:
                    msg = "Testando conexão com banco de dados servidor...";
                    break;

                case 3:
                    msg = "Executando script de banco de dados...";
                    break;

                case 4:
                    msg = "Carregando parâmetros do programa...";
                    break;

                case 5:
                    msg = "Carregando drivers do programa...";
                    break;

                case 10:
                    msg = "Não foi possível carregar o arquivo de configuração.";
                    break;

                case 11:
                    msg = "Não foi possível conectar-se com banco de dados local.";
                    break;

                case 12:
                    msg = "Não foi possível conectar-se com banco de dados servidor.";
                    break;

                case 13:
                    msg = "Houve falha ao tentar executar o(s) script(s) de atualização do banco.";
                    break;

                case 14:
                    // This code names no failure of its own and holds only advice, as code 25
                    // does. It reads as a follow-up line to another failure text.
                    msg = "Se o problema persistir, notifique o serviço de suporte técnico.";
                    break;

                case 15:
                    msg = "É necessário conectar-se para executar a carga de tabelas.";
                    break;

                case 16:
                    msg = "A data do servidor está inferior a data deste computador.";
                    break;

                case 17:
                    msg = "Não foi possível sincronizar a data e hora local com servidor.";
                    break;

                case 18:
                    msg = "Não foi possível carregar as configurações.";
                    break;

                case 19:
                    msg = "Não foi possível carregar dados da Empresa.";
                    break;

                case 20:
                    msg = "Não foi possível carregar dados de operador.";
                    break;

                case 21:
                    msg = "Não foi possível carregar dados de teclado.";
                    break;

                case 22:
                    msg = "Caixa fechado.";
                    break;

                case 23:
                    msg = "Caixa aberto.";
                    break;

                case 24:
                    msg = "O desconto ultrapassou o limite máximo permitido.";
                    break;

                case 25:
                    msg = "Notifique o serviço de suporte técnico.";
                    break;

                case 26:
                    msg = "Não foi definido o tempo para exibir a proteção de tela.";
                    break;

                case 27:
                    // This is one of the texts worded as a yes/no question, along with 28, 67, 68
                    // and 129.
                    msg = "Deseja desligar o computador?";
                    break;

                case 28:
                    // Environment.NewLine inserts the platform line break, which is carriage
                    // return plus line feed on Windows. Other multi-line texts, such as 68, 83, 85
                    // and 129, embed a bare \n instead.
                    msg = "Redução Z pendente. " + Environment.NewLine + "Emitir agora?";
                    break;

                case 29:
                    msg = "Em descanso de tela. Pressione qualquer tecla para sair...";
                    break;

                case 30:
                    msg = "Já existe uma instância deste programa em execução.";
                    break;

                case 31:
                    msg = "Selecione o(s) pedido(s) que deseja importar.";
                    break;

                case 32:
                    msg = "Houve um problema e o programa será encerrado.";
                    break;

                case 33:
                    msg = "Houve uma ou mais falhas ao atualizar o banco de dados local.";
                    break;

                case 34:
                    msg = "Data inicial maior que data final.";
                    break;

                case 35:
                    msg = "Comando enviado não pode ser executado.";
                    break;

                case 36:
                    msg = "A quantidade máxima de itens do documento foi ultrapassada.";
                    break;

                case 37:
                    msg = "Limite máximo de pagamentos por documento já foi atingido.";
                    break;

                case 38:
                    msg = "Comando de acréscimo/desconto já executado.";
                    break;

                case 39:
                    msg = "Comando de consumidor já executado no cliche.";
                    break;

                case 40:
                    msg = "Data/hora do relógio do computador inválida.";
                    break;

                case 41:
                    // In this verbatim string, each doubled quote becomes a single quote
                    // character, so the file name bdscript.xml appears in quotes.
                    msg = @"Não foi possível carregar o arquivo de script ""bdscript.xml"".";
                    break;

                case 42:
                    // The PDV code is read from bsPdv.ArqConfigPdv at call time. If the
                    // configuration or its code is null, the conditional yields null, which
                    // concatenation treats as empty, and the text then ends in a trailing space.
                    // With CodigoPdv "12", the text ends in "do PDV 12".
                    msg = "Não foi possível carregar os dados de cadastro do PDV " + (bsPdv.ArqConfigPdv != null && bsPdv.ArqConfigPdv.CodigoPdv != null ? bsPdv.ArqConfigPdv.CodigoPdv : null);
                    break;

                case 43:
                    // This is the same sentence as code 26, so the string alone cannot tell the
                    // two codes apart.
                    msg = "Não foi definido o tempo para exibir a proteção de tela.";
                    break;

                case 44:
                    // Codes 44 to 48, and 125 further down, all return this identical text. Keep
                    // the numeric code wherever it matters which of them was raised.
                    msg = "Não foi possível carregar a DLL.";
                    break;

                case 45:
                    msg = "Não foi possível carregar a DLL.";
                    break;

                case 46:
                    msg = "Não foi possível carregar a DLL.";
                    break;

                case 47:
                    msg = "Não foi possível carregar a DLL.";
                    break;

                case 48:
                    msg = "Não foi possível carregar a DLL.";
                    break;

                case 60:
                    // Codes 60 to 70 mix generic outcomes (error, success) with
                    // clock-synchronisation, service and order-import texts. Code 62 is the
                    // progress text for the step whose failure is code 17.
                    msg = "Erro durante a execução.";
                    break;

                case 61:
                    msg = "Operação realizada com sucesso.";
                    break;

                case 62:
                    msg = "Sincronizando data e hora local com servidor.";
                    break;

                case 63:
                    msg = "O PDV irá trabalhar em modo off-line até que o problema seja resolvido.";
                    break;

                case 64:
                    msg = "Existe um problema com a data do servidor, ou com a data deste computador.";
                    break;

                case 65:
                    msg = "Não foi possível identificar se a situação do serviço do PDV.";
                    break;

                case 66:
                    msg = "Não foi possível importar o(s) pedido(s).";
                    break;

                case 67:
                    msg = "O serviço do PDV ainda está em processamento, deseja aguardar?";
                    break;

                case 68:
                    msg = "Cancelar um item da embalagem irá cancelar toda a embalagem!\nDeseja cancelar?";
                    break;

                case 69:
                    msg = "Não foi possível configurar a personalização de cores.";
                    break;

                case 70:
                    msg = "Emitindo Redução Z...";
                    break;

                //ECF
                case 80:
                    // The block under this label runs from 80 to 132. Besides fiscal-printer
                    // texts, it also holds sale, payment, supply, withdrawal, TEF, SAT and startup
                    // texts.
                    msg = "Não foi possível gravar o arquivo.";
                    break;

                case 81:
                    msg = "Problemas ao gerar dados do mapa resumo do ECF.";
                    break;

                case 82:
                    msg = "Realizada a redução Z!";
                    break;

                case 83:
                    // Each \n has a space after it, so every continuation line starts with a
                    // space. The resolution is only text and is not checked here.
                    msg = "A resolução de vídeo deste computador é \n incompatível com o PDV. Favor ajustar \n para a resolução 800 x 600.";
                    break;

                case 84:
                    msg = "Gerando arquivo Sintegra...";
                    break;

                case 85:
                    // The + joins two literals into one string, and the trailing \n puts the retry
                    // request on its own line.
                    msg = "Atenção! - Falha ao executar a função para geração do arquivo Sintegra!\n" +
                                               "Por favor refaça a operação.";
                    break;

                case 86:
                    msg = "Erro ao gerar o arquivo Sintegra.";
                    break;

                case 87:
                    msg = "Erro ao gravar tabela no PDV.";
                    break;

                case 88:
                    msg = "ECF não instalado.";
                    break;

                case 89:
                    msg = "Nenhuma forma de pagamento cadastrada para suprimento.";
                    break;

                case 90:
                    msg = "ECF ficará indisponível até fim do dia fiscal.";
                    break;

                case 91:
                    msg = "Código do Vendedor inválido.";
                    break;

                case 92:
                    msg = "Erro na abertura da venda.";
                    break;

                case 93:
                    msg = "Erro na venda do item.";
                    break;

                case 94:
                    msg = "Produto não encontrado.";
                    break;

                case 95:
                    msg = "Código de barras inválido.";
                    break;

                case 96:
                    msg = "Erro ao adicionar item à venda ECF.";
                    break;

                case 97:
                    msg = "Não é possível fracionar embalagem.";
                    break;

                case 98:
                    msg = "Forma de pagamento não cadastrada.";
                    break;

                case 99:
                    msg = "O cliente deve ser identificado antes da abertura do cupom.";
                    break;

                case 100:
                    msg = "Nenhuma forma de pagamento cadastrada para sangria.";
                    break;

                case 101:
                    msg = "Não existe nenhuma condição de pagamento vinculada à forma de pagamento.";
                    break;

                case 102:
                    // Codes 102 and 103 differ only in the number after "Código". That number is
                    // literal text and is not derived from the case value.
                    msg = "Consulte a gerência!\nCódigo - 04.";
                    break;

                case 103:
                    msg = "Consulte a gerência!\nCódigo - 03.";
                    break;

                case 104:
                    msg = "O valor de acréscimo desta forma de pagamento é superior ao valor bruto inserido.";
                    break;

                case 105:
                    msg = "Esta forma de pagamento não permite troco. Informe um valor menor ou igual ao valor informado.";
                    break;

                case 106:
                    msg = "Erro ao preencher os dados da administradora!";
                    break;

                case 107:
                    msg = "Erro ao adicionar a forma de pagamento ao financeiro!";
                    break;

                case 108:
                    // The literals are joined with no line break, and the space before the first
                    // part's closing quote keeps the words apart.
                    msg = "A condição desta forma de pagamento não permite lançar títulos para o financeiro, " +
                        "portanto confira o cadastro ou escolha outra forma de pagamento!";
                    break;

                case 109:
                    msg = "Não existem formas de pagamento associadas ao suprimento!";
                    break;

                case 110:
                    msg = "Não existem formas de pagamento associadas à sangria!";
                    break;

                case 111:
                    msg = "Valor excede o máximo permitido pelo ECF!";
                    break;

                case 112:
                    // Codes 112 to 132 are mostly startup progress texts. Codes 118 to 123 and 126
                    // repeat code 5's driver-loading text with the device name appended.
                    msg = "Verificando existência de atualizações...";
                    break;

                case 113:
                    msg = "Testando comunicação com Concentrador...";
                    break;

                case 114:
                    msg = "Não foi possível comunicar-se com Concentrador.";
                    break;

                case 115:
                    msg = "Não foi possível carregar dados do TEF.";
                    break;

                case 116:
                    msg = "Testando comunicação com PINPad...";
                    break;

                case 117:
                    msg = "Testando conexão com SiTef...";
                    break;

                case 118:
                    msg = "Carregando drivers do programa... Teclado";
                    break;

                case 119:
                    msg = "Carregando drivers do programa... TEF";
                    break;

                case 120:
                    msg = "Carregando drivers do programa... Balança";
                    break;

                case 121:
                    msg = "Carregando drivers do programa... Dual";
                    break;

                case 122:
                    msg = "Carregando drivers do programa... Leitor";
                    break;

                case 123:
                    msg = "Carregando drivers do programa... ECF";
                    break;

                case 124:
                    msg = "Gerando dados de mapa resumo...";
                    break;

                case 125:
                    // This is the same text as codes 44 to 48.
                    msg = "Não foi possível carregar a DLL.";
                    break;

                case 126:
                    msg = "Carregando drivers do programa... SAT";
                    break;

                case 127:
                    msg = "Não foi possível comunicar-se com SAT.";
                    break;

                case 128:
                    msg = "O número de série do SAT não está vinculado para uso neste PDV.";
                    break;

                case 129:
                    msg = "O simulador deve ser utilizado apenas para treinamento ou demonstração pois sua utilização não tem validade fiscal.\nDeseja continuar?";
                    break;

                case 130:
                    msg = "Utilização de simulador abortada pelo operador.";
                    break;

                case 131:
                    msg = "Inicializando serviço NFCe...";
                    break;

                case 132:
                    msg = "Verificando pastas do sistema...";
                    break;
            }
            // Nothing is cached, so code 42 always reflects the configuration at the moment of the
            // call.
            return msg;
        }
    }
}
