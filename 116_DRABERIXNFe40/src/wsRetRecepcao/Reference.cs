namespace DRABERIX.NFe40.wsRetRecepcao {
	using System.Xml.Serialization;
	using System.Web.Services.Protocols;
	using System.Web.Services;
	
	
	/// <remarks/>
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.2556.0")]
	public delegate void nfeRetAutorizacaoLoteCompletedEventHandler(object sender, nfeRetAutorizacaoLoteCompletedEventArgs e);
}
