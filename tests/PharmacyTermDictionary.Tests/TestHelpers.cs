using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using PharmacyTermDictionary;
using PharmacyTermDictionary.Boundaries;
using Xunit;

// The tests share the program's folder (its Data/ and Index/), so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PharmacyTermDictionary.Tests
{
    /// <summary>Runs the program's pieces as a user would: from its folder, through its forms.</summary>
    static class TestHelpers
    {
        /// <summary>Deletes the built dictionary and builds it again from the shipped glossary, as a first start does.</summary>
        public static void FreshDictionary()
        {
            // The program opens Data and Index by relative paths, so work from its own folder.
            Environment.CurrentDirectory = Application.StartupPath;
            foreach (string dir in new[] { "Data", "Index" })
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Program.BuildDictionary();
        }

        public static T Field<T>(object owner, string name)
        {
            // Only fields declared on the runtime type itself are found; a missing name throws
            // NullReferenceException.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            Type type = owner.GetType();
            MethodInfo method = null;
            // OnClick and OnKeyPress are protected and declared on base classes, so walk up to the
            // nearest declaration. A name no type declares runs type to null and throws.
            for (; method == null; type = type.BaseType)
                method = type.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            return method.Invoke(owner, args);
        }

        /// <summary>Clicks a control or menu item as the mouse would.</summary>
        public static void Click(object control)
        {
            Call(control, "OnClick", EventArgs.Empty);
            Application.DoEvents();
        }

        /// <summary>Types keys into a text control through its KeyPress handlers, as the keyboard would.</summary>
        public static void Type(Control box, string keys)
        {
            foreach (char key in keys)
            {
                KeyPressEventArgs e = new KeyPressEventArgs(key);
                Call(box, "OnKeyPress", e);
                // A handler that sets Handled consumes the key. Otherwise it replaces the
                // selection at the caret, as typing over an autocompleted tail would.
                if (!e.Handled && key != '\r')
                {
                    // The control types the key at the caret
                    ComboBox combo = box as ComboBox;
                    // ComboBox is not a TextBoxBase, so it needs its own branch.
                    if (combo != null) combo.SelectedText = key.ToString();
                    else ((TextBoxBase)box).SelectedText = key.ToString();
                }
                Application.DoEvents();
            }
        }

        static Exception _failure;

        /// <summary>
        /// Once ready() gives a form, does in it what a user would do, from the message loop.
        /// A failed assertion there hides the form and leaves every later dialog; ThrowIfFailed rethrows it.
        /// </summary>
        public static void When(Func<Form> ready, Action<Form> act)
        {
            // A Forms timer ticks on the UI thread, even inside a modal dialog's loop, so act runs
            // while ShowDialog blocks.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form form = ready();
                if (form == null)
                    return;
                // Stop before acting, so act runs only once and a dialog it opens cannot retrigger
                // it.
                timer.Dispose();
                try
                {
                    act(form);
                }
                catch (Exception failure)
                {
                    // Keep only the first failure; later ones follow from it.
                    _failure = _failure ?? failure;
                    // Close any dialogs still pending, so every modal loop ends and the blocked
                    // test call returns.
                    LeaveDialogs();
                    form.Hide();
                }
            };
            timer.Start();
        }

        static void LeaveDialogs()
        {
            WhenShown<MessageBoxDlg>(dialog =>
            {
                ((Button)(dialog.Controls["cmdNo"] ?? dialog.Controls["cmdOK"])).PerformClick();
                // While a failure stands, keep answering each further dialog.
                if (_failure != null)
                    LeaveDialogs();
            });
        }

        public static void WhenShown<T>(Action<T> act) where T : Form
        {
            // Hidden forms are skipped, so a dialog already hidden after a failure is not matched
            // again.
            When(() => Application.OpenForms.OfType<T>().FirstOrDefault(form => form.Visible), form => act((T)form));
        }

        public static void ThrowIfFailed()
        {
            Exception failure = _failure;
            // The field is static, so clear it before the next test.
            _failure = null;
            if (failure != null)
                throw new Exception("Failed in a shown form", failure);
        }

        /// <summary>Answers the next MessageBoxDlg with the button named.</summary>
        public static void AnswerNextDialog(string buttonName)
        {
            WhenShown<MessageBoxDlg>(dialog => ((Button)dialog.Controls[buttonName]).PerformClick());
        }
    }

    /// <summary>A main window opened on a freshly built dictionary, as a first start opens it.</summary>
    public abstract class MainWindowTestBase : IDisposable
    {
        protected readonly DictMainBoundary Main;

        protected MainWindowTestBase()
        {
            // xUnit makes a new instance for each test, so every test starts from a freshly built
            // dictionary.
            TestHelpers.FreshDictionary();
            Main = new DictMainBoundary();
            Main.Show();
            Application.DoEvents();
        }

        public void Dispose()
        {
            // Copy first, because disposing a form removes it from OpenForms during the loop.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                form.Dispose();
        }

        protected ListBox Index { get { return TestHelpers.Field<ListBox>(Main, "lboxIndex"); } }

        // The HTML the window puts into its result pane for a word
        protected string Html(string key)
        {
            return (string)TestHelpers.Call(Main, "SearchAndDisplayHtml", key);
        }
    }
}
