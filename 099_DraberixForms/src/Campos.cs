/*
 * Holds the settings of one field as plain read/write properties: the screen and database
 * descriptions, type, size, alignment, an attached object with its flag, and two Awr flags; no
 * setter validates or reacts to changes.
 */
using System.Windows.Forms;

using Draberix.Class;
using Draberix.Params;
using Draberix.Resources;
using Draberix.Database;

namespace Draberix.Forms
{
	/// <summary>
	/// Classe que representa os Campos da Base de Cadastro Configurável
	/// </summary>
	internal class Campos
	{
		#region "PROPRIEDADES"
		
		private int _idBaseCadastroItens;
		public int IdBaseCadastroItens
		{
			get { return _idBaseCadastroItens; }
			set { _idBaseCadastroItens = value; }
		}

		private string _descricaoTela;
		public string DescricaoTela
		{
			get { return _descricaoTela; }
			set { _descricaoTela = value; }
		}

		private string _descricaoBanco;
		public string DescricaoBanco
		{
			get { return _descricaoBanco; }
			set { _descricaoBanco = value; }
		}

		private string _tipo;
		public string Tipo
		{
			get { return _tipo; }
			set { _tipo = value; }
		}

		/// <summary>
		/// No range is enforced, so zero or negative sizes are stored unchanged.
		/// </summary>
		private int _tamanho;
		public int Tamanho
		{
			get { return _tamanho; }
			set { _tamanho = value; }
		}

		private string _alinhamento;
		public string Alinhamento
		{
			get { return _alinhamento; }
			set { _alinhamento = value; }
		}

		/// <summary>
		/// Starts null; IsCentralObject is stored separately and not derived from this value, so
		/// the two can disagree unless callers set both.
		/// </summary>
		private object _CentralObject = default(object);
		public object CentralObject
		{
			get { return _CentralObject; }
			set{ _CentralObject = value;}
		}

		private bool _IsCentralObject;
		public bool IsCentralObject
		{
			get {return _IsCentralObject;}
			set { _IsCentralObject = value; }
		}

		/// <summary>
		/// Defaults mean a new field is displayed (ExibeNoAwr true) but not summed until SomaNoAwr
		/// is set.
		/// </summary>
		private bool _somaNoAwr = false;
		public bool SomaNoAwr
		{
			get { return _somaNoAwr; }
			set { _somaNoAwr = value; }
		}

		private bool _ExibeNoAwr = true;
		public bool ExibeNoAwr
		{
			get { return _ExibeNoAwr; }
			set { _ExibeNoAwr = value; }
		}
		
		#endregion
	}
}
