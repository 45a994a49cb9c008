/*
 * Writes records read from PDV files into the exp_pdv_* tables through the shared dbcon
 * connection, and checks whether a sangria, suprimento or cupom fiscal file is already stored.
 * Each Grava method puts a new DatabaseCommand into the shared dbcmd field, stamps insertion and
 * alteration with one server time, takes a new key from GenerateID and counts ExecuteNonQuery
 * above -1 as success. The sangria and suprimento writers first call their Processado check, then
 * insert the header and one payment row per file entry, and undo the header and payments through
 * the Desfazer methods when a payment fails. The Processado checks find a stored header by PDV
 * code, company, operator, emission date and time, and movement date; a header whose stored child
 * rows don't match the file is deleted so the file can be written again. Errors are passed to
 * TrataExcecao, logged with GravaLogAviso and turned into false, except in CfProcessado, which
 * rethrows.
 */
using PDV.BL;
using PDV.BL.Classes;
using PDV.BL.Classes.TabelasArquivo;
using System;
using System.Data;
using System.IO.Ports;
using System.Linq;
using System.Runtime.Serialization.Json;
using Draberix.Framework.Core;
using Draberix.Framework.Data;
using System.Runtime.CompilerServices;
using System.Xml.Xsl;
using System.Linq.Expressions;
using Microsoft.VisualBasic;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace PDV.SYNOZA
{
    public partial class ServiceSynoza : IServiceSynoza
    {
        #region Camada leitura dos arquivos
        /// <summary>
        /// Inserts one counter row of a Redução Z file, with its name and value, under the header
        /// idRz, which is written as id_pdv_rz. The result is false for a null connection, a failed
        /// insert or an exception; the last two are logged with the file name.
        /// </summary>
        private bool GravaPdvRzCon(long idRz, ArqPdvRzCon item, string nomeArquivo)
        {
            bool lOk = false;
            try
            {
                // With no connection the method returns false without writing any log.
                if (dbcon != null)
                {
                    // dbcmd is a field shared by every writer in this class and replaced on each
                    // call, so a command is only meaningful until the next write.
                    dbcmd = new DatabaseCommand(dbcon);
                    dbcmd.CommandText = $"insert into exp_pdv_rz_con (id_empresa, id_pdv_rz_con, id_pdv_rz, nome, contador, datahora_insercao, datahora_alteracao) values(@id_empresa, @id_pdv_rz_con, @id_pdv_rz, @nome, @contador, @datahora_insercao, @datahora_alteracao)";

                    // Server time is read once, so datahora_insercao and datahora_alteracao of the
                    // new row are identical.
                    DateTime datetime = dbcon.GetDateTimeServer();
                    // The new row's key comes from GenerateID for this table and key column; it is
                    // used only here and is not returned to the caller.
                    long idPdvRzCon = dbcon.GenerateID("exp_pdv_rz_con", "id_pdv_rz_con");
                    dbcmd.Parameters["id_empresa"] = _idEmpresa;
                    dbcmd.Parameters["id_pdv_rz_con"] = idPdvRzCon;
                    dbcmd.Parameters["id_pdv_rz"] = idRz;
                    dbcmd.Parameters["nome"] = item.Nome;
                    dbcmd.Parameters["contador"] = item.Contador;
                    dbcmd.Parameters["datahora_insercao"] = datetime;
                    dbcmd.Parameters["datahora_alteracao"] = datetime;
                    // Any value above -1 counts as success, so an insert that reports 0 affected
                    // rows still returns true.
                    lOk = dbcmd.ExecuteNonQuery() > -1;

                    if (!lOk)
                    {
                        GravaLogAviso($"Erro ao gravar os contadores do arquivo de Redução Z {nomeArquivo}");
                    }
                }
            }
            catch (Exception ex)
            {
                string error = $"Exceção ao gravar os contadores do arquivo de redução Z {nomeArquivo}.";
                // TrataExcecao receives the exception, the message and the flag true; the same
                // message is then logged as a warning and lOk stays false.
                TrataExcecao(ex, error, true);
                GravaLogAviso(error);
            }

            return lOk;
        }

        /// <summary>
        /// Inserts the single row of specific counters for the Redução Z header idRz. Each property
        /// of item goes to the column of the same lower-case name, except CrzRestante, CooInicio
        /// and CooFinal, which go to crz_restante, coo_inicio and coo_final.
        /// </summary>
        private bool GravaPdvRzContador(long idRz, ArqPdvRzContador item, string nomeArquivo)
        {
            bool lOk = false;

            try
            {
                if (dbcon != null)
                {
                    dbcmd = new DatabaseCommand(dbcon);
                    dbcmd.CommandText = "insert into exp_pdv_rz_contador (id_empresa, id_pdv_rz_contador, id_pdv_rz, crz, crz_restante, cro, coo_inicio, coo_final, cfc, cvc, gnf, grg, nfc, cnc, ccf, cfd, cbp, cmv, cbc, ncn, cdc, datahora_insercao, datahora_alteracao) values(@id_empresa, @id_pdv_rz_contador, @id_pdv_rz, @crz, @crz_restante, @cro, @coo_inicio, @coo_final, @cfc, @cvc, @gnf, @grg, @nfc, @cnc, @ccf, @cfd, @cbp, @cmv, @cbc, @ncn, @cdc, @datahora_insercao, @datahora_alteracao)";

                    DateTime datetime = dbcon.GetDateTimeServer();
                    long id = dbcon.GenerateID("exp_pdv_rz_contador", "id_pdv_rz_contador");
                    dbcmd.Parameters["id_empresa"] = _idEmpresa;
                    dbcmd.Parameters["id_pdv_rz_contador"] = id;
                    dbcmd.Parameters["id_pdv_rz"] = idRz;
                    dbcmd.Parameters["crz"] = item.Crz;
                    dbcmd.Parameters["crz_restante"] = item.CrzRestante;
                    dbcmd.Parameters["cro"] = item.Cro;
                    dbcmd.Parameters["coo_inicio"] = item.CooInicio;
                    dbcmd.Parameters["coo_final"] = item.CooFinal;
                    dbcmd.Parameters["cfc"] = item.Cfc;
                    dbcmd.Parameters["cvc"] = item.Cvc;
                    dbcmd.Parameters["gnf"] = item.Gnf;
                    dbcmd.Parameters["grg"] = item.Grg;
                    dbcmd.Parameters["nfc"] = item.Nfc;
                    dbcmd.Parameters["cnc"] = item.Cnc;
                    dbcmd.Parameters["ccf"] = item.Ccf;
                    dbcmd.Parameters["cfd"] = item.Cfd;
                    dbcmd.Parameters["cbp"] = item.Cbp;
                    dbcmd.Parameters["cmv"] = item.Cmv;
                    dbcmd.Parameters["cbc"] = item.Cbc;
                    dbcmd.Parameters["ncn"] = item.Ncn;
                    dbcmd.Parameters["cdc"] = item.Cdc;
                    dbcmd.Parameters["datahora_insercao"] = datetime;
                    dbcmd.Parameters["datahora_alteracao"] = datetime;
                    lOk = dbcmd.ExecuteNonQuery() > -1;

                    if (!lOk)
                    {
                        GravaLogAviso($"Erro ao gravar os contadores específicos do arquivo de Redução Z {nomeArquivo}");
                    }
                }
            }
            catch (Exception ex)
            {
                string error = $"Exceção ao gravar os contadores específicos do arquivo de redução Z {nomeArquivo}.";
                TrataExcecao(ex, error, true);
                GravaLogAviso(error);
            }

            return lOk;
        }

        /// <summary>
        /// Inserts one CER entry, item.CER with its name, for the Redução Z header idRz, with the
        /// same connection, success and error rules as GravaPdvRzCon.
        /// </summary>
        private bool GravaPdvRzCrg(long idRz, ArqPdvRzCrg item, string nomeArquivo)
        {
            bool lOk = false;
            try
            {
                if (dbcon != null)
                {
                    dbcmd = new DatabaseCommand(dbcon);
                    dbcmd.CommandText = "insert into exp_pdv_rz_crg (id_empresa, id_pdv_rz_crg,id_pdv_rz, cer, nome, datahora_insercao, datahora_alteracao) values(@id_empresa,@id_pdv_rz_crg, @id_pdv_rz, @cer, @nome, @datahora_insercao, @datahora_alteracao)";

                    DateTime datetime = dbcon.GetDateTimeServer();
                    long idPdvRzCRG = dbcon.GenerateID("exp_pdv_rz_crg", "id_pdv_rz_crg");
                    dbcmd.Parameters["id_empresa"] = _idEmpresa;
                    dbcmd.Parameters["id_pdv_rz_crg"] = idPdvRzCRG;
                    dbcmd.Parameters["id_pdv_rz"] = idRz;
                    dbcmd.Parameters["cer"] = item.CER;
                    dbcmd.Parameters["nome"] = item.Nome;
                    dbcmd.Parameters["datahora_insercao"] = datetime;
                    dbcmd.Parameters["datahora_alteracao"] = datetime;
                    lOk = dbcmd.ExecuteNonQuery() > -1;

                    if (!lOk)
                    {
                        GravaLogAviso($"Erro ao gravar os contadores CER do arquivo de Redução Z {nomeArquivo}");
                    }
                }
            }
            catch (Exception ex)
            {
                string error = $"Exceção ao gravar os contadores CER do arquivo de redução Z {nomeArquivo}.";
                TrataExcecao(ex, error, true);
                GravaLogAviso(error);
            }

            return lOk;
        }

        /// <summary>
        /// Inserts one totalizer of the Redução Z header idRz: item.Totalizador is written to
        /// cod_tot_parcial and item.VlrBaseCalculo to base_calculo, alongside the name and value.
        /// </summary>
        private bool GravaPdvRzTotalizador(long idRz, ArqPdvRzTotalizador item, string nomeArquivo)
        {
            bool lOk = false;
            try
            {
                if (dbcon != null)
                {
                    dbcmd = new DatabaseCommand(dbcon);
                    dbcmd.CommandText = "insert into exp_pdv_rz_totalizador (id_empresa, id_pdv_rz_totalizador, id_pdv_rz,cod_tot_parcial ,nome, valor, base_calculo, datahora_insercao, datahora_alteracao) values(@id_empresa, @id_pdv_rz_totalizador, @id_pdv_rz, @cod_tot_parcial, @nome, @valor, @base_calculo, @datahora_insercao, @datahora_alteracao)";

                    DateTime datetime = dbcon.GetDateTimeServer();
                    long idPdvRzTotalizador = dbcon.GenerateID("exp_pdv_rz_totalizador", "id_pdv_rz_totalizador");
                    dbcmd.Parameters["id_empresa"] = _idEmpresa;
                    dbcmd.Parameters["id_pdv_rz_totalizador"] = idPdvRzTotalizador;
                    dbcmd.Parameters["id_pdv_rz"] = idRz;
                    dbcmd.Parameters["cod_tot_parcial"] = item.Totalizador;
                    dbcmd.Parameters["nome"] = item.Nome;
                    dbcmd.Parameters["valor"] = item.Valor;
                    dbcmd.Parameters["base_calculo"] = item.VlrBaseCalculo;
                    dbcmd.Parameters["datahora_insercao"] = datetime;
                    dbcmd.Parameters["datahora_alteracao"] = datetime;
                    lOk = dbcmd.ExecuteNonQuery() > -1;

                    if (!lOk)
                    {
                        GravaLogAviso($"Erro ao gravar os totalizadores do arquivo de Redução Z {nomeArquivo}");
                    }
                }
            }
            catch (Exception ex)
            {
                string error = $"Exceção ao gravar os totalizadores do arquivo de redução Z {nomeArquivo}.";
                TrataExcecao(ex, error, true);
                GravaLogAviso(error);
            }

            return lOk;
        }

        /// <summary>
        /// Tells whether a suprimento matching the file is already stored with at least one payment
        /// row. The result is false for a null file, when nothing matches and on exception. It is
        /// also false when the matching header has no payments, and in that case the header is
        /// deleted first, so the caller writes the file again.
        /// </summary>
        private bool SuprimentoProcessado(ArqPdvSuprimento arquivo)
        {
            bool lOk = false;
            try
            {
                if (arquivo != null)
                {
                    // The left join with group by gives one row per matching header, carrying its
                    // payment count, which is 0 when it has none. Emission date and time are
                    // compared separately as text through SQL Server CONVERT styles 103 and 8, so
                    // a stored 14:07:09.500 matches a file time of 14:07:09. The PDV code is
                    // passed through ToInt32 before it is compared as text.
                    string cmd = $"select s.id_pdv_suprimento as processado, count(sp.id_pdv_suprimento) as qtde_pgto from exp_pdv_suprimento s left join exp_pdv_suprimento_pgto sp on sp.id_pdv_suprimento = s.id_pdv_suprimento where s.cod_pdv = '{arquivo.CodPdv.ToInt32().ToString()}' and s.id_empresa = {_idEmpresa.ToString()} and s.id_operador_caixa = {arquivo.IdOperadorCaixa.ToString()} and convert(nvarchar(max), s.datahora_emissao, 103) = {arquivo.DataHoraEmissao.ToDateTime().ToString("dd/MM/yyyy").ToQuoted()} and convert(nvarchar(max), s.datahora_emissao, 8) = {arquivo.DataHoraEmissao.ToDateTime().ToString("HH:mm:ss").ToQuoted()} and s.data_movto = {arquivo.DataMovto.ToDateTime().ToString("dd/MM/yyyy").ToQuoted()} group by s.id_pdv_suprimento ";
                    int processado = 0;
                    int quantidade = 0;
                    DataTable dataTable = dbcon.GetDataTable(cmd);
                    if (dataTable.Rows.Count > 0)
                    {
                        // If several headers match, the values of the last row read are kept and
                        // the other rows are not used.
                        foreach (DataRow row in dataTable.Rows)
                        {
                            processado = Draberix.Framework.Core.ConvertType.ToInt32(row["processado"]);
                            quantidade = Draberix.Framework.Core.ConvertType.ToInt32(row["qtde_pgto"]);
                        }
                    }

                    // processado holds the matching header's id rather than a flag; 0 means no
                    // header matched.
                    if (processado > 0)
                    {
                        if (quantidade > 0)
                            lOk = true;
                        else
                        {
                            // The header and its rows are removed through
                            // DesfazerProcessamentoSuprimento, and false is returned so the file
                            // is inserted again.
                            DesfazerProcessamentoSuprimento(processado);
                            lOk = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                string error = "Exceção ao verificar o arquivo de suprimento.";
                TrataExcecao(ex, error, true);
                GravaLogAviso(error);
            }

            return lOk;
        }

        /// <summary>
        /// Deletes the suprimento's payment rows and then its header in one batch, children first.
        /// The result is true once the batch ran without exception, whether or not any rows
        /// existed; an exception is logged and yields false.
        /// </summary>
        private bool DesfazerProcessamentoSuprimento(long id)
        {
            bool lOk = false;

            try
            {
                string cmd = $"delete from exp_pdv_suprimento_pgto where id_pdv_suprimento = {id.ToString()}; \ndelete from exp_pdv_suprimento where id_pdv_suprimento = {id.ToString()}; ";
                dbcon.ExecuteNonQuery(cmd);
                lOk = true;
            }
            catch (Exception ex)
            {
                string error = $"Exceção ao desfazer processamento do suprimento {id.ToString()}.";
                TrataExcecao(ex, error, true);
                GravaLogAviso(error);
            }

            return lOk;
        }

        /// <summary>
        /// Runs the same lookup as SuprimentoProcessado against exp_pdv_sangria and
        /// exp_pdv_sangria_pgto. arquivo is not tested for null here, so a null file ends in the
        /// catch block and yields false.
        /// </summary>
        private bool SangriaProcessada(ArqPdvSangria arquivo)
        {
            bool lOk = false;

            try
            {
                string cmd = $"select s.id_pdv_sangria as processado, count(sp.id_pdv_sangria) as qtde_pgto from exp_pdv_sangria s left join exp_pdv_sangria_pgto sp on sp.id_pdv_sangria = s.id_pdv_sangria where s.cod_pdv = '{arquivo.CodPdv.ToInt32().ToString()}' and s.id_empresa = {_idEmpresa.ToString()} and s.id_operador_caixa = {arquivo.IdOperadorCaixa.ToString()} and convert(nvarchar(max), s.datahora_emissao, 103) = {arquivo.DatahoraEmissao.ToDateTime().ToString("dd/MM/yyyy").ToQuoted()} and convert(nvarchar(max), s.datahora_emissao, 8) = {arquivo.DatahoraEmissao.ToDateTime().ToString("HH:mm:ss").ToQuoted()} and s.data_movto = {arquivo.DataMovto.ToDateTime().ToString("dd/MM/yyyy").ToQuoted()} group by s.id_pdv_sangria";
                int processado = 0;
                int quantidade = 0;
                DataTable dataTable = dbcon.GetDataTable(cmd);
                if (dataTable.Rows.Count > 0)
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        processado = Draberix.Framework.Core.ConvertType.ToInt32(row["processado"]);
                        quantidade = Draberix.Framework.Core.ConvertType.ToInt32(row["qtde_pgto"]);
                    }
                }

                // 0 means no header matched; otherwise processado is the id of the stored sangria.
                if (processado > 0)
                {
                    if (quantidade > 0)
                        lOk = true;
                    else
                    {
                        // A sangria header without payments is deleted and reported as not
                        // processed, so the caller writes the file again.
                        DesfazerProcessamentoSangria(processado);
                        lOk = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string error = "Exceção ao verificar o arquivo da venda.";
                TrataExcecao(ex, error, true);
                GravaLogAviso(error);
            }

            return lOk;
        }

        /// <summary>
        /// Removes the sangria's payments and then its header with the given id in a single batch;
        /// true only means the batch ran without exception, not that rows were found.
        /// </summary>
        private bool DesfazerProcessamentoSangria(long id)
        {
            bool lOk = false;

            try
            {
                string cmd = $"delete from exp_pdv_sangria_pgto where id_pdv_sangria = {id.ToString()}; \ndelete from exp_pdv_sangria where id_pdv_sangria = {id.ToString()}; ";
                dbcon.ExecuteNonQuery(cmd);
                lOk = true;
            }
            catch (Exception ex)
            {
                string error = $"Exceção ao desfazer processamento da sangria {id.ToString()}.";
                TrataExcecao(ex, error, true);
                GravaLogAviso(error);
            }

            return lOk;
        }

        /// <summary>
        /// Stores a sangria file as a header in exp_pdv_sangria plus one exp_pdv_sangria_pgto row
        /// per entry of SangriaFormaPgto. When SangriaProcessada finds a complete copy, nothing is
        /// written, processadoAnteriormente is set and true is returned. A failed payment removes
        /// the header and the payments written so far and returns false, and a null connection
        /// returns false.
        /// </summary>
        private bool Grava_Pdv_Sangria(Arquivo102 arquivo, out bool processadoAnteriormente)
        {
            processadoAnteriormente = false;

            bool lOk = false;
            ArqPdvSangria sangria = arquivo.Sangria;

            // Verifica se o arquivo já foi processado anteriormente.
            if (SangriaProcessada(sangria))
            {
                // The file name goes to ExibeExcecao, and the result is still true, with
                // processadoAnteriormente telling the caller that nothing new was written.
                ExibeExcecao(arquivo.nomeArquivo);
                processadoAnteriormente = true;

                return true;
            }
            else
            {
                try
                {
                    if (dbcon != null)
                    {
                        dbcmd = new DatabaseCommand(dbcon);
                        dbcmd.CommandText = $"Insert into exp_pdv_sangria (id_empresa,id_pdv_sangria, cod_pdv, id_operador_caixa, datahora_emissao, data_movto, vlr_total, datahora_insercao, datahora_alteracao, obs) values(@id_empresa, @id_pdv_sangria,@cod_pdv, @id_operador_caixa, @datahora_emissao, @data_movto, @vlr_total, @datahora_insercao, @datahora_alteracao, @obs)";

                        DateTime datetime = dbcon.GetDateTimeServer();

                        long idSangria = dbcon.GenerateID("exp_pdv_sangria", "id_pdv_sangria");

                        dbcmd.Parameters["id_empresa"] = _idEmpresa;
                        dbcmd.Parameters["id_pdv_sangria"] = idSangria;
                        dbcmd.Parameters["cod_pdv"] = sangria.CodPdv;
                        dbcmd.Parameters["id_operador_caixa"] = sangria.IdOperadorCaixa;
                        // The emission time passes through TrataData along with the movement date.
                        // data_movto keeps only its date part, because it is formatted as a short
                        // date string and parsed back, so 14:30 on a movement day becomes midnight
                        // of that day.
                        dbcmd.Parameters["datahora_emissao"] = TrataData(sangria.DatahoraEmissao.ToDateTime(), sangria.DataMovto.ToDateTime());
                        dbcmd.Parameters["data_movto"] = sangria.DataMovto.ToDateTime().ToShortDateString().ToDateTime();
                        dbcmd.Parameters["vlr_total"] = sangria.VlrTotal;
                        dbcmd.Parameters["datahora_insercao"] = datetime;
                        dbcmd.Parameters["datahora_alteracao"] = datetime;
                        dbcmd.Parameters["obs"] = sangria.Obs;

                        long IdPdvSangria = idSangria;
                        lOk = dbcmd.ExecuteNonQuery() > -1;

                        if (lOk)
                        {
                            // Grava pagamentos do PDV_SANGRIA
                            if (IdPdvSangria > 0)
                            {
                                // Payments are written in file order, and the first failure undoes
                                // the whole sangria and ends the loop with lOk false. With no
                                // payments the loop doesn't run and lOk stays true, but
                                // SangriaProcessada will later find this header without payments
                                // and delete it.
                                foreach (ArqPdvSangriaPgto item in arquivo.SangriaFormaPgto)
                                {
                                    lOk = GravaSangriaPgto(IdPdvSangria, sangria, item, arquivo.nomeArquivo);
                                    if (!lOk)
                                    {
                                        DesfazerProcessamentoSangria(IdPdvSangria);
                                        break;
                                    }
                                }

                                // idsArquivosProcessados keeps the highest sangria id seen, so a
                                // lower id never replaces a higher one. It is updated after the
                                // loop whatever the loop's outcome.
                                idsArquivosProcessados.IdPdvSangria = IdPdvSangria > idsArquivosProcessados.IdPdvSangria ? IdPdvSangria : idsArquivosProcessados.IdPdvSangria;
                            }
                        }
                        else
                        {
                            GravaLogAviso($"Erro ao gravar o arquivo de sangria {arquivo.nomeArquivo}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    string error = $"Exceção ao gravar o arquivo de sangria {arquivo.nomeArquivo}.";
                    TrataExcecao(ex, error, true);
                    GravaLogAviso(error);
                }

                return lOk;
            }
        }

        /// <summary>
        /// Inserts one payment of a sangria: its form of payment, its value and its emission time,
        /// which goes through TrataData with the header's movement date. dbcon is not tested for
        /// null here; GetDateTimeServer on a null connection throws, and that is logged and returns
        /// false.
        /// </summary>
        private bool GravaSangriaPgto(long idSangria, ArqPdvSangria objArqPdvSangria, ArqPdvSangriaPgto item, string nomeArquivo)
        {
            bool lOk = false;
            try
            {
                dbcmd = new DatabaseCommand(dbcon);
                dbcmd.CommandText = "insert into exp_pdv_sangria_pgto (id_empresa, id_pdv_sangria_pgto, id_pdv_sangria, id_forma_pgto, valor, datahora_emissao, datahora_insercao, datahora_alteracao) values(@id_empresa, @id_pdv_sangria_pgto, @id_pdv_sangria,  @id_forma_pgto, @valor, @datahora_emissao, @datahora_insercao, @datahora_alteracao)";

                DateTime datetime = dbcon.GetDateTimeServer();
                long id = dbcon.GenerateID("exp_pdv_sangria_pgto", "id_pdv_sangria_pgto");

                dbcmd.Parameters["id_empresa"] = _idEmpresa;
                dbcmd.Parameters["id_pdv_sangria_pgto"] = id;
                dbcmd.Parameters["id_pdv_sangria"] = idSangria;
                dbcmd.Parameters["id_forma_pgto"] = item.IdFormaPgto;
                dbcmd.Parameters["valor"] = item.Valor;
                dbcmd.Parameters["datahora_emissao"] = TrataData(item.DataHoraEmissao.ToDateTime(), objArqPdvSangria.DataMovto.ToDateTime());
                dbcmd.Parameters["datahora_insercao"] = datetime;
                dbcmd.Parameters["datahora_alteracao"] = datetime;

                lOk = dbcmd.ExecuteNonQuery() > -1;

                if (!lOk)
                {
                    GravaLogAviso($"Erro ao gravar as formas de pagamento do arquivo de sangria {nomeArquivo}");
                }
            }
            catch (Exception ex)
            {
                string error = $"Exceção ao gravar as formas de pagamento do arquivo de sangria {nomeArquivo}.";
                TrataExcecao(ex, error, true);
                GravaLogAviso(error);
            }

            return lOk;
        }

        /// <summary>
        /// Stores a suprimento file as a header plus payment rows and returns the new header id in
        /// idSuprimento. idSuprimento stays -1 for a null Suprimento, a file already complete in
        /// the database, a null connection or a failed payment. A duplicate file still returns
        /// true, with processadoAnteriormente set.
        /// </summary>
        private bool Grava_Pdv_Suprimento(Arquivo103 arquivo, out long idSuprimento, out bool processadoAnteriormente)
        {
            processadoAnteriormente = false;

            bool lOk = false;
            idSuprimento = -1;

            if (arquivo.Suprimento != null)
            {
                ArqPdvSuprimento suprimento = arquivo.Suprimento;

                // Verifica se o arquivo já foi processado anteriormente.
                if (SuprimentoProcessado(suprimento))
                {
                    // As in the sangria writer, the duplicate's file name goes to ExibeExcecao and
                    // the method returns before any insert.
                    ExibeExcecao(arquivo.nomeArquivo);
                    processadoAnteriormente = true;

                    return true;
                }

                try
                {
                    if (dbcon != null)
                    {
                        dbcmd = new DatabaseCommand(dbcon);
                        dbcmd.CommandText = $"insert into exp_pdv_suprimento (id_empresa, id_pdv_suprimento,cod_pdv, id_operador_caixa, datahora_emissao, data_movto, vlr_total, datahora_insercao, datahora_alteracao) values(@id_empresa, @id_pdv_suprimento,@cod_pdv, @id_operador_caixa, @datahora_emissao, @data_movto, @vlr_total, @datahora_insercao, @datahora_alteracao)";

                        DateTime datetime = dbcon.GetDateTimeServer();

                        long idPdvsuprimento = dbcon.GenerateID("exp_pdv_suprimento", "id_pdv_suprimento");

                        dbcmd.Parameters["id_empresa"] = _idEmpresa;
                        dbcmd.Parameters["id_pdv_suprimento"] = idPdvsuprimento;
                        dbcmd.Parameters["cod_pdv"] = suprimento.CodPdv;
                        dbcmd.Parameters["id_operador_caixa"] = suprimento.IdOperadorCaixa;
                        // The emission time goes through TrataData with the movement date, and
                        // data_movto is cut to its date part by the short-date round trip.
                        dbcmd.Parameters["datahora_emissao"] = TrataData(suprimento.DataHoraEmissao.ToDateTime(), suprimento.DataMovto.ToDateTime());
                        dbcmd.Parameters["data_movto"] = suprimento.DataMovto.ToDateTime().ToShortDateString().ToDateTime();
                        dbcmd.Parameters["vlr_total"] = suprimento.VlrTotal;
                        dbcmd.Parameters["datahora_insercao"] = datetime;
                        dbcmd.Parameters["datahora_alteracao"] = datetime;

                        // The id is handed out before the insert runs, so a failed header insert
                        // returns false with idSuprimento still holding this id.
                        idSuprimento = idPdvsuprimento;

                        lOk = dbcmd.ExecuteNonQuery() > -1;

                        if (lOk)
                        {
                            // Grava pagamentos do PDV_suprimento
                            if (idSuprimento != -1)
                            {
                                // The first failing payment resets idSuprimento to -1, deletes the
                                // header and the payments already written, and stops the loop. An
                                // empty payment list leaves the result true, though
                                // SuprimentoProcessado would later treat that header as incomplete
                                // and delete it.
                                foreach (ArqPdvSuprimentoPgto item in arquivo.SuprimentoPgto)
                                {
                                    lOk = GravaSuprimentoPgto(idSuprimento, suprimento, item, arquivo.nomeArquivo);
                                    if (!lOk)
                                    {
                                        idSuprimento = -1;
                                        DesfazerProcessamentoSuprimento(idPdvsuprimento);
                                        break;
                                    }
                                }

                                // Keeps the highest suprimento id seen; this also runs after a
                                // payment failure has undone the suprimento.
                                idsArquivosProcessados.IdPdvSuprimento = idPdvsuprimento > idsArquivosProcessados.IdPdvSuprimento ? idPdvsuprimento : idsArquivosProcessados.IdPdvSuprimento;
                            }
                        }
                        else
                        {
                            GravaLogAviso($"Erro ao gravar o arquivo de suprimento {arquivo.nomeArquivo}");
                        }
                    }
                }
                catch (Exception ex)
                {
                    string error = $"Exceção ao gravar o arquivo de suprimento {arquivo.nomeArquivo}.";
                    TrataExcecao(ex, error, true);
                    GravaLogAviso(error);
                }
            }

            return lOk;
        }

        /// <summary>
        /// Inserts one payment row for the suprimento idSuprimento, with its emission time passed
        /// through TrataData along with the header's movement date. dbcon is not tested for null,
        /// so that case throws inside the try block, is logged and returns false.
        /// </summary>
        private bool GravaSuprimentoPgto(long idSuprimento, ArqPdvSuprimento objArqSupr, ArqPdvSuprimentoPgto item, string nomeArquivo)
        {
            bool lOk = false;
            try
            {
                dbcmd = new DatabaseCommand(dbcon);
                dbcmd.CommandText = "insert into exp_pdv_suprimento_pgto (id_empresa,id_pdv_suprimento_pgto, id_pdv_suprimento, id_forma_pgto, valor, datahora_emissao, datahora_insercao, datahora_alteracao) values(@id_empresa,@id_pdv_suprimento_pgto, @id_pdv_suprimento, @id_forma_pgto, @valor, @datahora_emissao, @datahora_insercao, @datahora_alteracao)";

                DateTime datetime = dbcon.GetDateTimeServer();
                long id = dbcon.GenerateID("exp_pdv_suprimento_pgto", "id_pdv_suprimento_pgto");
                dbcmd.Parameters["id_empresa"] = _idEmpresa;
                dbcmd.Parameters["id_pdv_suprimento_pgto"] = id;
                dbcmd.Parameters["id_pdv_suprimento"] = idSuprimento;
                dbcmd.Parameters["id_forma_pgto"] = item.IdFormaPgto;
                dbcmd.Parameters["valor"] = item.Valor;
                dbcmd.Parameters["datahora_emissao"] = TrataData(item.DataHoraEmissao.ToDateTime(), objArqSupr.DataMovto.ToDateTime());
                dbcmd.Parameters["datahora_insercao"] = datetime;
                dbcmd.Parameters["datahora_alteracao"] = datetime;

                lOk = dbcmd.ExecuteNonQuery() > -1;

                if (!lOk)
                {
                    GravaLogAviso($"Erro ao gravar as formas de pagamento do arquivo de suprimento {nomeArquivo}");
                }
            }
            catch (Exception ex)
            {
                string error = $"Exceção ao gravar as formas de pagamento do arquivo de suprimento {nomeArquivo}.";
                TrataExcecao(ex, error, true);
                GravaLogAviso(error);
            }

            return lOk;
        }

        /// <summary>
        /// Decides whether a cupom fiscal file is already stored in full. It finds the newest
        /// matching exp_pdv_venda_cf row and compares its stored counts of items, payments and
        /// payment conditions with the file's; only when all three are equal is the result true. A
        /// match with any difference is deleted through DesfazerProcessamentoCf and false is
        /// returned, and no match also returns false. Exceptions go to TrataExcecao and then reach
        /// the caller.
        /// </summary>
        private bool CfProcessado(Arquivo100 arquivo)
        {
            bool lOk = false;

            try
            {
                // The batch keeps the found id in the variable @id so the three counts in the
                // final select can use it; when nothing matches, @id is null and each count is 0.
                string cmd = "declare @id as int; set @id = (select top 1 id_pdv_venda_cf from exp_pdv_venda_cf where ";

                // Coo and the ECF serial number join the filter only when both are present, that
                // is a non-empty serial and a non-zero Coo. Single quotes in the serial are
                // doubled for the SQL literal.
                if (!string.IsNullOrEmpty(arquivo.Cf.NumSerieECF) && arquivo.Cf.Coo != 0)
                {
                    cmd += "coo = " + arquivo.Cf.Coo.ToString() + " and num_serie_eqpto = '" + arquivo.Cf.NumSerieECF.Replace("'", "''") + "' and ";
                }

                // The rest of the filter matches PDV code, company, operator, emission date and
                // time as separate text, and movement date. top 1 with order by desc picks the
                // highest id when several rows match.
                cmd += $"cod_pdv = '{arquivo.Cf.CodPDV.ToInt32().ToString()}' and id_empresa = {_idEmpresa.ToString()} and id_operador_caixa = {arquivo.Cf.IdOperadorCaixa.ToString()} and convert(nvarchar(max), datahora_emissao, 103) = {arquivo.Cf.DatahoraEmissao.ToDateTime().ToString("dd/MM/yyyy").ToQuoted()} and convert(nvarchar(max), datahora_emissao, 8) = {arquivo.Cf.DatahoraEmissao.ToDateTime().ToString("HH:mm:ss").ToQuoted()} and data_movto = {arquivo.Cf.DataMovto.ToDateTime().ToString("dd/MM/yyyy").ToQuoted()} order by id_pdv_venda_cf desc); select @id as processado, (select count(id_pdv_venda_cf) from exp_pdv_venda_cf_item where id_pdv_venda_cf = @id) as qtde_item, (select count(id_pdv_venda_cf) from exp_pdv_venda_cf_pgto where id_pdv_venda_cf = @id) as qtde_pgto, (select count(id_pdv_venda_cf) from exp_pdv_venda_cf_pgto_cond where id_pdv_venda_cf = @id) as qtde_pgto_cond; ";

                int processado = 0, quantidade_item = 0, quantidade_pgto = 0, qtde_pgto_cond = 0;
                DataTable dataTable = dbcon.GetDataTable(cmd);
                if (dataTable.Rows.Count > 0)
                {
                    foreach (DataRow row in dataTable.Rows)
                    {
                        processado = Draberix.Framework.Core.ConvertType.ToInt32(row["processado"]);
                        quantidade_item = Draberix.Framework.Core.ConvertType.ToInt32(row["qtde_item"]);
                        quantidade_pgto = Draberix.Framework.Core.ConvertType.ToInt32(row["qtde_pgto"]);
                        qtde_pgto_cond = Draberix.Framework.Core.ConvertType.ToInt32(row["qtde_pgto_cond"]);
                    }
                }

                int qtd_pgto_cond = 0;
                // Payment conditions are nested under each payment in the file, so their total is
                // summed here; payments carrying 2 and 1 conditions give 3, compared with the
                // stored qtde_pgto_cond.
                foreach (ArqPdvCfPgto item in arquivo.CfPgto)
                {
                    qtd_pgto_cond = qtd_pgto_cond + item.CfPgtoCond.Count;
                }

                if (processado > 0)
                {
                    // All three counts must equal the file's. If the database holds one payment
                    // fewer than the file, for example, the stored sale is deleted and false tells
                    // the caller to write it again.
                    if (quantidade_pgto == arquivo.CfPgto.Count && qtde_pgto_cond == qtd_pgto_cond && quantidade_item == arquivo.CfItem.Count)
                        lOk = true;
                    else
                    {
                        DesfazerProcessamentoCf(processado);
                        lOk = false;
                    }
                }
            }
            catch (Exception ex)
            {
                string error = "Exceção ao verificar o arquivo da venda.";
                TrataExcecao(ex, error, true);
                throw ex;
            }

            return lOk;
        }

        /// <summary>
        /// Deletes a stored cupom fiscal by id_pdv_venda_cf, together with its rows in the
        /// item_tributacao, item, pgto_cond, pgto, pedido, sat, nfce_emitente, nfce and
        /// vendedores_gorjeta tables, in one batch. Nothing is returned: an exception goes to
        /// TrataExcecao, is logged as a warning, and the caller carries on as if the delete had
        /// run.
        /// </summary>
        private void DesfazerProcessamentoCf(long idCf)
        {
            try
            {
                string cmd = $"delete from exp_pdv_venda_cf_item_tributacao where id_pdv_venda_cf = {idCf.ToString()}; \ndelete from exp_pdv_venda_cf_item where id_pdv_venda_cf = {idCf.ToString()}; \ndelete from exp_pdv_venda_cf_item_tributacao where id_pdv_venda_cf = {idCf.ToString()}; \ndelete from exp_pdv_venda_cf_pgto_cond where id_pdv_venda_cf = {idCf.ToString()}; \ndelete from exp_pdv_venda_cf_pgto where id_pdv_venda_cf = {idCf.ToString()}; \ndelete from exp_pdv_venda_cf_pedido where id_pdv_venda_cf = {idCf.ToString()}; \ndelete from exp_pdv_venda_cf_sat where id_pdv_venda_cf = {idCf.ToString()}; \ndelete from exp_pdv_venda_cf_nfce_emitente where id_pdv_venda_cf = {idCf.ToString()}; \ndelete from exp_pdv_venda_cf_nfce where id_pdv_venda_cf = {idCf.ToString()}; \ndelete from exp_pdv_venda_cf where id_pdv_venda_cf = {idCf.ToString()}; \ndelete from exp_pdv_venda_vendedores_gorjeta where id_pdv_venda_cf = {idCf.ToString()}; \n";
                dbcon.ExecuteNonQuery(cmd);
            }
            catch (Exception ex)
            {
                string error = $"Exceção ao desfazer processamento do cupom fiscal {idCf.ToString()}.";
                TrataExcecao(ex, error, true);
                GravaLogAviso(error);
            }
        }
        #endregion
    }
}
