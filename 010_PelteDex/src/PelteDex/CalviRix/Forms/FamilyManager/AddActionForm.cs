using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace PelteDex.CalviRix.Forms.FamilyManager
{
    /// <summary>
    /// Asks which action to add to the Family Manager job and under which name. The list holds
    /// the values of the enum given to the constructor (ActionType or PostActionType); callers
    /// read ActionsListBox.SelectedItem and ActionName.Text after an OK.
    /// </summary>
    public class AddActionForm : XtraForm
    {
        public ListBox ActionsListBox;
        public TextEdit ActionName;
        private LabelControl nameLabel;
        private SimpleButton okButton;
        private SimpleButton cancelButton;

        public AddActionForm(Type actionEnumType)
        {
            InitializeComponent();

            foreach (var value in Enum.GetValues(actionEnumType))
                ActionsListBox.Items.Add(value);

            if (ActionsListBox.Items.Count > 0)
                ActionsListBox.SelectedIndex = 0;
        }

        /// <summary>
        /// The name follows the selected action until the user types a name of their own.
        /// </summary>
        private void ActionsListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            string previous = lastSuggestedName;
            lastSuggestedName = ActionsListBox.SelectedItem?.ToString() ?? string.Empty;
            if (string.IsNullOrEmpty(ActionName.Text) || ActionName.Text == previous)
                ActionName.Text = lastSuggestedName;
        }

        private string lastSuggestedName = string.Empty;

        private void InitializeComponent()
        {
            ActionsListBox = new ListBox();
            nameLabel = new LabelControl();
            ActionName = new TextEdit();
            okButton = new SimpleButton();
            cancelButton = new SimpleButton();
            SuspendLayout();

            ActionsListBox.Location = new Point(12, 12);
            ActionsListBox.Size = new Size(296, 160);
            ActionsListBox.Name = "ActionsListBox";
            ActionsListBox.SelectedIndexChanged += ActionsListBox_SelectedIndexChanged;
            ActionsListBox.DoubleClick += (s, e) => { if (ActionsListBox.SelectedItem != null) DialogResult = DialogResult.OK; };

            nameLabel.Location = new Point(12, 184);
            nameLabel.Name = "nameLabel";
            nameLabel.Text = "Name:";

            ActionName.Location = new Point(60, 181);
            ActionName.Size = new Size(248, 20);
            ActionName.Name = "ActionName";

            okButton.Location = new Point(152, 212);
            okButton.Size = new Size(75, 23);
            okButton.Name = "okButton";
            okButton.Text = "OK";
            okButton.DialogResult = DialogResult.OK;

            cancelButton.Location = new Point(233, 212);
            cancelButton.Size = new Size(75, 23);
            cancelButton.Name = "cancelButton";
            cancelButton.Text = "Cancel";
            cancelButton.DialogResult = DialogResult.Cancel;

            AcceptButton = okButton;
            CancelButton = cancelButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(320, 247);
            Controls.Add(ActionsListBox);
            Controls.Add(nameLabel);
            Controls.Add(ActionName);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "AddActionForm";
            Text = "Add action";
            ResumeLayout(false);
        }
    }
}
