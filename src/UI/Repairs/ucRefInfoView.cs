/*
 * Shows one reference entry: the constructor replaces the designer's sample texts with the given
 * topic, temperature, time and comment.
 */
using Syncfusion.Windows.Forms.Tools;
using System.Windows.Forms;

namespace EigenbelegToolAlpha.UI.Repairs
{
        public partial class ucRefInfoView : UserControl
    {
        public ucRefInfoView(string topic, int temp, int time, string comment)
        {
            InitializeComponent();
            lblTopic.Text = topic;
            lblTemp.Text = temp.ToString();
            lblTime.Text = time.ToString();
            tbxComment.Text = comment;
        }
    }
}
