using System;
using System.IO;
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
            Environment.CurrentDirectory = Application.StartupPath;
            foreach (string dir in new[] { "Data", "Index" })
                if (Directory.Exists(dir)) Directory.Delete(dir, true);
            Program.BuildDictionary();
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            Type type = owner.GetType();
            MethodInfo method = null;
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
                if (!e.Handled && key != '\r')
                {
                    int caret = Caret(box);
                    box.Text = box.Text.Insert(caret, key.ToString());
                    SetCaret(box, caret + 1);
                }
                Application.DoEvents();
            }
        }

        static int Caret(Control box)
        {
            ComboBox combo = box as ComboBox;
            return combo != null ? combo.SelectionStart : ((TextBoxBase)box).SelectionStart;
        }

        static void SetCaret(Control box, int caret)
        {
            ComboBox combo = box as ComboBox;
            if (combo != null) combo.SelectionStart = caret;
            else ((TextBoxBase)box).SelectionStart = caret;
        }

        /// <summary>Answers the next MessageBoxDlg with the button named, while it is shown modally.</summary>
        public static void AnswerNextDialog(string buttonName)
        {
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form is MessageBoxDlg && form.Visible)
                    {
                        timer.Stop();
                        timer.Dispose();
                        ((Button)form.Controls[buttonName]).PerformClick();
                        return;
                    }
                }
            };
            timer.Start();
        }
    }
}
