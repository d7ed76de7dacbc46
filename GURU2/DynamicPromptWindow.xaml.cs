/*
 * Builds a form at run time from a list of field descriptions and collects the answers. The
 * constructor adds a label and an input control to SPMain for each PromptWindowInput, records that
 * control on the field, then appends OK and Cancel. On OK the fields are walked again in the same
 * order, and each value is read back from its recorded control into ReturnValues under the field's
 * Name. UserAccepted tells the caller whether ReturnValues was filled. Enter and Escape act as OK
 * and Cancel from anywhere in the window.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Microsoft.Win32;

namespace GURU2
{
    /// <summary>
    /// Describes one field. InputParams depends on Type: the starting float for Float, the string
    /// array of choices for Dropdown, and it is not read for Text or File.
    /// </summary>
    public class PromptWindowInput
    {
        public string Name;
        public string Label;
        public PromptWindowInputType Type;
        public object InputParams;
        /// <summary>
        /// Set by the DynamicPromptWindow constructor and read back on OK. For File fields it holds
        /// the path text box, not the Browse button.
        /// </summary>
        public Control FormElement;

        public PromptWindowInput(string Name, string Label, PromptWindowInputType Type, object InputParams = null)
        {
            this.Name = Name;
            this.Label = Label;
            this.Type = Type;
            this.InputParams = InputParams;
        }
    }
    /// <summary>
    /// Interaction logic for DynamicPromptWindow.xaml
    /// </summary>
    public partial class DynamicPromptWindow : Window
    {
        public bool UserAccepted = false;
        List<PromptWindowInput> Fields;
        /// <summary>
        /// Filled only when OK is pressed; left empty on Cancel.
        /// </summary>
        public Dictionary<string, object> ReturnValues = new Dictionary<string, object>();
        /// <summary>
        /// Every focusable control in tab order. Its first entry receives focus when the window
        /// becomes visible.
        /// </summary>
        List<Control> DynamicControls = new List<Control>();

        public DynamicPromptWindow(string Title, List<PromptWindowInput> Fields)
        {
            InitializeComponent();
            this.Title = Title;
            this.Fields = Fields;

            // Tab stops are numbered in list order, and a File field takes two (path box, then
            // Browse). For example, a Text field followed by a File field gives 0, 1 and 2, so OK
            // gets 3 and Cancel gets 4.
            int TabIndex = 0;

            foreach (PromptWindowInput pwi in Fields)
            {
                Label l = new Label();
                l.Content = pwi.Label + ":";
                l.HorizontalAlignment = HorizontalAlignment.Left;
                l.VerticalAlignment = VerticalAlignment.Top;
                l.Margin = new Thickness(2, 2, 2, 0);
                SPMain.Children.Add(l);

                switch (pwi.Type)
                {
                    case PromptWindowInputType.Text:
                        TextBox t = new TextBox();
                        t.HorizontalAlignment = HorizontalAlignment.Stretch;
                        t.Margin = new Thickness(12, 0, 6, 0);
                        t.TabIndex = TabIndex++;
                        DynamicControls.Add(t);
                        SPMain.Children.Add(t);
                        pwi.FormElement = t;
                        break;

                    case PromptWindowInputType.Float:
                        TextBox f = new TextBox();
                        if (pwi.InputParams != null)
                            f.Text = ((float)pwi.InputParams).ToString();
                        f.HorizontalAlignment = HorizontalAlignment.Stretch;
                        f.Margin = new Thickness(12, 0, 6, 0);
                        f.TabIndex = TabIndex++;
                        DynamicControls.Add(f);
                        SPMain.Children.Add(f);
                        pwi.FormElement = f;
                        break;

                    case PromptWindowInputType.Dropdown:
                        ComboBox c = new ComboBox();
                        // The array's order is the order of the choices, and index 0 is
                        // preselected below.
                        string[] items = pwi.InputParams as string[];
                        foreach (string item in items)
                        {
                            c.Items.Add(item);
                        }
                        c.SelectedIndex = 0;
                        c.HorizontalAlignment = HorizontalAlignment.Stretch;
                        c.Margin = new Thickness(12, 0, 6, 0);
                        c.TabIndex = TabIndex++;
                        SPMain.Children.Add(c);
                        DynamicControls.Add(c);
                        pwi.FormElement = c;
                        break;

                    case PromptWindowInputType.File:
                        Grid g = new Grid();
                        TextBox ft = new TextBox();
                        ft.IsReadOnly = true;
                        ft.IsReadOnlyCaretVisible = false;
                        ft.HorizontalAlignment = HorizontalAlignment.Stretch;
                        // The right margin of 68 leaves room for the 60-wide Browse button and its
                        // 6 margin, which share the grid cell.
                        ft.Margin = new Thickness(12, 0, 68, 0);
                        ft.TabIndex = TabIndex++;
                        DynamicControls.Add(ft);
                        g.Children.Add(ft);
                        Button b = new Button();
                        b.Content = "Browse...";
                        b.HorizontalAlignment = HorizontalAlignment.Right;
                        b.Width = 60;
                        b.Margin = new Thickness(0, 0, 6, 0);
                        b.TabIndex = TabIndex++;
                        DynamicControls.Add(b);
                        g.Children.Add(b);
                        SPMain.Children.Add(g);
                        pwi.FormElement = ft;
                        break;
                }
            }


            Grid gControls = new Grid();
            Button btnOK = new Button();
            btnOK.Content = "OK";
            btnOK.HorizontalAlignment = HorizontalAlignment.Right;
            btnOK.Width = 45;
            btnOK.Height = 28;
            btnOK.Margin = new Thickness(0, 12, 6, 6);
            btnOK.TabIndex = TabIndex++;
            DynamicControls.Add(btnOK);
            btnOK.Click += BtnOK_Click;
            Button btnCN = new Button();
            btnCN.Content = "Cancel";
            btnCN.HorizontalAlignment = HorizontalAlignment.Right;
            btnCN.Width = 45;
            btnCN.Height = 28;
            // A right margin of 55 puts Cancel just left of OK: 6 for OK's margin, 45 for OK's
            // width and a small gap.
            btnCN.Margin = new Thickness(0, 12, 55, 6);
            btnCN.TabIndex = TabIndex++;
            DynamicControls.Add(btnCN);
            btnCN.Click += BtnCancel_Click;
            gControls.Children.Add(btnOK);
            gControls.Children.Add(btnCN);
            SPMain.Children.Add(gControls);

            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            // The mouse position is taken relative to Program.winMain and then shifted by that
            // window's Top and Left.
            var elementPos = System.Windows.Input.Mouse.GetPosition(Program.winMain);
            Top = elementPos.Y + Program.winMain.Top;
            Left = elementPos.X + Program.winMain.Left;
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            UserAccepted = false;
            Close();
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            UserAccepted = true;
            // ReturnValues.Add throws on a repeated key, so every field Name must be unique. File
            // fields match no case here and are stored as null.
            foreach (PromptWindowInput pwi in Fields)
            {
                object retv = null;
                switch (pwi.Type)
                {
                    case PromptWindowInputType.Text:
                        retv = (pwi.FormElement as TextBox).Text;
                        break;
                    case PromptWindowInputType.Dropdown:
                        retv = (pwi.FormElement as ComboBox).SelectedItem.ToString();
                        break;
                    case PromptWindowInputType.Float:
                        // The fallback applies when the text cannot be parsed: the starting value
                        // if one was given, otherwise 10. For example, "abc" with no InputParams
                        // yields 10f.
                        retv = pwi.InputParams != null ? (float)pwi.InputParams : 10f;
                        try
                        {
                            // Parsed with the current culture, the same culture used to fill
                            // the box, so a decimal comma is accepted where that culture uses one.
                            retv = Convert.ToSingle((pwi.FormElement as TextBox).Text, System.Globalization.CultureInfo.CurrentCulture);
                        }
                        catch { }
                        break;
                }

                ReturnValues.Add(pwi.Name, retv);
            }

            Close();
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // With no fields, the first entry is the OK button.
            if (DynamicControls.Count > 0)
            {
                DynamicControls[0].Focus();
            }
        }

        private void Window_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // PreviewKeyDown tunnels down from the window before the focused control sees the key,
            // so Enter confirms even inside a combo box. Setting Handled stops the key from
            // reaching that control.
            if (e.Key == Key.Return)
            {
                BtnOK_Click(null, null);
                e.Handled = true;
            } else if (e.Key == Key.Escape)
            {
                BtnCancel_Click(null, null);
                e.Handled = true;
            }
        }
    }
}
