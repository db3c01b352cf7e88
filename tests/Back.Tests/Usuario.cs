using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Back.Tests
{
    /// <summary>Answers the dialogs that a call opens, one answer for each new dialog, as a user would by its controls.</summary>
    public static class Usuario
    {
        public static void Responde(Action accion, params Action<Form>[] respuestas)
        {
            var pendientes = new Queue<Action<Form>>(respuestas);
            var vistos = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            using (var timer = new Timer { Interval = 200 })
            {
                timer.Tick += (s, e) =>
                {
                    var dialogo = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && !vistos.Contains(f));
                    if (dialogo == null || pendientes.Count == 0) return;
                    vistos.Add(dialogo);
                    pendientes.Dequeue()(dialogo);
                };
                timer.Start();
                accion();
            }
            Assert.Empty(pendientes);
        }

        public static T Control<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Clicks the button whose text, without its mnemonic, is the one given.</summary>
        public static void Pulsa(Form form, string texto)
        {
            Controles(form).OfType<Button>().Single(b => b.Text.Replace("&", "") == texto).PerformClick();
        }

        public static IEnumerable<Control> Controles(Control control)
        {
            return control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controles(c)));
        }
    }
}
