// Stand-in for the TSWizards wizard framework: BaseWizard is a form that shows one named step at a
// time in its step panel; Next runs the step's OnNext (which moves to its NextStep), Back moves to
// its PreviousStep, Finish (Next on a step marked IsFinished) runs OnFinish, which closes the wizard
// with OK, and Cancel closes it after asking. Each step is told the direction it was shown from.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;

namespace TSWizards
{
    /// <summary>How the wizard may be closed: always, or (besides Cancel) only by finishing it.</summary>
    public enum AllowClose { Always, OnlyNext }

    public class ShowStepEventArgs : EventArgs
    {
        public ShowStepEventArgs(BaseWizard.StepDirection direction)
        {
            Direction = direction;
        }

        public BaseWizard.StepDirection Direction { get; }
    }

    /// <summary>A page of a wizard, with a side bar image at its left.</summary>
    public class BaseStep : UserControl
    {
        protected Label Description = new Label { AutoSize = false, Dock = DockStyle.Top, Height = 40 };
        internal readonly PictureBox SideBar = new PictureBox { Dock = DockStyle.Left, Width = 164, SizeMode = PictureBoxSizeMode.CenterImage, BackgroundImageLayout = ImageLayout.Stretch, Visible = false };

        public BaseStep()
        {
            // Its own colour: a step doesn't take the wizard's step panel colour.
            BackColor = SystemColors.Control;
            Controls.Add(Description);
            Controls.Add(SideBar);
        }

        public string NextStep { get; set; }
        public string PreviousStep { get; set; }
        public bool IsFinished { get; set; }
        public Image Logo { get; set; }
        public BaseWizard Wizard { get; internal set; }

        public Image SideBarImage
        {
            get { return SideBar.BackgroundImage; }
            set { SideBar.BackgroundImage = value; ShowSideBar(); }
        }

        internal void ShowSideBar()
        {
            SideBar.Visible = SideBar.Image != null || SideBar.BackgroundImage != null;
        }

        /// <summary>
        /// Docks the side bar, then the description, first (at the step's left and top edges) whatever order the step's
        /// designer left them in: Step3 brings its description to the front after its panels, so it was docked last, over
        /// the top of the map's Fill panel (its "Map" header and half its toolbar).
        /// </summary>
        internal void DockEdgesFirst()
        {
            Controls.SetChildIndex(Description, Controls.Count - 1);
            Controls.SetChildIndex(SideBar, Controls.Count - 1);
        }

        protected internal virtual void OnShowStep(ShowStepEventArgs e)
        {
        }

        protected internal virtual void OnNext()
        {
            Wizard.MoveTo(NextStep, BaseWizard.StepDirection.Forward);
        }

        protected internal virtual void OnPrevious()
        {
            Wizard.MoveTo(PreviousStep, BaseWizard.StepDirection.Back);
        }

        protected internal virtual void OnFinish()
        {
            Wizard.Finish();
        }
    }

    /// <summary>A welcome page: a side bar image with a logo on it, and no wizard top bar.</summary>
    public class BaseExteriorStep : BaseStep
    {
        public Image SideBarLogo { get { return SideBar.Image; } set { SideBar.Image = value; ShowSideBar(); } }
    }

    public class BaseWizard : Form
    {
        /// <summary>Forward, Next and Previous (shown from its previous step) mean the step is shown going forward; Back, going back.</summary>
        public enum StepDirection { Forward, Next = Forward, Previous = Forward, Back }

        private readonly Dictionary<string, BaseStep> steps = new Dictionary<string, BaseStep>();
        private readonly PictureBox logoBox = new PictureBox { Dock = DockStyle.Right, Width = 64, SizeMode = PictureBoxSizeMode.Zoom };
        private BaseStep current;
        private bool closing;
        protected Panel wizardTop = new Panel { Dock = DockStyle.Top, Height = 64, BackColor = Color.White };
        protected Panel panelStep = new Panel { Dock = DockStyle.Fill };
        protected KryptonButton cancel = new KryptonButton { Text = "Cancel" };
        protected KryptonButton back = new KryptonButton { Text = "< Back" };
        protected KryptonButton next = new KryptonButton { Text = "Next >" };

        public BaseWizard()
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.AddRange(new Control[] { cancel, next, back });
            wizardTop.Controls.Add(logoBox);
            Controls.Add(panelStep);
            Controls.Add(buttons);
            Controls.Add(wizardTop);
            next.Click += (s, e) =>
            {
                if (current?.IsFinished == true)
                    current.OnFinish();
                else
                    current?.OnNext();
            };
            back.Click += (s, e) => current?.OnPrevious();
            cancel.Click += (s, e) =>
            {
                if (string.IsNullOrEmpty(AskExitMessage) || MessageBox.Show(AskMessage, AskExitMessage, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    Close(DialogResult.Cancel);
            };
        }

        public event EventHandler LoadSteps;

        public AllowClose AllowClose { get; set; }
        public string FirstStepName { get; set; }
        public Image Logo { get; set; }
        public Image SideBarLogo { get; set; }
        public string NextString { get; set; } = "Next >";
        public string FinishString { get; set; } = "Finish";
        public string AskExitMessage { get; set; }
        public string AskMessage { get; set; }
        public bool NextEnabled { get { return next.Enabled; } set { next.Enabled = value; } }
        public bool BackEnabled { get { return back.Enabled; } set { back.Enabled = value; } }
        public bool CancelEnabled { get { return cancel.Enabled; } set { cancel.Enabled = value; } }

        public void AddStep(string name, BaseStep step)
        {
            step.Wizard = this;
            steps[name] = step;
        }

        public BaseStep GetStep(string name)
        {
            BaseStep step;
            return name != null && steps.TryGetValue(name, out step) ? step : null;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            LoadSteps?.Invoke(this, e);
            MoveTo(FirstStepName, StepDirection.Forward);
        }

        /// <summary>Shows the named step; an unknown name keeps the current one.</summary>
        internal void MoveTo(string name, StepDirection direction)
        {
            BaseStep step = GetStep(name);
            if (step == null)
                return;
            panelStep.Controls.Clear();
            step.Dock = DockStyle.Fill;
            step.DockEdgesFirst();
            // The step takes the wizard's binding context before it is shown: Mono tells a page added to a shown form nothing once
            // one of its controls read the context while being created (Step401's crop and method combos listed nothing).
            step.BindingContext = BindingContext;
            panelStep.Controls.Add(step);
            current = step;
            var exterior = step as BaseExteriorStep;
            if (exterior != null && exterior.SideBarLogo == null)
                exterior.SideBarLogo = SideBarLogo;
            wizardTop.Visible = exterior == null;
            logoBox.Image = step.Logo ?? Logo;
            back.Enabled = GetStep(step.PreviousStep) != null;
            next.Text = step.IsFinished ? FinishString : NextString;
            step.OnShowStep(new ShowStepEventArgs(direction));
        }

        internal void Finish()
        {
            Close(DialogResult.OK);
        }

        private void Close(DialogResult result)
        {
            closing = true;
            DialogResult = result;
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!closing && AllowClose == AllowClose.OnlyNext && e.CloseReason == CloseReason.UserClosing)
                e.Cancel = true;
            base.OnFormClosing(e);
        }
    }
}
