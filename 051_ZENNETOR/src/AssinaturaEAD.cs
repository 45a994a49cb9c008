using System.Runtime.InteropServices;

namespace ZENNETOR
{
	public class AssinaturaEAD
	{
		// Funções de gerecação de chaves e geração/validação de assinatura EAD 
		// Dll sign_bema.dll atualizada em 21/10/2014 e que corrige o Aviso EAD Pendente do SAT
		[DllImport ( "sign_bema.dll", CharSet=CharSet.Ansi) ]
		public static extern int genkkey ( [ MarshalAs (UnmanagedType.VBByRefStr) ] ref string cChavePublica, [ MarshalAs (UnmanagedType.VBByRefStr) ] ref string cChavePrivada);

		/// <summary>
		/// Call first: the comments below show the mode changes what validateFile and md5FromFile
		/// return.
		/// </summary>
		[DllImport ( "sign_bema.dll" , CharSet=CharSet.Ansi)]
		public static extern int setLibType ( int iTipo );
			
        /// <summary>
        /// cEAD is passed by reference as a VB string, so it must be preallocated long enough for
        /// the signature the DLL writes.
        /// </summary>
        [DllImport("sign_bema.dll", CharSet = CharSet.Ansi)]
        public static extern int generateEAD(string cNomeArquivo, string cChavePublica, string cChavePrivada, [MarshalAs(UnmanagedType.VBByRefStr)] ref string cEAD, int iSign);
		// iSign sempre 2; sign[650] sem EAD;
		// iSign 12 Sign 2048; assinatura EAD
		// iSign 13 Sign 1024; EAD com hash

		[DllImport ( "sign_bema.dll", CharSet=CharSet.Ansi) ]
		public static extern int validateFile ( string cNomeArquivo, string cChavePublica, string cChavePrivada);

        /// <summary>
        /// MD5 is filled in place like cEAD, so pass a string already as long as the expected
        /// digest.
        /// </summary>
        [DllImport("sign_bema.dll", CharSet = CharSet.Ansi)]
        public static extern int md5FromFile(string NomeArq, [MarshalAs(UnmanagedType.VBByRefStr)] ref string MD5);	
		//Para verificar o que a DLL retorna sempre faz a primeira chamada da DLL: setLibType(1)
		//Usa setLibType(0) para verificar o arquivo fp_sample.bin. Usa com o EAD Conecta e SAT atuais. Da valor diferente de 0 para o arquivo. Usa a função genkkey e generateEAD.
		//Usa setLibType(1) para realizar o MD5. Usa esse para nova versão do EAD Conecta. Todo arquivo passa a dar 2 valores, pois faz o MD5 do arquivo independente de ter assinatura EAD ou não. Para arquivos com assinatura, converte o md5 para Base64 e adiciona a nova linha no final 0x0D, 0x0A com esse base64 e não existia na versão original do EAD Conecta. Logo precisa adicionar essa comparação para  produtos certificados com a versão original do EAD Conecta e SAT atuais.
        
    }
}
