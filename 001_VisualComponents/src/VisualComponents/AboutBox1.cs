using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace VisualComponents
{
    /// <summary>
    /// О программе: название, версия, авторские права и описание из атрибутов сборки.
    /// </summary>
    public class AboutBox1 : Form
    {
        public AboutBox1()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Text = "О программе " + AssemblyTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(360, 170);

            var info = new Label
            {
                Location = new Point(12, 12),
                Size = new Size(336, 110),
                Text = string.Join(Environment.NewLine, AssemblyTitle, "Версия " + assembly.GetName().Version,
                    Attribute<AssemblyCopyrightAttribute>(a => a.Copyright), Attribute<AssemblyCompanyAttribute>(a => a.Company),
                    Attribute<AssemblyDescriptionAttribute>(a => a.Description)),
            };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(273, 135), Size = new Size(75, 25) };
            Controls.Add(info);
            Controls.Add(ok);
            AcceptButton = CancelButton = ok;
        }

        public string AssemblyTitle
        {
            get
            {
                string title = Attribute<AssemblyTitleAttribute>(a => a.Title);
                return title.Length > 0 ? title : Assembly.GetExecutingAssembly().GetName().Name;
            }
        }

        static string Attribute<T>(Func<T, string> value) where T : Attribute
        {
            var attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(T), false);
            return attributes.Length == 0 ? "" : value((T)attributes[0]);
        }
    }
}
