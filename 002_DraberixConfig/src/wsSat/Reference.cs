namespace DRABERIX.Config.wsSat
{
    [System.CodeDom.Compiler.GeneratedCode("System.Web.Services", "4.0.30319.34209")]
    public delegate void geraAssinaturaACCompletedEventHandler(object sender, geraAssinaturaACCompletedEventArgs e);
}
