using System;
using System.Reflection;
using System.Windows.Forms;

namespace Draberix.Solus.MidiaIndoor
{
    public partial class frmCadGrade
    {
        /// <summary>
        /// The designer layout of this form is missing: creates every control the form declares, in
        /// declaration order on a scrolling panel, and joins the handlers named control_Event.
        /// </summary>
        private void InitializeComponent()
        {
            var flags = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly;
            var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, AutoScroll = true };
            foreach (FieldInfo f in typeof(frmCadGrade).GetFields(flags))
            {
                if (!typeof(Control).IsAssignableFrom(f.FieldType) || f.FieldType.IsAbstract || f.GetValue(this) != null) continue;
                var c = (Control)Activator.CreateInstance(f.FieldType);
                c.Name = f.Name;
                if (c is Label || c is ButtonBase) { c.Text = f.Name; c.AutoSize = true; }
                f.SetValue(this, c);
                panel.Controls.Add(c);
            }
            foreach (MethodInfo m in typeof(frmCadGrade).GetMethods(flags))
            {
                int i = m.Name.LastIndexOf('_');
                if (i <= 0 || m.GetParameters().Length != 2) continue;
                object target = m.Name.Substring(0, i) == "frmCadGrade" ? this : typeof(frmCadGrade).GetField(m.Name.Substring(0, i), flags)?.GetValue(this);
                EventInfo ev = target?.GetType().GetEvent(m.Name.Substring(i + 1));
                if (ev != null) ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, this, m, false) ?? throw new InvalidOperationException(m.Name));
            }
            Controls.Add(panel);
            Text = "Cadastro de Grade";
        }
    }
}
