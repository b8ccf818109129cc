namespace SiedlerSim.Controls
{
    public partial class ExtendedNumericUpDown : NumericUpDown
    {
        /// <summary>
        /// Set on entry so the first click after focus arrives selects the text again instead of
        /// placing the caret.
        /// </summary>
        private bool hasNudEntered;

        public ExtendedNumericUpDown()
        {
            InitializeComponent();
            // Mono raises Click only on the inner text box for a click on the text, not on the box itself.
            Controls.OfType<TextBox>().Single().Click += ExtendedNumericUpDown_Click;
        }

        protected override void UpdateEditText()
        {
            base.UpdateEditText();
            // Mono leaves ChangingText set when the new text equals the old one, so the user's
            // first typed character would be taken for the program's own change and never used.
            ChangingText = false;
        }

        private void ExtendedNumericUpDown_Leave(object sender, EventArgs e)
        {
            // An emptied field falls back to Minimum, and the text is rewritten so the box shows
            // the number rather than staying blank.
            if (String.IsNullOrEmpty(this.Text))
            {
                this.Value = this.Minimum;
                this.Text = this.Value.ToString();
            }
        }

        private void ExtendedNumericUpDown_Enter(object sender, EventArgs e)
        {
            Select(0, Text.Length);
            hasNudEntered = true;
        }

        private void ExtendedNumericUpDown_Click(object sender, EventArgs e)
        {
            if (hasNudEntered)
            {
                Select(0, Text.Length);
                hasNudEntered = false;
            }
        }
    }
}
