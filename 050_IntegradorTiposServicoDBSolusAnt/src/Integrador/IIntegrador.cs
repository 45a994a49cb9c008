/*
 * Declares the contracts a host uses to drive an integrator. IIntegradorService is a WCF service
 * contract whose three OperationContract methods are its only remote operations. IIntegrador is
 * local: its callback properties carry messages, progress, data sets and stop requests back to the
 * host, while its Tentar methods run imports and exports for one company.
 */
using System;
using System.ServiceModel;
using Draberix.Framework.Data;

namespace Integrador
{
    [ServiceContract]
    public interface IIntegradorService
    {
        Action<string, bool> EnviarMsg { get; set; }
        Action<int, string> EditarMsg { get; set; }
        Action<double, double, string> AtualizarBarraProgresso { get; set; }
        Action<DatabaseConnection> TratamentoReducaoMemoriaUtilizadaSQL { get; set; }

        [OperationContract]
        void Importar(string codIntegracao);

        [OperationContract]
        void Exportar(string codIntegracao);

        [OperationContract]
        void SetaConfiguracao(ParamConexao pc);
    }

    public interface IIntegrador
    {       
        Action<string, bool> EnviarMsg { get; set; }
        Action<int, string> EditarMsg { get; set; }
        Action<System.Data.DataSet> EnviarDataSet { get; set; }
        Action<double, double, string> AtualizarBarraProgresso { get; set; }
        Action AcPararServico { get; set; }
        Action<string, bool> AcExibirMsgIntegrador { get; set; }
        bool SetaMemoriaSql { get; set; }
        Action<DatabaseConnection> TratamentoReducaoMemoriaUtilizadaSQL { get; set; }
        bool TentarImportarDados(int id_empresa);
        bool TentarImportarDados(DateTime ultimoProcesso, int id_empresa);
        bool TentarExportarDados(DateTime ultimoProcesso, int id_empresa);
    }

    /// <summary>
    /// TipoIntegrador has a single value, DbSolusAntigo.
    /// </summary>
    public enum TipoIntegrador
    {
        DbSolusAntigo
    }
}
