namespace Draberix.Solus.MidiaIndoor.Properties
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), System.Diagnostics.DebuggerNonUserCodeAttribute(), System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {
        private static System.Resources.ResourceManager resourceMan;

        private static System.Globalization.CultureInfo resourceCulture;

        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if ((resourceMan == null))
                {
                    System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Draberix.Solus.MidiaIndoor.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static System.Drawing.Bitmap Action_Log
        {
            get
            {
                object obj = ResourceManager.GetObject("Action_Log", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Application_Form
        {
            get
            {
                object obj = ResourceManager.GetObject("Application_Form", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Application_View_Columns
        {
            get
            {
                object obj = ResourceManager.GetObject("Application_View_Columns", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap barra
        {
            get
            {
                object obj = ResourceManager.GetObject("barra", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Box_Down
        {
            get
            {
                object obj = ResourceManager.GetObject("Box_Down", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Canvas_Size
        {
            get
            {
                object obj = ResourceManager.GetObject("Canvas_Size", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Cog
        {
            get
            {
                object obj = ResourceManager.GetObject("Cog", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap control_tree_view_blank
        {
            get
            {
                object obj = ResourceManager.GetObject("control_tree_view_blank", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap control_tree_view_blank1
        {
            get
            {
                object obj = ResourceManager.GetObject("control_tree_view_blank1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap control_tree_view_blank2
        {
            get
            {
                object obj = ResourceManager.GetObject("control_tree_view_blank2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap control_tree_view_expand
        {
            get
            {
                object obj = ResourceManager.GetObject("control_tree_view_expand", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap control_tree_view_minimize
        {
            get
            {
                object obj = ResourceManager.GetObject("control_tree_view_minimize", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Door_Out
        {
            get
            {
                object obj = ResourceManager.GetObject("Door_Out", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap layout_aligment_horizontal_center2
        {
            get
            {
                object obj = ResourceManager.GetObject("layout_aligment_horizontal_center2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap layout_aligment_horizontal_left
        {
            get
            {
                object obj = ResourceManager.GetObject("layout_aligment_horizontal_left", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap layout_aligment_horizontal_left2
        {
            get
            {
                object obj = ResourceManager.GetObject("layout_aligment_horizontal_left2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap layout_aligment_horizontal_right2
        {
            get
            {
                object obj = ResourceManager.GetObject("layout_aligment_horizontal_right2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap layout_aligment_vertical_bottom2
        {
            get
            {
                object obj = ResourceManager.GetObject("layout_aligment_vertical_bottom2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap layout_aligment_vertical_center2
        {
            get
            {
                object obj = ResourceManager.GetObject("layout_aligment_vertical_center2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap layout_aligment_vertical_top2
        {
            get
            {
                object obj = ResourceManager.GetObject("layout_aligment_vertical_top2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap logo_kms2
        {
            get
            {
                object obj = ResourceManager.GetObject("logo_kms2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap LogoDRABERIX
        {
            get
            {
                object obj = ResourceManager.GetObject("LogoDRABERIX", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap modelo_zona1
        {
            get
            {
                object obj = ResourceManager.GetObject("modelo_zona1", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap modelo_zona10
        {
            get
            {
                object obj = ResourceManager.GetObject("modelo_zona10", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap modelo_zona11
        {
            get
            {
                object obj = ResourceManager.GetObject("modelo_zona11", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap modelo_zona2
        {
            get
            {
                object obj = ResourceManager.GetObject("modelo_zona2", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap modelo_zona3
        {
            get
            {
                object obj = ResourceManager.GetObject("modelo_zona3", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap modelo_zona4
        {
            get
            {
                object obj = ResourceManager.GetObject("modelo_zona4", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap modelo_zona5
        {
            get
            {
                object obj = ResourceManager.GetObject("modelo_zona5", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap modelo_zona6
        {
            get
            {
                object obj = ResourceManager.GetObject("modelo_zona6", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap modelo_zona7
        {
            get
            {
                object obj = ResourceManager.GetObject("modelo_zona7", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap modelo_zona8
        {
            get
            {
                object obj = ResourceManager.GetObject("modelo_zona8", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Television
        {
            get
            {
                object obj = ResourceManager.GetObject("Television", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }

        internal static System.Drawing.Bitmap Television_Add
        {
            get
            {
                object obj = ResourceManager.GetObject("Television_Add", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
    }
}
