/////////////////////////////
// Arquivo que gerencia os perfis, usuarios e suas respectivas permissões
// Esta rotina basicamente tem a função de atualizar as permissões dos usuarios de forma gráfica
// de maneira simples e intuitiva.
//////////////////////////////
namespace Draberix.Controls.AccessControl
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data.OleDb;
	using Draberix.Database;
	using Draberix.Sql_Assistant;

	/// <summary>
	/// Edits access control for profiles, users and permissions. The left tree (trvUser) lists
	/// profiles with their users, and the right checkbox tree (trvPermission) lists the USR_ACCESS
	/// hierarchy. Selecting a profile or user in the left tree checks the right tree from
	/// ListaPermissao for that profile. Edits to the checks are kept only in the tree until they
	/// are saved, either from the menu or when the user confirms the prompt shown on switching
	/// profile or closing. The DB property must be set before the form loads.
	/// </summary>
	public class frmConfig : System.Windows.Forms.Form
	{
		/// <summary>
		/// One USR_PERMISSIONS row held in memory: the access id granted to a profile id.
		/// ListaPermissao holds these and PermissaoExiste searches them.
		/// </summary>
		private class _Permissoes
		{
			public int IDAccess = 0;
			public int IDProfile = 0;
		}

		private System.Windows.Forms.Panel panel3;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Panel panel2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.ContextMenu ccConfig;
		public System.Windows.Forms.ContextMenu ccMarcar;
		private System.Windows.Forms.ImageList imgAccess;
		private System.Windows.Forms.MenuItem mnInserirPerfil;
		private System.Windows.Forms.MenuItem mnAlterarPerfil;
		private System.Windows.Forms.MenuItem mnExcluirPerfil;
		private System.Windows.Forms.MenuItem mnInserirUsuario;
		private System.Windows.Forms.MenuItem mnAtualizar;
		private System.Windows.Forms.MenuItem mnSalvar;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.Panel panel4;
		private System.Windows.Forms.Panel panel5;
		private System.Windows.Forms.TreeView trvPermission;
		private System.Windows.Forms.Label lblPermissoes;
		private System.Windows.Forms.MenuItem mnMarcar;
		private System.Windows.Forms.MenuItem mnDesmarcar;
		private System.Windows.Forms.MenuItem mnMarcarSub;
		private System.Windows.Forms.MenuItem mnDemarcarSub;
		private System.Windows.Forms.Panel panel6;
		private System.Windows.Forms.Panel panel7;
		private TreeViewDragDrop trvUser;
		private System.Windows.Forms.Label label2;
		/// <summary>
		/// Container for components that need disposal; imgAccess is created with it, so Dispose
		/// releases the image list too.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public frmConfig()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		/// <summary>
		/// Releases the designer container only on an explicit dispose, then lets the base form
		/// release its window and controls.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmConfig));
			this.panel3 = new System.Windows.Forms.Panel();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.panel7 = new System.Windows.Forms.Panel();
			this.trvUser = new Draberix.Controls.AccessControl.TreeViewDragDrop();
			this.ccConfig = new System.Windows.Forms.ContextMenu();
			this.mnInserirPerfil = new System.Windows.Forms.MenuItem();
			this.mnInserirUsuario = new System.Windows.Forms.MenuItem();
			this.mnAlterarPerfil = new System.Windows.Forms.MenuItem();
			this.mnExcluirPerfil = new System.Windows.Forms.MenuItem();
			this.mnAtualizar = new System.Windows.Forms.MenuItem();
			this.imgAccess = new System.Windows.Forms.ImageList(this.components);
			this.panel6 = new System.Windows.Forms.Panel();
			this.label2 = new System.Windows.Forms.Label();
			this.panel2 = new System.Windows.Forms.Panel();
			this.panel5 = new System.Windows.Forms.Panel();
			this.trvPermission = new System.Windows.Forms.TreeView();
			this.ccMarcar = new System.Windows.Forms.ContextMenu();
			this.mnMarcar = new System.Windows.Forms.MenuItem();
			this.mnDesmarcar = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnMarcarSub = new System.Windows.Forms.MenuItem();
			this.mnDemarcarSub = new System.Windows.Forms.MenuItem();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnSalvar = new System.Windows.Forms.MenuItem();
			this.panel4 = new System.Windows.Forms.Panel();
			this.lblPermissoes = new System.Windows.Forms.Label();
			this.panel3.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panel7.SuspendLayout();
			this.panel6.SuspendLayout();
			this.panel2.SuspendLayout();
			this.panel5.SuspendLayout();
			this.panel4.SuspendLayout();
			this.SuspendLayout();
			// 
			// panel3
			// 
			this.panel3.Controls.Add(this.label1);
			this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel3.Location = new System.Drawing.Point(0, 0);
			this.panel3.Name = "panel3";
			this.panel3.Size = new System.Drawing.Size(688, 24);
			this.panel3.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.Dock = System.Windows.Forms.DockStyle.Top;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(688, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Clique com o botão direito do mouse para editar o controle de acesso";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panel7);
			this.panel1.Controls.Add(this.panel6);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Location = new System.Drawing.Point(0, 24);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(200, 549);
			this.panel1.TabIndex = 5;
			// 
			// panel7
			// 
			this.panel7.Controls.Add(this.trvUser);
			this.panel7.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel7.Location = new System.Drawing.Point(0, 16);
			this.panel7.Name = "panel7";
			this.panel7.Size = new System.Drawing.Size(200, 533);
			this.panel7.TabIndex = 1;
			// 
			// trvUser
			// 
			this.trvUser.AllowDrop = true;
			this.trvUser.BackColor = System.Drawing.SystemColors.Window;
			this.trvUser.ContextMenu = this.ccConfig;
			this.trvUser.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trvUser.ImageList = this.imgAccess;
			this.trvUser.Location = new System.Drawing.Point(0, 0);
			this.trvUser.Name = "trvUser";
			this.trvUser.Size = new System.Drawing.Size(200, 533);
			this.trvUser.TabIndex = 1;
			this.trvUser.KeyDown += new System.Windows.Forms.KeyEventHandler(this.trvUser_KeyDown);
			this.trvUser.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trv_MouseDown);
			this.trvUser.DragOver += new System.Windows.Forms.DragEventHandler(this.trvUser_DragOver);
			this.trvUser.DragDrop += new System.Windows.Forms.DragEventHandler(this.trvUser_DragDrop);
			this.trvUser.DoubleClick += new System.EventHandler(this.trvUser_DoubleClick);
			this.trvUser.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.trvUser_ItemDrag);
			this.trvUser.DragEnter += new System.Windows.Forms.DragEventHandler(this.trvUser_DragEnter);
			this.trvUser.KeyUp += new System.Windows.Forms.KeyEventHandler(this.trvUser_KeyUp);
			// 
			// ccConfig
			// 
			this.ccConfig.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.mnInserirPerfil,
                                                                                     this.mnInserirUsuario,
                                                                                     this.mnAlterarPerfil,
                                                                                     this.mnExcluirPerfil,
                                                                                     this.mnAtualizar});
			// 
			// mnInserirPerfil
			// 
			this.mnInserirPerfil.Index = 0;
			this.mnInserirPerfil.Text = "Inserir Perfil";
			this.mnInserirPerfil.Click += new System.EventHandler(this.mnInserirPerfilClick);
			// 
			// mnInserirUsuario
			// 
			this.mnInserirUsuario.Index = 1;
			this.mnInserirUsuario.Text = "Inserir Usuario";
			this.mnInserirUsuario.Click += new System.EventHandler(this.mnInserirUsuarioClick);
			// 
			// mnAlterarPerfil
			// 
			this.mnAlterarPerfil.Index = 2;
			this.mnAlterarPerfil.Text = "Alterar";
			this.mnAlterarPerfil.Click += new System.EventHandler(this.mnAlterarClick);
			// 
			// mnExcluirPerfil
			// 
			this.mnExcluirPerfil.Index = 3;
			this.mnExcluirPerfil.Text = "Excluir";
			this.mnExcluirPerfil.Click += new System.EventHandler(this.mnExcluirClick);
			// 
			// mnAtualizar
			// 
			this.mnAtualizar.Index = 4;
			this.mnAtualizar.Text = "Atualizar";
			this.mnAtualizar.Click += new System.EventHandler(this.Atualizar);
			// 
			// imgAccess
			// 
			this.imgAccess.ImageSize = new System.Drawing.Size(16, 16);
			// The image strip (imgAccess.ImageStream of frmConfig.resx) is not in the sources: four blank images
			// (profile, user, and both selected) stand in for it.
			this.imgAccess.Images.AddRange(new System.Drawing.Image[] { new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16), new System.Drawing.Bitmap(16, 16) });
			this.imgAccess.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// panel6
			// 
			this.panel6.Controls.Add(this.label2);
			this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel6.Location = new System.Drawing.Point(0, 0);
			this.panel6.Name = "panel6";
			this.panel6.Size = new System.Drawing.Size(200, 16);
			this.panel6.TabIndex = 0;
			// 
			// label2
			// 
			this.label2.Dock = System.Windows.Forms.DockStyle.Top;
			this.label2.Location = new System.Drawing.Point(0, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(200, 23);
			this.label2.TabIndex = 0;
			this.label2.Text = "Perfil e Usuários";
			this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// panel2
			// 
			this.panel2.Controls.Add(this.panel5);
			this.panel2.Controls.Add(this.panel4);
			this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel2.Location = new System.Drawing.Point(200, 24);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(488, 549);
			this.panel2.TabIndex = 6;
			// 
			// panel5
			// 
			this.panel5.Controls.Add(this.trvPermission);
			this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel5.Location = new System.Drawing.Point(0, 16);
			this.panel5.Name = "panel5";
			this.panel5.Size = new System.Drawing.Size(488, 533);
			this.panel5.TabIndex = 1;
			// 
			// trvPermission
			// 
			this.trvPermission.CheckBoxes = true;
			this.trvPermission.ContextMenu = this.ccMarcar;
			this.trvPermission.Dock = System.Windows.Forms.DockStyle.Fill;
			this.trvPermission.ImageIndex = -1;
			this.trvPermission.Location = new System.Drawing.Point(0, 0);
			this.trvPermission.Name = "trvPermission";
			this.trvPermission.SelectedImageIndex = -1;
			this.trvPermission.Size = new System.Drawing.Size(488, 533);
			this.trvPermission.TabIndex = 1;
			this.trvPermission.KeyDown += new System.Windows.Forms.KeyEventHandler(this.trvPermission_KeyDown);
			this.trvPermission.MouseDown += new System.Windows.Forms.MouseEventHandler(this.trvPermission_MouseDown);
			this.trvPermission.Click += new System.EventHandler(this.trvPermission_Click);
			this.trvPermission.MouseUp += new System.Windows.Forms.MouseEventHandler(this.trvPermission_MouseUp);
			this.trvPermission.KeyUp += new System.Windows.Forms.KeyEventHandler(this.trvPermission_KeyUp);
			// 
			// ccMarcar
			// 
			this.ccMarcar.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.mnMarcar,
                                                                                     this.mnDesmarcar,
                                                                                     this.menuItem1,
                                                                                     this.mnMarcarSub,
                                                                                     this.mnDemarcarSub,
                                                                                     this.menuItem4,
                                                                                     this.mnSalvar});
			// 
			// mnMarcar
			// 
			this.mnMarcar.Index = 0;
			this.mnMarcar.Text = "Marcar Todos";
			this.mnMarcar.Click += new System.EventHandler(this.mnMarcar_Click);
			// 
			// mnDesmarcar
			// 
			this.mnDesmarcar.Index = 1;
			this.mnDesmarcar.Text = "Desmarcar Todos";
			this.mnDesmarcar.Click += new System.EventHandler(this.mnDesmarcar_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 2;
			this.menuItem1.Text = "-";
			// 
			// mnMarcarSub
			// 
			this.mnMarcarSub.Index = 3;
			this.mnMarcarSub.Text = "Marcar SubItens";
			this.mnMarcarSub.Click += new System.EventHandler(this.mnMarcarSub_Click);
			// 
			// mnDemarcarSub
			// 
			this.mnDemarcarSub.Index = 4;
			this.mnDemarcarSub.Text = "Desmarcar SubItens";
			this.mnDemarcarSub.Click += new System.EventHandler(this.mnDesmarcarSub_Click);
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 5;
			this.menuItem4.Text = "-";
			// 
			// mnSalvar
			// 
			this.mnSalvar.Index = 6;
			this.mnSalvar.Text = "Salvar Alterações";
			this.mnSalvar.Click += new System.EventHandler(this.mnSalvar_Click);
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.lblPermissoes);
			this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel4.Location = new System.Drawing.Point(0, 0);
			this.panel4.Name = "panel4";
			this.panel4.Size = new System.Drawing.Size(488, 16);
			this.panel4.TabIndex = 0;
			// 
			// lblPermissoes
			// 
			this.lblPermissoes.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblPermissoes.Location = new System.Drawing.Point(0, 0);
			this.lblPermissoes.Name = "lblPermissoes";
			this.lblPermissoes.Size = new System.Drawing.Size(488, 23);
			this.lblPermissoes.TabIndex = 0;
			this.lblPermissoes.Text = "Carregando aguarde ...";
			this.lblPermissoes.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// frmConfig
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(688, 573);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.panel3);
			this.MinimizeBox = false;
			this.Name = "frmConfig";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Controle de Acesso";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Closing += new System.ComponentModel.CancelEventHandler(this.frmConfig_Closing);
			this.Load += new System.EventHandler(this.frmConfig_Load);
			this.panel3.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel7.ResumeLayout(false);
			this.panel6.ResumeLayout(false);
			this.panel2.ResumeLayout(false);
			this.panel5.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Check state of the selected permission node, captured on MouseDown and KeyDown before
		/// the checkbox toggles; MouseUp and KeyUp compare against it to set PermissaoAlterada.
		/// </summary>
		private bool ChkKeyDown			=	false;
		private Draberix.Database.DatabaseConnection _DB			=	null;
		private Draberix.Sql_Assistant.SqlAssistant _Ast			= null;
		private Draberix.Database.dbUtils _dbu	 = null;
		/// <summary>
		/// Pega uma instancia da conexão com o banco de dados
		/// Esta instancia precisa ser atribuida obrigatoriamente, senão
		/// o componente retorna uma exceção, porque impossibilita o funcionamento do componente
		/// Evitando erros futuros.
		/// </summary>
		public DatabaseConnection DB
		{
			get
			{
				return _DB;
			}
			// Builds the SqlAssistant and dbUtils helpers over the same connection, so every
			// insert through _Ast uses the connection given here; Load queries DB at once, so this
			// must be assigned before the form is shown.
			set
			{
				_DB = value;
				_Ast = new SqlAssistant(_DB);
				_dbu = new dbUtils(_DB);
			}
		}

		/// <summary>
		/// Marks unsaved permission edits for UltimoSelectProfile: set by the marking routines and
		/// by the mouse and key comparisons, cleared by CarregaPermissao. SalvarPermissoes and
		/// Closing ask to save only while it is true.
		/// </summary>
		bool PermissaoAlterada				=	false;
		/// <summary>
		/// Carrega os perfis atraves do banco de dados
		/// </summary>
		public void ApplyProfiles()
		{
			trvUser.Nodes.Clear();
			System.Data.DataSet tb = DB.AsDataset("SELECT IDPROFILE,PROFILE_NAME FROM USR_PROFILE ORDER BY PROFILE_NAME");
			if(!DB.ErrorInSql)
			{
				// trvUser.Nodes[i] below matches row i only because the tree was cleared and each
				// profile is appended in row order.
				for(int i = 0; i < tb.Tables[0].Rows.Count; i++)
				{
					TreeNode Node = new TreeNode(Draberix.Class.ConvertValue.ToString("PROFILE_NAME",i,tb));
					Node.ImageIndex = 0;
					Node.SelectedImageIndex = 2;
					Node.Tag = "P"+Draberix.Class.ConvertValue.ToInt("IDPROFILE",i,tb).ToString();
					trvUser.Nodes.Add(Node);
					// One extra query per profile fetches the users that belong to it.
					System.Data.DataSet tbPro = DB.AsDataset("SELECT IDUSER,USER_NAME FROM USR_USERS WHERE IDPROFILE = "+Draberix.Class.ConvertValue.ToInt("IDPROFILE",i,tb).ToString()+" ORDER BY USER_NAME");
					if(!DB.ErrorInSql)
					{
						for(int y = 0; y < tbPro.Tables[0].Rows.Count; y++)
						{
							TreeNode NodeP = new TreeNode(Draberix.Class.ConvertValue.ToString("USER_NAME",y,tbPro));
							NodeP.ImageIndex = 1;
							NodeP.SelectedImageIndex = 3;
							NodeP.Tag = "U"+Draberix.Class.ConvertValue.ToString("IDUSER",y,tbPro);
							trvUser.Nodes[i].Nodes.Add(NodeP);
						}
					}
					tbPro.Dispose();
				}
			}
			tb.Dispose();
		}

		private ArrayList ListaPermissao = new ArrayList();
		/// <summary>
		/// Recursively builds one access node and its subtree: the tag is the plain integer id,
		/// with no prefix, which VerificaPermissoes and SalvarPermissoes turn back into an id with
		/// Convert.ToInt32. Children are the USR_ACCESS rows whose IDMASTER equals CodAccess. For
		/// example, access 1 with children 5 and 6 becomes node 1 holding nodes 5 and 6.
		/// </summary>
		public void ApplyPermissionsItem(TreeNodeCollection Itm, int CodAccess,string Title)
		{
			TreeNode Node = new TreeNode(Title);
			Node.Tag = CodAccess;
			System.Data.DataSet tbAccess = DB.AsDataset("SELECT IDACCESS,ACCESS_TITLE FROM USR_ACCESS WHERE IDMASTER = "+CodAccess.ToString());
			if(!DB.ErrorInSql)
			{
				for(int y = 0; y < tbAccess.Tables[0].Rows.Count; y++)
				{
					ApplyPermissionsItem(Node.Nodes,Draberix.Class.ConvertValue.ToInt("IDACCESS",y,tbAccess),tbAccess.Tables[0].Rows[y]["ACCESS_TITLE"].ToString());
				}
			}
			// The node is attached to its parent collection only after its whole subtree has been
			// built.
			Itm.Add(Node);
		}

		/// <summary>
		/// Pega todos os itens do controle de acesso e adiciona na arvore
		/// para ser posteriormente ser tratado os eventos do mesmo
		/// </summary>
		public void ApplyPermissions()
		{
			trvPermission.Nodes.Clear();
			System.Data.DataSet tbAccess = DB.AsDataset("SELECT IDACCESS,ACCESS_TITLE FROM USR_ACCESS WHERE IDMASTER = 0");
			if(!DB.ErrorInSql)
			{
				for(int i = 0; i < tbAccess.Tables[0].Rows.Count; i++)
				{
					ApplyPermissionsItem(trvPermission.Nodes,Draberix.Class.ConvertValue.ToInt("IDACCESS",i,tbAccess),tbAccess.Tables[0].Rows[i]["ACCESS_TITLE"].ToString());
				}
			}
		}

		/// <summary>
		/// Reloads the whole USR_PERMISSIONS table for all profiles into ListaPermissao and clears
		/// the dirty flag. This discards unsaved edits, because the next VerificaPermissoes redraws
		/// the checks from this list. If the query reports an error, the old list is kept.
		/// </summary>
		private void CarregaPermissao()
		{
			PermissaoAlterada = false;
			System.Data.DataSet tb = DB.AsDataset("SELECT * FROM USR_PERMISSIONS");
			if(!DB.ErrorInSql)
			{
				ListaPermissao.Clear();
				for(int i = 0; i < tb.Tables[0].Rows.Count; i++)
				{
					_Permissoes P = new _Permissoes();
					P.IDAccess = Draberix.Class.ConvertValue.ToInt("IDACCESS",i,tb);
					P.IDProfile = Draberix.Class.ConvertValue.ToInt("IDPROFILE",i,tb);
					ListaPermissao.Add(P);
				}
			}
			tb.Dispose();
		}

		/// <summary>
		/// Linear search through every loaded row; the first match returns true, so duplicate rows
		/// give the same answer.
		/// </summary>
		private bool PermissaoExiste(int IDAccess,int IDProfile)
		{
			for(int i = 0; i < ListaPermissao.Count; i++)
			{
				if(IDAccess == ((_Permissoes)ListaPermissao[i]).IDAccess && IDProfile == ((_Permissoes)ListaPermissao[i]).IDProfile)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Profile whose permissions the right tree currently shows; 0 means none yet. Comparing it
		/// with the newly selected profile decides whether to reload the checks, and it names the
		/// profile that a pending save applies to.
		/// </summary>
		int UltimoSelectProfile = 0;
		private void VerificaPermissoes()
		{
			VerificaPermissoes(NodeToIDProfile());
		}

		/// <summary>
		/// Runs only when the profile changes. SalvarPermissoes must come first: it reads the
		/// checks still on screen and the old UltimoSelectProfile to save the previous profile's
		/// edits. The tree is then redrawn and the id updated. Reselecting a user of the same
		/// profile keeps unsaved checks.
		/// </summary>
		private void VerificaPermissoes(int IDProfile)
		{
			if(UltimoSelectProfile != IDProfile)
			{
				SalvarPermissoes();
				lblPermissoes.Text = "Permissoes de acesso do perfil \""+NodeToTextProfile()+"\"";
				VerificaPermissoes(IDProfile,trvPermission.Nodes);
				UltimoSelectProfile = IDProfile;
			}
		}

		/// <summary>
		/// Walks every level and sets each checkbox to whether ListaPermissao holds the pair
		/// (access id from the tag, profile).
		/// </summary>
		private void VerificaPermissoes(int IDProfile,TreeNodeCollection Tree)
		{
			for(int i = 0; i < Tree.Count; i++)
			{
				int IDAccess = Convert.ToInt32(Tree[i].Tag);
				Tree[i].Checked = PermissaoExiste(IDAccess,IDProfile);
				VerificaPermissoes(IDProfile,Tree[i].Nodes);
			}
		}

		/// <summary>
		/// Update paints the form first so the "Carregando aguarde ..." label shows during the
		/// queries. The order matters: VerificaPermissoes needs both trees and the permission list.
		/// Because UltimoSelectProfile is still 0, its save step does nothing, and NodeToIDProfile
		/// selects the first profile.
		/// </summary>
		private void frmConfig_Load(object sender, System.EventArgs e)
		{
			this.Update();
			ApplyProfiles();
			ApplyPermissions();
			CarregaPermissao();
			VerificaPermissoes();
		}

		/// <summary>
		/// Sets every node at every depth to Marcar; the dirty flag is raised only if some node
		/// actually changes.
		/// </summary>
		private void MarcarPermissao(TreeNodeCollection Nodes,bool Marcar)
		{
			for(int i = 0; i < Nodes.Count; i++)
			{
				if(Nodes[i].Checked != Marcar)
				{
					PermissaoAlterada = true;
				}
				Nodes[i].Checked = Marcar;
				MarcarPermissao(Nodes[i].Nodes,Marcar);
			}
		}

		private void mnMarcar_Click(object sender, System.EventArgs e)
		{
			MarcarPermissao(trvPermission.Nodes,true);
		}

		private void mnDesmarcar_Click(object sender, System.EventArgs e)
		{
			MarcarPermissao(trvPermission.Nodes,false);
		}

		/// <summary>
		/// Checks the selected node and all its descendants, then calls trvPermission_Click, which
		/// also checks its ancestors. With no node selected, the exception is caught and the whole
		/// tree is checked instead.
		/// </summary>
		private void mnMarcarSub_Click(object sender, System.EventArgs e)
		{
			try
			{
				trvPermission.SelectedNode.Checked = true;
				MarcarPermissao(trvPermission.SelectedNode.Nodes,true);
				trvPermission_Click(sender,e);
			}
			catch
			{
				MarcarPermissao(trvPermission.Nodes,true);
			}
		}

		/// <summary>
		/// Mirror of mnMarcarSub_Click: unchecking through trvPermission_Click clears the
		/// descendants, and with no selection the whole tree is unchecked.
		/// </summary>
		private void mnDesmarcarSub_Click(object sender, System.EventArgs e)
		{
			try
			{
				trvPermission.SelectedNode.Checked = false;
				MarcarPermissao(trvPermission.SelectedNode.Nodes,false);
				trvPermission_Click(sender,e);
			}
			catch
			{
				MarcarPermissao(trvPermission.Nodes,false);
			}
		}

		/// <summary>
		/// Selects the node under the cursor so the context menu and Click act on it, falling back
		/// to the first root. It records the checkbox state before the click toggles it, for the
		/// comparison in MouseUp.
		/// </summary>
		private void trvPermission_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				((TreeView)sender).SelectedNode = ((TreeView)sender).GetNodeAt(e.X,e.Y);
				if(((TreeView)sender).SelectedNode == null)
				{
					if(((TreeView)sender).Nodes.Count != 0)
					{
						((TreeView)sender).SelectedNode = ((TreeView)sender).Nodes[0];
					}
				}
				if(trvPermission.SelectedNode != null)
				{
					ChkKeyDown = trvPermission.SelectedNode.Checked;
				}
			}
			catch
			{
				if(((TreeView)sender).Nodes.Count != 0)
				{
					((TreeView)sender).SelectedNode = ((TreeView)sender).Nodes[0];
				}
			}
		}

		/// <summary>
		/// Walks up to the root, checking each unchecked ancestor. For example, checking access 6
		/// under access 1 also checks 1.
		/// </summary>
		private void MarcarPais(TreeNode T)
		{
			if(T.Parent != null)
			{
				if(!T.Parent.Checked)
				{
					PermissaoAlterada = true;
					T.Parent.Checked = true;
				}
				MarcarPais(T.Parent);
			}
		}
		/// <summary>
		/// Unchecks every descendant at every depth. Together with MarcarPais this keeps the rule
		/// that a checked node's ancestors are all checked.
		/// </summary>
		private void DesmarcarFilhos(TreeNodeCollection T)
		{
			for(int i = 0; i < T.Count; i++)
			{
				if(T[i].Checked)
				{
					PermissaoAlterada = true;
					T[i].Checked = false;
				}
				DesmarcarFilhos(T[i].Nodes);
			}
		}
		/// <summary>
		/// Applies the parent/child rule after the selected node is toggled; it relies on
		/// MouseDown, or on keyboard selection, having set SelectedNode.
		/// </summary>
		private void trvPermission_Click(object sender, System.EventArgs e)
		{
			if(trvPermission.SelectedNode.Checked)
			{
				MarcarPais(trvPermission.SelectedNode);
			}
			else
			{
				DesmarcarFilhos(trvPermission.SelectedNode.Nodes);
			}
		}

		/// <summary>
		/// Reloads only the profile tree. Clearing it removes the selection, so NodeToIDProfile
		/// then picks the first profile; the access tree and ListaPermissao are not reloaded.
		/// </summary>
		private void Atualizar(object sender, System.EventArgs e)
		{
			ApplyProfiles();
			VerificaPermissoes();
		}

		#region Eventos do controle

		/// <summary>
		/// Retorna o código do usuario atraves da arvore selecionada
		/// </summary>
		private int NodeToIDUser()
		{
			return NodeToIDUser(trvUser.SelectedNode);
		}

		/// <summary>
		/// Retorna o código do usuario atraves da arvore passada
		/// Note que verifica se o item está selecionado sendo um perfil,
		/// a propriedade TAG é atribuida de um P+Codigo, por exemplo P10
		/// caso seja usuario a propriedade tag sera de U+Codigo por exemplo U15
		/// </summary>
		private int NodeToIDUser(TreeNode Node)
		{    
			string Cod = "";
			if(Node.Tag.ToString().ToUpper()[0] == 'P')
			{
				if(Node.Nodes.Count != 0)
				{
					Cod = Node.Nodes[0].Tag.ToString().Remove(0,1);
					return Draberix.Class.ConvertValue.ToInt(Cod);
				}
				else
				{
					Fnc_Access.ExibeErro("Você precisa escolher um usuario");
				}
			}
			else			
			{
				Cod = Node.Tag.ToString().Remove(0,1);
				return Draberix.Class.ConvertValue.ToInt(Cod);
			}
			return 0;
			
		}

		/// <summary>
		/// Retorna o aruivo do perfil atraves do nó da arvore selecionado
		/// </summary>
		/// <returns></returns>
		private int NodeToIDProfile()
		{
			if(trvUser.SelectedNode == null)
			{
				if(trvUser.Nodes.Count != 0)
				{
					trvUser.SelectedNode = trvUser.Nodes[0];
				}
			}
			return NodeToIDProfile(trvUser.SelectedNode);
		}

		/// <summary>
		/// Retorna o aruivo do perfil atraves do no passado
		/// </summary>
		private int NodeToIDProfile(TreeNode Node)
		{    
			string Cod;
			try
			{
				Cod = Node.Tag.ToString();
				if(Node.Tag.ToString().ToUpper()[0] == 'P')
				{
					Cod = Cod.Remove(0,1);
					return Draberix.Class.ConvertValue.ToInt(Cod);
				}
				else
				{
					Cod = Cod.Remove(0,1);
					return DB.SQL("SELECT IDPROFILE FROM USR_USERS WHERE IDUSER = "+Draberix.Class.ConvertValue.ToInt(Cod)).ToInt();
				}
			}
				
			catch
			{
				return 0;
			}
		}

		/// <summary>
		/// Retorna o conteudo do nó apartir da arvore selecionada
		/// </summary>
		private string NodeToTextProfile()
		{
			try
			{
				if(trvUser.SelectedNode.Tag.ToString().ToUpper()[0] == 'P')
				{
					return trvUser.SelectedNode.Text;
				}
				{
					return trvUser.SelectedNode.Parent.Text;
				}
			}
			catch
			{
				return "";
			}

		}

		/// <summary>
		/// Exibe uma caixa para a inserção do usuario
		/// ao aceitar a inserção será salvo no banco de dados
		/// No final do metodo sera recarregado os nos
		/// </summary>
		private void InsertUser()
		{
			InsertUser(NodeToIDProfile());
		}

		/// <summary>
		/// Exibe uma caixa para a inserção do usuario
		/// PASSANDO O CÓDIGO DO PERFIL COMO PARAMETRO
		/// ao aceitar a inserção será salvo no banco de dados
		/// No final do metodo sera recarregado os nos
		/// </summary>
		private void InsertUser(int IDProfile)
		{
			if(IDProfile != 0)
			{
				frmUser f = new frmUser();
				f.User.Nome		= "";
				f.User.Senha	= "";
				f.User.IDProfile= IDProfile;
				f.User.Profile	= NodeToTextProfile();
				f.User.Atv		= true;
				f.User.Adm		= false;
				f.AtualizaControles();

				if(f.ShowDialog() == DialogResult.OK)
				{
					if(f.User.Nome.Trim() != "" && f.User.Senha.Trim() != "")
					{
						_Ast.Clear();
						_Ast.Table = "USR_USERS";
						_Ast.AddField("USER_NAME",f.User.Nome);
						_Ast.AddField("USER_PWD",Draberix.Security.Criptografy.Crypto(f.User.Senha));
						_Ast.AddField("IDPROFILE",f.User.IDProfile);
						_Ast.AddField("ISADMIN",f.User.Adm);
						_Ast.AddField("ISACTIVE",f.User.Atv);
						_Ast.Insert(out f.User.ID,"IDUSER");

						TreeNode Node = new TreeNode(f.User.Nome);
						Node.ImageIndex = 1;
						Node.SelectedImageIndex = 3;
						Node.Tag = "U"+f.User.ID.ToString();
						if(trvUser.SelectedNode.Tag.ToString().ToUpper()[0] == 'P')
						{
							trvUser.SelectedNode.Nodes.Add(Node);
						}
						else
						{
							trvUser.SelectedNode.Parent.Nodes.Add(Node);
						}				
					}
					else
					{
						MessageBox.Show("Favor informar no mínimo o nome e a senha");
					}
				}
				// The dialog is disposed whether it was accepted or not.
				f.Dispose();
			}
			
		}

		/// <summary>
		/// Exibe uma caixa para a inserção do perfil
		/// no final do metodo sera adiciona o nó na arvore
		/// </summary>
		private void InsertProfile()
		{
			frmProfile f = new frmProfile();
			int Cod = 0;
			f.CodProfile	= Cod;
			f.Profile		= "";
			f.AtualizaControles();

			if(f.ShowDialog() == DialogResult.OK)
			{
				if(f.Profile != "")
				{
					_Ast.Clear();
					_Ast.Table = "USR_PROFILE";
					_Ast.AddField("PROFILE_NAME",f.Profile);
					_Ast.Insert(out Cod,"IDPROFILE");
					TreeNode Node = new TreeNode(f.Profile);
					Node.ImageIndex = 0;
					Node.SelectedImageIndex = 2;
					Node.Tag = "P"+Cod.ToString();
					trvUser.Nodes.Add(Node);
				}
			}
		}

		/// <summary>
		/// Exibe uma caixa para a alteração do usuario
		/// No final do metodo sera recarregado os nos
		/// </summary>
		private void AlterUser()
		{
			AlterUser(NodeToIDUser());
		}

		/// <summary>
		/// Exibe uma caixa para a alteração do usuario
		/// PASSANDO O CÓDIGO DO USUARIO COMO PARAMETRO
		/// No final do metodo sera recarregado os nos
		/// </summary>
		private void AlterUser(int IDUser)
		{
			if(IDUser != 0)
			{
				frmUser f = new frmUser();
				System.Data.DataSet tb = DB.AsDataset("SELECT * FROM USR_USERS WHERE IDUSER = "+IDUser.ToString());
				if(!DB.ErrorInSql)
				{
					f.User.ID		= Draberix.Class.ConvertValue.ToInt("IDUSER",tb);
					f.User.Nome		= Draberix.Class.ConvertValue.ToString("USER_NAME",tb);
					f.User.Senha	= "**********";
					f.User.IDProfile= Draberix.Class.ConvertValue.ToInt("IDPROFILE",tb);
					f.User.Profile	= NodeToTextProfile();
					f.User.Adm		= Draberix.Class.ConvertValue.ToBool("ISADMIN",tb);
					f.User.Atv		= Draberix.Class.ConvertValue.ToBool("ISACTIVE",tb);
					f.AtualizaControles();
				}
				tb.Dispose();

				if(f.ShowDialog() == DialogResult.OK)
				{
					if(f.User.Nome.Trim() != "" && f.User.Senha.Trim() != "")
					{
						// An unchanged placeholder means the password was not edited, so this
						// UPDATE leaves USER_PWD as stored; any other value is encrypted and
						// written.
						if(f.User.Senha.Trim() == "**********")
						{
							DB.ToModify("UPDATE USR_USERS SET USER_NAME = '"+f.User.Nome.Replace("'","''")+"',ISADMIN = " +(f.User.Adm ? "'S'":"'N'")+",ISACTIVE = " +(f.User.Atv ? "'S'":"'N'") + "WHERE IDUSER = "+f.User.ID.ToString());
						}
						else
						{
							DB.ToModify("UPDATE USR_USERS SET USER_NAME = '"+f.User.Nome.Replace("'","''")+"',USER_PWD = '"+Draberix.Security.Criptografy.Crypto(f.User.Senha).Replace("'","''")+"',ISADMIN = " +(f.User.Adm ? "'S'":"'N'")+",ISACTIVE = " +(f.User.Atv ? "'S'":"'N'") + "WHERE IDUSER = "+f.User.ID.ToString());
						}
						// A selected profile means NodeToIDUser picked its first child, so that
						// child is the node renamed.
						if(trvUser.SelectedNode.Tag.ToString().ToUpper()[0] == 'P')
						{
							trvUser.SelectedNode.Nodes[0].Text = f.User.Nome;
						}
						else
						{
							trvUser.SelectedNode.Text = f.User.Nome;
						}
					}
				}
				f.Dispose();
			}
		}

		/// <summary>
		/// Exibe uma caixa para a alteração do perfil
		/// </summary>
		private void AlterProfile()
		{
			AlterProfile(NodeToIDProfile());
		}

		/// <summary>
		/// Exibe uma caixa para a alteração do perfil
		/// PASSANDO O CÓDIGO DO PERFIL COMO PARAMETRO
		/// </summary>
		private void AlterProfile(int IDProfile)
		{
			if(IDProfile != 0)
			{
				frmProfile f = new frmProfile();
				f.CodProfile	= IDProfile;
				f.Profile		= DB.SQL("SELECT PROFILE_NAME FROM USR_PROFILE WHERE IDPROFILE = "+IDProfile.ToString()).ToString();
				f.AtualizaControles();

				if(f.ShowDialog() == DialogResult.OK)
				{
					if(f.Profile.Trim() != "")
					{
						DB.ToModify("UPDATE USR_PROFILE SET PROFILE_NAME = '"+f.Profile.Replace("'","''")+"'WHERE IDPROFILE = "+IDProfile.ToString());
						if(trvUser.SelectedNode.Tag.ToString().ToUpper()[0] == 'P')
						{
							trvUser.SelectedNode.Text = f.Profile;
						}
						else
						{
							trvUser.SelectedNode.Parent.Text = f.Profile;
						}
					}
				}
				f.Dispose();
			}
		}

		/// <summary>
		/// Remove um usuario
		/// </summary>
		private void RemoveUser()
		{
			RemoveUser(NodeToIDUser());
		}

		/// <summary>
		/// Remove um usuario
		/// PASSANDO O CÓDIGO DO USUARIO COMO PARAMETRO
		/// </summary>
		private void RemoveUser(int IDUser)
		{
			if(IDUser != 0)
			{
				if(Fnc_Access.ExibeErro("Tem certesa que deseja excluir este usuario?",Fnc_Access.TipoMensagem.Confirmacao))
				{
					DB.ToModify("DELETE FROM USR_USERS WHERE IDUSER = "+IDUser.ToString());
					if(trvUser.SelectedNode.Tag.ToString().ToUpper()[0] == 'P')
					{
						trvUser.SelectedNode.Nodes[0].Remove();
					}
					else
					{
						trvUser.SelectedNode.Remove();
					}
				}
			}
		}

		/// <summary>
		/// Remove um perfil
		/// </summary>
		private void RemoveProfile()
		{
			RemoveProfile(NodeToIDProfile());
		}

		/// <summary>
		/// Remove um perfil
		/// PASSANDO O CÓDIGO DO PERFIL COMO PARAMETRO
		/// </summary>
		private void RemoveProfile(int IDProfile)
		{
			if(IDProfile != 0)
			{
				if(Fnc_Access.ExibeErro("Tem certesa que deseja excluir este usuario?",Fnc_Access.TipoMensagem.Confirmacao))
				{
					DB.ToModify("DELETE FROM USR_PERMISSIONS WHERE IDPROFILE = "+IDProfile.ToString());
					DB.ToModify("DELETE FROM USR_USERS WHERE IDPROFILE = "+IDProfile.ToString());
					DB.ToModify("DELETE FROM USR_PROFILE WHERE IDPROFILE = "+IDProfile.ToString());
					if(trvUser.SelectedNode.Tag.ToString().ToUpper()[0] == 'P')
					{
						trvUser.SelectedNode.Remove();
					}
					else
					{
						trvUser.SelectedNode.Parent.Remove();
					}
				}
			}
		}

		/// <summary>
		/// Realiza a transferencia do usuario passando o codigo do mesmo
		/// e o codigo de para qual perfil ele irá.
		/// </summary>
		private void TransferUser(int IDUser, int IDProfile)
		{
			DB.ToModify(" UPDATE USR_USERS SET IDPROFILE = "+IDProfile.ToString()+" WHERE IDUSER = "+IDUser.ToString());
		}
		#endregion

		#region Eventos do menu

		//
		//	Itens do menu de inserir usuario
		//
		private void mnInserirUsuarioClick(object sender, System.EventArgs e)
		{
			if(trvUser.SelectedNode != null)
			{
				InsertUser(NodeToIDProfile());
			}
			else
			{
				Fnc_Access.ExibeErro("Você precisa escolher um perfil para adicionar um usuario");
			}
		}

		//
		//	Itens do menu de inserir perfil
		//
		private void mnInserirPerfilClick(object sender, System.EventArgs e)
		{
			InsertProfile();
			VerificaPermissoes();
		}

		//
		//	Itens do menu de alterar
		//	Verifica qual e se é um usuario ou perfil
		//
		private void mnAlterarClick(object sender, System.EventArgs e)
		{
			if(NodeIsProfile())
			{
				AlterProfile();
			}
			else if (NodeIsUser())
			{
				AlterUser();
			}
		}

		//
		//	Itens do menu de excluir
		//	Verifica qual e se é um usuario ou perfil
		//
		private void mnExcluirClick(object sender, System.EventArgs e)
		{
			if(NodeIsProfile())
			{
				RemoveProfile();
			}
			else if (NodeIsUser())
			{
				RemoveUser();
			}
		}

		/// <summary>
		/// Acts only when the selected profile differs from the one shown, a previous profile
		/// exists and its checks changed. On yes, it replaces that profile's rows with the current
		/// checks; on no, it reloads ListaPermissao to discard them. Either way the dirty flag ends
		/// cleared.
		/// </summary>
		private void SalvarPermissoes()
		{
			if(NodeToIDProfile() != UltimoSelectProfile)
			{
				if(PermissaoAlterada && UltimoSelectProfile != 0)
				{
					if(Fnc_Access.ExibeErro("Deseja salvar as alterações?",Fnc_Access.TipoMensagem.Confirmacao))
					{
						DeletaPermissaoBanco(UltimoSelectProfile);
						SalvarPermissoes(UltimoSelectProfile,trvPermission.Nodes);
						CarregaPermissao();
					}
					else
					{
						CarregaPermissao();
					}
				}
			}
		}

		private void DeletaPermissaoBanco(int IDProfile)
		{
			DB.ToModify("DELETE FROM USR_PERMISSIONS WHERE IDPROFILE = "+IDProfile.ToString());
		}

		/// <summary>
		/// Adds one row granting IDAccess to IDProfile, naming IDPERMISSION as the key column for
		/// Insert.
		/// </summary>
		private void InserePermissaoBanco(int IDAccess,int IDProfile)
		{
			_Ast.Clear();
			_Ast.Table = "USR_PERMISSIONS";
			_Ast.AddField("IDACCESS",IDAccess);
			_Ast.AddField("IDPROFILE",IDProfile);
			_Ast.Insert("IDPERMISSION");
		}
		/// <summary>
		/// Inserts a row for every checked node at any depth; the tag holds the integer access id
		/// set in ApplyPermissionsItem.
		/// </summary>
		private void SalvarPermissoes(int IDProfile,TreeNodeCollection Nodes)
		{
			for(int i = 0; i < Nodes.Count; i++)
			{
				if(Nodes[i].Checked)
				{
					InserePermissaoBanco(Convert.ToInt32(Nodes[i].Tag),IDProfile);
				}
				SalvarPermissoes(IDProfile,Nodes[i].Nodes);
			}
		}
		/// <summary>
		/// Saves the currently selected profile without asking, using the same replace-all pattern:
		/// delete every row of the profile, insert the checked ones, then reload, which also clears
		/// the dirty flag. Profile 0 does nothing.
		/// </summary>
		private void mnSalvar_Click(object sender, System.EventArgs e)
		{
			int IDProfile = NodeToIDProfile();
			if(IDProfile != 0)
			{
				DeletaPermissaoBanco(IDProfile);
				SalvarPermissoes(IDProfile,trvPermission.Nodes);
				CarregaPermissao();
			}
		}


		/// <summary>
		/// Verifca se o node cliclado e um perfil, passando o parametro de scope
		/// do perfil cliclado
		/// </summary>
		private bool NodeIsProfile()
		{
			return NodeIsProfile(trvUser.SelectedNode);
		}

		/// <summary>
		/// Verifca se o node do parametro e um perfil
		/// </summary>
		private bool NodeIsProfile(TreeNode Node)
		{
			try
			{
				if(Node != null)
				{
					return (Node.Tag.ToString().ToUpper()[0] == 'P');
				}
				else
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Verifca se o node cliclado e um usuario, passando o parametro de scope
		/// do perfil cliclado
		/// </summary>
		private bool NodeIsUser()
		{
			return NodeIsUser(trvUser.SelectedNode);
		}

		/// <summary>
		/// Verifca se o node do parametro e um usuario
		/// </summary>
		private bool NodeIsUser(TreeNode Node)
		{
			try
			{
				if(Node != null)
				{
					return (Node.Tag.ToString().ToUpper()[0] == 'U');
				}
				else
				{
					return false;
				}
			}
			catch
			{
				return false;
			}
		}





		/// <summary>
		/// Metodos que trata a função de drag and drop da arvore do perfil
		/// será movido apenas usuarios
		/// </summary>
		#endregion

		private void trvUser_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(this.NodeIsUser())
			{
				e.Effect = DragDropEffects.Move;
			}
			else
			{
				e.Effect = DragDropEffects.None;
			}
		}

		#region Metodos referentes ao controle de drag and drop
		/// <summary>
		/// Dropping onto a user targets that user's profile. The checks reject a missing target,
		/// the dragged node itself or one of its descendants, and its current parent. For example,
		/// dragging "U15" from P10 onto a user under P20 adds a clone to P20, runs TransferUser(15,
		/// 20), then removes the original.
		/// </summary>
		private void trvUser_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
			if(e.Data.GetDataPresent("System.Windows.Forms.TreeNode", false)) 
			{
				TreeNode oNewNode, oDropNode;
				// Capture the node that was dragged
				oDropNode = (TreeNode) e.Data.GetData("System.Windows.Forms.TreeNode");
				// Capture where the node was dropped and convert it over to treeview coordinates
				Point pt =  ((TreeView)sender).PointToClient( new Point(e.X, e.Y) );
				// Grab the node that was being dropped on, which may be null
				TreeNode oTargetNode = ((TreeView)sender).GetNodeAt(pt);
				if(NodeIsUser(oTargetNode))
				{
					oTargetNode = oTargetNode.Parent;
				}
				// Check to make sure we are not copying the same node onto itself.
				if((oTargetNode != null) && (oTargetNode != oDropNode) && (!oTargetNode.FullPath.StartsWith(oDropNode.FullPath)) && (oDropNode.Parent != oTargetNode))
				{
					oNewNode = (TreeNode) oDropNode.Clone();
					oTargetNode.Nodes.Add(oNewNode);
					oTargetNode.Expand();
					TransferUser(NodeToIDUser(oDropNode),NodeToIDProfile(oTargetNode));
					// Switching to the target profile may first prompt to save edits pending for
					// the profile previously shown.
					VerificaPermissoes(NodeToIDProfile(oTargetNode));
					oDropNode.Remove();
					((TreeView)sender).SelectedNode = oNewNode;
				}
			}
		}

		private void trvUser_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Convert the mouse coordinates into TreeView coordinates
			Point pt =  ((TreeView)sender).PointToClient( new Point(e.X, e.Y) );
		
		}

		/// <summary>
		/// Starts the drag with the TreeNode as data, which DragDrop reads back under its type
		/// name.
		/// </summary>
		private void trvUser_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
		{
			this.DoDragDrop(e.Item, DragDropEffects.Move);
		}
		#endregion

		/// <summary>
		/// A tag has only one prefix, so at most one of the two editors opens.
		/// </summary>
		private void trvUser_DoubleClick(object sender, System.EventArgs e)
		{
			if(NodeIsProfile())
			{
				AlterProfile();
			}
			if(NodeIsUser())
			{
				AlterUser();
			}		
		}

		/// <summary>
		/// If nothing is selected yet, the first profile is selected and recorded as shown. Then
		/// the node under the cursor, on any button, becomes the selection, falling back to the
		/// first root, and the permission view follows its profile.
		/// </summary>
		private void trv_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			try
			{
				if(((TreeView)sender).SelectedNode == null)
				{
					if(((TreeView)sender).Nodes.Count != 0)
					{
						((TreeView)sender).SelectedNode = ((TreeView)sender).Nodes[0];
					}
					UltimoSelectProfile = NodeToIDProfile();
				}
				((TreeView)sender).SelectedNode = ((TreeView)sender).GetNodeAt(e.X,e.Y);
				if(((TreeView)sender).SelectedNode == null)
				{
					if(((TreeView)sender).Nodes.Count != 0)
					{
						((TreeView)sender).SelectedNode = ((TreeView)sender).Nodes[0];
					}
				}
				int IDProfile = NodeToIDProfile();
				VerificaPermissoes(IDProfile);
			}
			catch
			{
				if(((TreeView)sender).Nodes.Count != 0)
				{
					((TreeView)sender).SelectedNode = ((TreeView)sender).Nodes[0];
				}
			}
		}

		/// <summary>
		/// A checkbox toggled by the click differs from the state recorded in MouseDown, which
		/// marks the permissions as changed.
		/// </summary>
		private void trvPermission_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(trvPermission.SelectedNode != null)
			{
				if(ChkKeyDown != trvPermission.SelectedNode.Checked)
				{
					PermissaoAlterada = true;
				}
			}
		}

		/// <summary>
		/// Enter opens the editor for the selection, as a double-click does; Delete removes the
		/// selected profile or user after confirmation.
		/// </summary>
		private void trvUser_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
			{
				e.Handled = true;
				trvUser_DoubleClick(sender,EventArgs.Empty);
			}
			if (e.KeyCode == Keys.Delete)
			{
				e.Handled = true;
				if(NodeIsProfile())
				{
					RemoveProfile();
				}
				else if(NodeIsUser())
				{
					RemoveUser();
				}
			}
		}

		/// <summary>
		/// Space toggles a checkbox in a TreeView with CheckBoxes, so the parent/child rule is
		/// applied and the new state is compared with the one recorded on KeyDown.
		/// </summary>
		private void trvPermission_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				trvPermission_Click(sender,EventArgs.Empty);
			}
			if(trvPermission.SelectedNode != null)
			{
				if(ChkKeyDown != trvPermission.SelectedNode.Checked)
				{
					PermissaoAlterada = true;
				}
			}
		}

		/// <summary>
		/// Keyboard navigation can change the selected profile, so the permission view is
		/// re-evaluated on every key release.
		/// </summary>
		private void trvUser_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			VerificaPermissoes();
		}

		private void trvPermission_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(trvPermission.SelectedNode != null)
			{
				ChkKeyDown = trvPermission.SelectedNode.Checked;
			}
		}

		/// <summary>
		/// Offers the same save prompt as a profile switch for the profile still shown; closing
		/// goes ahead whatever the answer.
		/// </summary>
		private void frmConfig_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if(PermissaoAlterada && UltimoSelectProfile != 0)
			{
				if(Fnc_Access.ExibeErro("Deseja salvar as alterações?",Fnc_Access.TipoMensagem.Confirmacao))
				{
					DeletaPermissaoBanco(UltimoSelectProfile);
					SalvarPermissoes(UltimoSelectProfile,trvPermission.Nodes);
					CarregaPermissao();
				}
				else
				{
					CarregaPermissao();
				}
			}
		}
	}
}
