// ViewScheduleSelectForm: the schedule picker of AxisCameraInstallationReportCommand. The user picks one of the given schedules in SelectedViewSchedule (its EditValue is the chosen ViewSchedule; the
// first is chosen to begin with) and closes the form with OK or Cancel.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using DevExpress.XtraEditors;

namespace PelteDex.PridaDor.Forms
{
    public class ViewScheduleSelectForm : XtraForm
    {
        public LookUpEdit SelectedViewSchedule;
        private readonly LabelControl label;
        private readonly SimpleButton btnOK;
        private readonly SimpleButton btnCancel;

        public ViewScheduleSelectForm(BindingList<ViewSchedule> viewSchedules)
        {
            label = new LabelControl { Text = "Camera schedule:", Location = new Point(12, 15), AutoSize = true };
            SelectedViewSchedule = new LookUpEdit { Location = new Point(120, 12), Width = 260 };
            SelectedViewSchedule.Properties.DataSource = viewSchedules;
            SelectedViewSchedule.Properties.DisplayMember = "Name";
            SelectedViewSchedule.Properties.NullText = string.Empty;
            if (viewSchedules.Count > 0) SelectedViewSchedule.EditValue = viewSchedules[0];
            btnOK = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(224, 48), Width = 75 };
            btnCancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(305, 48), Width = 75 };
            Text = "Axis Camera Installation Report";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            ClientSize = new Size(392, 84);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            Controls.AddRange(new Control[] { label, SelectedViewSchedule, btnOK, btnCancel });
        }
    }
}
