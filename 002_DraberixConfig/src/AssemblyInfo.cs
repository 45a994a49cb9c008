using System;
using System.Reflection;

public class AssemblyInfo
{
	private Type myType;

	public AssemblyInfo ()
	{
		myType = typeof(Draberix.Config.frmPrincipal);
	}

	public string AsmName {
		get
		{
			return myType.Assembly.GetName().Name.ToString();
		}
	}

	public string AsmFQName {
		get
		{
			return myType.Assembly.GetName().FullName.ToString();
		}
	}

	public string CodeBase {
		get
		{
			return myType.Assembly.CodeBase;
		}
	}

	public string Copyright {
		get
		{
			Type attType = typeof(AssemblyCopyrightAttribute);

			object[] attributes = myType.Assembly.GetCustomAttributes(attType, false);

			AssemblyCopyrightAttribute att = (AssemblyCopyrightAttribute)attributes[0];

			return String.Format(att.Copyright, DateTime.Now.Year);
		}
	}

	public string Company {
		get
		{
			Type attType = typeof(AssemblyCompanyAttribute);

			object[] attributes = myType.Assembly.GetCustomAttributes(attType, false);

			AssemblyCompanyAttribute att = (AssemblyCompanyAttribute)attributes[0];

			return att.Company;
		}
	}

	public string Description {
		get
		{
			Type attType = typeof(AssemblyDescriptionAttribute);

			object[] attributes = myType.Assembly.GetCustomAttributes(attType, false);

			AssemblyDescriptionAttribute att = (AssemblyDescriptionAttribute)attributes[0];

			return att.Description;
		}
	}

	public string Product {
		get {
            Type attType = typeof(AssemblyProductAttribute);
            
			object[] attributes = myType.Assembly.GetCustomAttributes(attType, false);
            
			AssemblyProductAttribute att = (AssemblyProductAttribute)attributes[0];
            
			return att.Product;
		}
    
    }
    
    public string Title {
        get
        {
            Type attType = typeof(AssemblyTitleAttribute);
            
			object[] attributes = myType.Assembly.GetCustomAttributes(attType, false);
            
			AssemblyTitleAttribute att = (AssemblyTitleAttribute)attributes[0];
            
			return att.Title;
        }
    }
    
    public string Version {
        get
        {
			string fullVersion = myType.Assembly.GetName().Version.ToString();
			string buildVersion = "";
			int cont = 0;
			
			foreach(char i in fullVersion)
			{
				if(i == '.')
				{
					cont++;
				}
				
				if(cont <= 2)
				{
					buildVersion += i.ToString();
				}
			}
			
			return buildVersion;
		}
    }
}
