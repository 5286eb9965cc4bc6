using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AlvoNo.Tests.RAS
{
    /// <summary>
    /// Plays the user at the dialogs a job shows: each dialog that comes up (a form, a message box)
    /// gets the next step; a dialog beyond the steps is closed. Shown records each dialog's caption
    /// and texts. A step that throws fails the test when the script is disposed.
    /// </summary>
    internal sealed class DialogScript : IDisposable
    {
        private readonly Queue<Action<Form>> _steps;
        private readonly HashSet<Form> _handled = new HashSet<Form>();
        private readonly HashSet<Form> _watched = new HashSet<Form>();
        private System.Runtime.ExceptionServices.ExceptionDispatchInfo _failed;

        public DialogScript(params Action<Form>[] steps)
        {
            _steps = new Queue<Action<Form>>(steps);
            Application.Idle += OnIdle;
        }

        public List<string> Shown { get; } = new List<string>();

        public int Remaining => _steps.Count;

        public void Dispose()
        {
            Application.Idle -= OnIdle;
            _failed?.Throw();
        }

        private void OnIdle(object sender, EventArgs e)
        {
            // A dialog is played once each time it is shown: it leaves the handled set only when
            // it is shown again.
            var form = Application.OpenForms.Cast<Form>().Where(f => f.Visible).LastOrDefault(f => !_handled.Contains(f));
            if (form == null)
                return;
            if (_handled.Add(form) && !_watched.Contains(form))
            {
                _watched.Add(form);
                form.VisibleChanged += (s, a) => { if (form.Visible) _handled.Remove(form); };
            }
            Shown.Add(form.Text + ": " + string.Join(" ", All(form).OfType<Label>().Select(l => l.Text).Concat(MessageText(form))));
            // The step runs once the dialog has handled what is pending (its loading and binding).
            var step = _steps.Count == 0 ? (Action<Form>)(f => f.Close()) : _steps.Dequeue();
            form.BeginInvoke((Action)(() => Play(form, step)));
        }

        private void Play(Form form, Action<Form> step)
        {
            try
            {
                step(form);
            }
            catch (Exception ex)
            {
                // A step that does not fit the dialog shown ends the script; the dialog is closed
                // and the first such exception is thrown again on Dispose.
                _failed = _failed ?? System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex);
                Shown.Add("step failed: " + ex.Message);
                _steps.Clear();
                form.Close();
            }
        }

        // A message box draws its text itself; Mono keeps it in a private field.
        private static IEnumerable<string> MessageText(Form form) =>
            form.GetType().GetFields(System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Where(f => f.FieldType == typeof(string) && f.Name.Contains("text")).Select(f => (string)f.GetValue(form));

        public static IEnumerable<Control> All(Control control) =>
            control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>Clicks the button of the name or text (OK, Yes, Cancel ... on message boxes).</summary>
        public static void Click(Form form, string nameOrText) =>
            All(form).OfType<Button>().First(b => b.Name == nameOrText || b.Text.Replace("&", "") == nameOrText).PerformClick();

        public static T Find<T>(Form form, string name) where T : Control => All(form).OfType<T>().First(c => c.Name == name);
    }
}
