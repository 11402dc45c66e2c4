using System.Windows.Forms;

namespace ER825Normalisation
{
    /// <summary>
    /// Shows that the ER825 is zeroing, until the last channel's new offset has come.
    /// </summary>
    public partial class ZeroingProgress : Form
    {
        /// <summary>
        /// Create the dialog.
        /// </summary>
        /// <param name="ch">Channel being zeroed, zero based, or -1 for all.</param>
        public ZeroingProgress(int ch)
        {
            InitializeComponent();
            lblZeroing.Text = ch == -1 ? "Zeroing all channels..." : "Zeroing channel " + (ch + 1) + "...";
        }

        /// <summary>
        /// A channel's new offset has come.
        /// </summary>
        /// <param name="ch">Channel, zero based.</param>
        public void Progress(int ch)
        {
            lblProgress.Text = "Channel " + (ch + 1) + " zeroed";
        }

        /// <summary>
        /// Zeroing is finished: close the dialog with OK.
        /// </summary>
        public void Done()
        {
            DialogResult = DialogResult.OK;
        }
    }
}
