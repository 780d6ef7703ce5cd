using System;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using VisualComponents;

namespace Tests.VisualComponents
{
    /// <summary>A user at the program's dialogs: finds their controls and answers modal ones.</summary>
    static class Dialogs
    {
        public static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Once a form of type T is shown (a modal dialog's loop runs timers), acts in it.</summary>
        public static void WhenShown<T>(Action<T> act, Func<T, bool> which = null) where T : Form
        {
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (which == null || which(f)));
                if (form == null)
                    return;
                timer.Stop();
                timer.Dispose();
                act(form);
            };
            timer.Start();
        }

        /// <summary>The save formats as the main form's load builds them (InitImageTypes, InitTypesWithoutDepths).</summary>
        public static VariantOptions FormVariantOptions()
        {
            var field = typeof(VisualComponentsForm).GetField("variantOptions", BindingFlags.NonPublic | BindingFlags.Static);
            field.SetValue(null, new VariantOptions());
            var form = FormatterServices.GetUninitializedObject(typeof(VisualComponentsForm));
            foreach (var method in new[] { "InitImageTypes", "InitTypesWithoutDepths" })
                typeof(VisualComponentsForm).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            return (VariantOptions)field.GetValue(null);
        }
    }
}
