// Stand-in for the Krypton Toolkit's simple controls: each one is the Windows Forms control of the
// same kind, with Krypton's Values (text and image) and style properties on top.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit
{
    internal static class Content
    {
        /// <summary>Values of a button-like control: the image goes left of the text.</summary>
        internal static ContentValues For(ButtonBase b)
        {
            ContentValues v = null;
            v = new ContentValues(() => b.Text, t => b.Text = t, () =>
            {
                b.Image = v.Image;
                b.ImageAlign = ContentAlignment.MiddleLeft;
                b.TextImageRelation = TextImageRelation.ImageBeforeText;
            });
            return v;
        }
    }

    public class KryptonLabel : Label
    {
        private LabelStyle labelStyle;

        public KryptonLabel()
        {
            AutoSize = true;
            Values = new ContentValues(() => Text, t => Text = t, () =>
            {
                Image = Values.Image;
                ImageAlign = ContentAlignment.MiddleLeft;
            });
        }

        public ContentValues Values { get; }

        public LabelStyle LabelStyle
        {
            get { return labelStyle; }
            set
            {
                labelStyle = value;
                Font = new Font(Font, value == LabelStyle.BoldControl ? FontStyle.Bold : FontStyle.Regular);
            }
        }
    }

    public class KryptonButton : Button
    {
        public KryptonButton() { Values = Content.For(this); }
        public ContentValues Values { get; }
    }

    public class KryptonCheckButton : CheckBox
    {
        public KryptonCheckButton()
        {
            Appearance = Appearance.Button;
            TextAlign = ContentAlignment.MiddleCenter;
            Values = Content.For(this);
        }

        public ContentValues Values { get; }
    }

    public class KryptonCheckBox : CheckBox
    {
        private LabelStyle labelStyle;

        public KryptonCheckBox()
        {
            AutoSize = true;
            Values = Content.For(this);
            // Designer code binds CheckState to bool properties; Mono does not convert between them.
            DataBindings.CollectionChanged += (s, e) =>
            {
                var b = e.Element as Binding;
                if (b == null || b.PropertyName != "CheckState") return;
                b.Format += (o, a) => { if (a.Value is bool) a.Value = (bool)a.Value ? CheckState.Checked : CheckState.Unchecked; };
                b.Parse += (o, a) => { if (a.Value is CheckState) a.Value = (CheckState)a.Value != CheckState.Unchecked; };
            };
        }

        public ContentValues Values { get; }

        public LabelStyle LabelStyle
        {
            get { return labelStyle; }
            set
            {
                labelStyle = value;
                Font = new Font(Font, value == LabelStyle.BoldControl ? FontStyle.Bold : FontStyle.Regular);
            }
        }
    }

    public class KryptonRadioButton : RadioButton
    {
        public KryptonRadioButton()
        {
            AutoSize = true;
            Values = Content.For(this);
        }

        public ContentValues Values { get; }
    }

    /// <summary>A button that drops its KryptonContextMenu below itself when clicked.</summary>
    public class KryptonDropButton : Button
    {
        public KryptonDropButton() { Values = Content.For(this); }

        public ContentValues Values { get; }
        public bool Splitter { get; set; } = true;
        public KryptonContextMenu KryptonContextMenu { get; set; }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            KryptonContextMenu?.Show(this, new Point(0, Height));
        }
    }

    /// <summary>A text box whose bindings are checked once it is shown: while a form is being built its binding sources are still initialising.</summary>
    public class KryptonTextBox : TextBox
    {
        private bool contextReached;

        public override BindingContext BindingContext
        {
            get { return IsHandleCreated ? base.BindingContext : null; }
            set { base.BindingContext = value; }
        }

        protected override void OnParentBindingContextChanged(EventArgs e)
        {
            contextReached = true;
            base.OnParentBindingContextChanged(e);
        }

        /// <summary>Checks the bindings again only where the parent's context already reached the box: before that, Mono's getter
        /// would store the context in the parents without telling their other children, so the step's own pass stopped there
        /// and a combo or date picker beside the box never bound (Step501's water source listed nothing, its dates stayed at now).</summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            if (contextReached) OnBindingContextChanged(EventArgs.Empty);
        }

        /// <summary>A control bound to the same binding source item as the box shows the value the box's write changed, as .NET's
        /// BindingSource tells them of a change of its current item (Mono's does not: Step501's m³ box kept 0 after 2 hm³ and wrote it
        /// back). Controls whose values the write left as they were keep what they show.</summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            var others = new List<Binding>();
            foreach (Binding binding in DataBindings)
                if (binding.DataSource is BindingSource && binding.BindingManagerBase != null)
                    foreach (Binding other in binding.BindingManagerBase.Bindings)
                        if (other.Control != this) others.Add(other);
            List<object> before = others.ConvertAll<object>(BoundValue);
            base.OnValidating(e);
            for (int i = 0; i < others.Count; i++)
                if (!Equals(before[i], BoundValue(others[i]))) others[i].ReadValue();
        }

        private static object BoundValue(Binding binding)
        {
            BindingManagerBase manager = binding.BindingManagerBase;
            if (manager == null || manager.Position < 0 || manager.Count == 0) return null;
            PropertyDescriptor property = TypeDescriptor.GetProperties(manager.Current).Find(binding.BindingMemberInfo.BindingField, true);
            return property == null ? null : property.GetValue(manager.Current);
        }
    }

    public class KryptonComboBox : ComboBox, ISupportInitialize
    {
        /// <summary>An empty selection reaches a bound SelectedItem as null, as on .NET (Mono hands it DBNull, which an object property
        /// refuses, so the combo failed its validation and kept the focus and the mouse of its dialog).</summary>
        public KryptonComboBox()
        {
            DataBindings.CollectionChanged += (s, e) =>
            {
                var binding = e.Element as Binding;
                if (binding != null && binding.PropertyName == "SelectedItem") binding.DataSourceNullValue = null;
                if (binding != null && binding.PropertyName == "Text") binding.Parse += ParseTextAsItem;
            };
        }

        /// <summary>A Text bound to an item or an enum (beside SelectedValue or SelectedItem) hands on the selected item: Mono turns no
        /// text into an item, nor text that names no enum value, so the combo failed its validation and held the focus of its dialog.
        /// An enum value's own name is left to Mono, listed or not. Typed text, which clears the selection, selects the item it names;
        /// other text gives way to the bound item again, as a failed parse leaves the value.</summary>
        private void ParseTextAsItem(object sender, ConvertEventArgs e)
        {
            if (!(e.Value is string) || e.DesiredType.IsInstanceOfType(e.Value) || e.DesiredType.IsValueType && !e.DesiredType.IsEnum) return;
            if (e.DesiredType.IsEnum && Enum.IsDefined(e.DesiredType, e.Value)) return;
            int index = FindStringExact((string)e.Value);
            if (index >= 0) SelectedIndex = index;
            else ((Binding)sender).ReadValue();
            e.Value = SelectedItem;
        }

        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>As .NET reads and sets it: with no ValueMember the value is the selected item (Mono's ListControl throws),
        /// and setting it selects nothing, as a failed binding does.</summary>
        public new object SelectedValue
        {
            get { return string.IsNullOrEmpty(ValueMember) ? SelectedItem : base.SelectedValue; }
            set { if (!string.IsNullOrEmpty(ValueMember)) base.SelectedValue = value; }
        }

        /// <summary>Takes the items of a data source whose list was replaced before showing them by the new member.</summary>
        protected override void OnDisplayMemberChanged(EventArgs e)
        {
            if (DataManager != null && Items.Count != DataManager.Count)
                SetItemsCore(DataManager.List);
            base.OnDisplayMemberChanged(e);
        }

        /// <summary>Selects the current item of a new list, as .NET does (Mono shows its text and selects nothing).</summary>
        protected override void SetItemsCore(System.Collections.IList value)
        {
            base.SetItemsCore(value);
            if (SelectedIndex < 0 && DataManager != null && DataManager.Position >= 0 && DataManager.Position < Items.Count)
                SelectedIndex = DataManager.Position;
        }
    }

    public class KryptonNumericUpDown : NumericUpDown
    {
        /// <summary>
        /// The typed text is taken before the field is validated (and its binding written). Mono's up-down keeps the
        /// ChangingText flag of a value set that left the text as it was (a bound 0 read back over the shown 0), so the
        /// first key typed afterwards does not count as the user's edit and, typed alone, was never parsed into Value.
        /// </summary>
        protected override void OnValidating(CancelEventArgs e)
        {
            ValidateEditText();
            base.OnValidating(e);
        }
    }

    public class KryptonDomainUpDown : DomainUpDown
    {
    }

    public class KryptonCheckedListBox : CheckedListBox
    {
    }

    /// <summary>Date picker; ValueNullable is DBNull while its check box is cleared.</summary>
    public class KryptonDateTimePicker : DateTimePicker
    {
        public DateTime CalendarTodayDate { get; set; } = DateTime.Today;

        public object ValueNullable
        {
            get { return !ShowCheckBox || Checked ? (object)Value : DBNull.Value; }
            set
            {
                if (value is DateTime)
                {
                    Value = (DateTime)value;
                    Checked = true;
                }
                else
                    Checked = false;
            }
        }
    }

    public class KryptonRichTextBox : RichTextBox
    {
        public KryptonRichTextBox()
        {
            StateNormal = new PaletteState();
            StateNormal.Changed = () => BorderStyle = StateNormal.Border.Draw == InheritBool.False ? BorderStyle.None : BorderStyle.FixedSingle;
        }

        public PaletteState StateNormal { get; }

        /// <summary>Takes the keyboard focus when clicked, as Krypton's box does (Mono's rich text box does not in an owned form).</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (!Focused) Focus();
            base.OnMouseDown(e);
        }
    }

    public class KryptonSeparator : Splitter, ISupportInitialize
    {
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class KryptonTreeView : TreeView
    {
        public PaletteBackStyle BackStyle { get; set; }
        public new PaletteBorderStyle BorderStyle { get; set; }
        public ButtonStyle ItemStyle { get; set; }
    }

    public class KryptonTreeNode : TreeNode
    {
        public KryptonTreeNode(string text) : base(text) { }
    }
}
