/*
 * Reflection helpers that reach the private fields and methods of forms, a polling wait, and
 * Answer, which waits on a background task for a named visible form and then queues an action on
 * that form's thread.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace ZALVETIA.Rescue.Tests
{
    static class Ui
    {
        const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Field<T>(object target, string name)
        {
            // GetField returns null for an unknown name, so a misspelt name fails here with a
            // NullReferenceException.
            return (T)target.GetType().GetField(name, Members).GetValue(target);
        }

        public static object Call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, Members).Invoke(target, args);
        }

        public static bool Until(Func<bool> check)
        {
            // Up to 300 polls at 50 ms, about 15 seconds, then a final check.
            for (int i = 0; i < 300 && !check(); i++)
                Thread.Sleep(50);
            return check();
        }

        /// <summary>Answers the next form of that type once it is shown, on the thread that shows it.</summary>
        public static Task Answer(string formType, Action<Form> answer)
        {
            return Task.Run(() =>
            {
                Form form = null;
                Assert.True(Until(() => (form = Shown(formType)) != null), formType + " was not shown");
                form.BeginInvoke(answer, form);
            });
        }

        public static Task Answer(string formType, string button)
        {
            // Ampersands are stripped from button texts first, so a mnemonic such as "&Yes" still
            // matches "Yes".
            return Answer(formType, f => f.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick());
        }

        static Form Shown(string formType)
        {
            try
            {
                return Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == formType && f.Visible);
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }
    }
}
