/// <summary>The generator's version, shown in its title.</summary>
internal class AssemblyInfo
{
    public string Version
    {
        get { return typeof(Draberix.Solus.EFD.PisCofins.Globals).Assembly.GetName().Version.ToString(); }
    }
}
