using System;
using Akavache;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using System.Linq;
using System.Linq.Expressions;
using Draberix.Framework.Core;
using PDV.BL;
using PDV.BL.Classes;
using PDV.SYNOZA.ClassesIntegracao;
using Prilalin.IntegracaoXml;

namespace PDV.SYNOZA
{
    /**
	<summary>
	Todos os serviços que tratam da SYNOZA, que são serviços feitos para o Solus Transaction View (SYNOZA), o qual
	é uma implementação diferenciada do Solus Loja 4.0.
	Herda de IServiceSynoza, implementando assim os métodos dela e possibilitando uma integração total entre a SYNOZA e o Solus Loja.
	</summary>
    **/
    public partial class ServiceSynoza : IServiceSynoza
    {
        /**
		<summary>
		Método de classe que envia AcoesOperador do PDV para a base de dados
		<para><b>Parâmetros:</b></para> 
		<para>IBlobCache userBlobCache: Classe que que Gerencia ações e metadados Calculando quantos dias até expiração</para>
		</summary>
        **/
        public async System.Threading.Tasks.Task Envia_Acoes_Operador(IBlobCache userBlobCache)
        {
            try
            {
                dbcon = Conexao();   // Cria a classe de conexao

                // Takes the single key list the cache emits; if it emits none, allKeys is null and
                // FindAll throws into the catch below.
                var allKeys = await userBlobCache.GetAllKeys().FirstOrDefaultAsync();

                // Any key containing "arquivo108" anywhere is read as an Arquivo108.
                foreach (var key in allKeys.FindAll(p => p.Contains("arquivo108")))
                {
                    // Cleared for each entry so text from the previous entry is not reported with
                    // this one.
                    _msgInf = "";
                    _msgExcecao = "";

                    var arquivoObj = await userBlobCache.GetObject<Arquivo108>(key);

                    var result = Grava_Acao_Operador(arquivoObj);

                    // Only saved entries are removed; a failed one stays cached and is tried again
                    // on a later call.
                    if (result)
                    {

                        await userBlobCache.Invalidate(key);
                        // Writes the removal at once, so a saved entry is not sent again if the
                        // process stops.
                        await userBlobCache.Flush();

                    }

                    MostrarEtapa("Log operador", key + "\t" + _msgInf, _msgExcecao);
                }
            }
            catch (Exception e)
            {
                // Any failure stops the whole run; the remaining entries stay cached for the next
                // call.
                GravaLog(e?.ToString());
                return;
            }
        }

        /**
		<summary>
		Método de classe que envia Cancelamentos do PDV para a base de dados
		<para><b>Parâmetros:</b></para> 
		<para>IBlobCache userBlobCache: Classe que que Gerencia ações e metadados Calculando quantos dias até expiração</para>
		</summary>
        **/
        public async System.Threading.Tasks.Task Envia_Cancelamento(IBlobCache userBlobCache)
        {
            try
            {
                dbcon = Conexao();   // Cria a classe de conexao

                var allKeys = await userBlobCache.GetAllKeys().FirstOrDefaultAsync();

                // Same flow as Envia_Acoes_Operador, for keys containing "arquivo107".
                foreach (var key in allKeys.FindAll(p => p.Contains("arquivo107")))
                {
                    _msgInf = "";
                    _msgExcecao = "";

                    var arquivoObj = await userBlobCache.GetObject<Arquivo107>(key);

                    var result = Grava_Pdv_Cancelamento(arquivoObj);

                    if (result)
                    {

                        await userBlobCache.Invalidate(key);
                        await userBlobCache.Flush();

                    }

                    MostrarEtapa(NOME_TIPO_ARQ107, key + "\t" + _msgInf, _msgExcecao);
                }
            }
            catch (Exception e)
            {
                GravaLog(e?.ToString());
                return;
            }


        }

    }
}
