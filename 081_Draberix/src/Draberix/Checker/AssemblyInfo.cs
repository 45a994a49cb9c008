using System;
using System.Reflection;

/// <summary>Title, version, product, copyright and description of the Checker, read from its assembly attributes.</summary>
public class AssemblyInfo
{
    private readonly Assembly asm = typeof(Draberix.Checker.frmPrincipal).Assembly;

    private T Att<T>() where T : Attribute
    {
        object[] a = asm.GetCustomAttributes(typeof(T), false);
        return a.Length > 0 ? (T)a[0] : null;
    }

    public string Title { get { AssemblyTitleAttribute a = Att<AssemblyTitleAttribute>(); return a == null ? asm.GetName().Name : a.Title; } }
    public string Product { get { AssemblyProductAttribute a = Att<AssemblyProductAttribute>(); return a == null ? "" : a.Product; } }
    public string Copyright { get { AssemblyCopyrightAttribute a = Att<AssemblyCopyrightAttribute>(); return a == null ? "" : a.Copyright; } }
    public string Description { get { AssemblyDescriptionAttribute a = Att<AssemblyDescriptionAttribute>(); return a == null ? "" : a.Description; } }
    public string CodeBase { get { return asm.CodeBase; } }
    public string VersionComplete { get { return asm.GetName().Version.ToString(); } }
    /// <summary>Major.minor.build, as the CFG shows it.</summary>
    public string Version { get { return asm.GetName().Version.ToString(3); } }
}
