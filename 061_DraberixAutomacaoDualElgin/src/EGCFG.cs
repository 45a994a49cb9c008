using System;
using Draberix.Automacao.Dual.Structs;

namespace Draberix.Automacao.Dual.Elgin
{
    /// <summary>
    /// Classe de Configuração da impressora da Elgin
    /// </summary>
    public class EGCFG : ICFGDUAL
    {
        /// <summary>
        /// Fonte Pequena
        /// </summary>
        public int FontePequena
        {
            // Fixed constants, not read from any setting. The value falls as the font grows: small
            // 63, normal 48, large 24.
            get { return 63; }
        }

        /// <summary>
        /// Fonte Normal
        /// </summary>
        public int FonteNormal
        {
            get { return 48; }
        }

        /// <summary>
        /// Fonte Grande
        /// </summary>
        public int FonteGrande
        {
            get { return 24; }
        }

        /// <summary>
        /// Aguardar processo (informação)
        /// </summary>
        public string Aguardar_Processo
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Codepage Automático (atalho)
        /// </summary>
        public string CodePageAutomatico
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Enter Final (atalho)
        /// </summary>
        public string EnterFinal
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Linhas Guilhotina (atalho)
        /// </summary>
        public string LinhasGuilhotina
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Modo Gaveta (atalho)
        /// </summary>
        public string ModoGaveta
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Porta Serial (atalho)
        /// </summary>
        public string PortaSerial
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Tabulação (atalho)
        /// </summary>
        public string Tabulacao
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Térmica (atalho)
        /// </summary>
        public string Termica
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Velocidade (atalho)
        /// </summary>
        public string Velocidade
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Zero Cortado (atalho)
        /// </summary>
        public string ZeroCortado
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Salvar Configuração
        /// </summary>
        public RetornoDual Salvar()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Carregar Configuração
        /// </summary>
        public RetornoDual Carregar()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Propriedade booleana de fácil acesso para saber se existe ou não guilhotina no equipamento
        /// </summary>
        public bool GuilhotinaHabilitada
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
    }
}
