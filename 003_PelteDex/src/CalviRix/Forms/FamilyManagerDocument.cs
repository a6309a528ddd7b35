/*
 * Holds a batch setup made of a list of actions, a list of post-actions and three file-type search
 * flags, and stores it as indented JSON with System.Text.Json. Save writes the whole object to a
 * path, and the static Load reads it back. Both catch every exception, show it in a DevExpress
 * message box and report failure as false or null instead of throwing. Actions and PostActions are
 * BindingLists, so bound controls follow their changes. AddAction and AddPostAction append a new
 * action named from the form's text, with an ID one above the list's current highest.
 */
using PelteDex.CalviRix.Forms.FamilyManager;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text.Json;
using DevExpress.XtraEditors;

namespace CalviRix.Forms
{
    public class FamilyManagerDocument
    {
        string _path = String.Empty;

        /// <summary>
        /// Both lists have public getters and setters, so the serializer writes them out and
        /// deserialization can replace them wholesale.
        /// </summary>
        BindingList<FamilyManagerActionBase> _actions = new BindingList<FamilyManagerActionBase>();

        BindingList<FamilyManagerActionBase> _postActions = new BindingList<FamilyManagerActionBase>();

        /// <summary>
        /// These flags start as true, so a new document, or loaded JSON that omits them, searches
        /// all three file kinds.
        /// </summary>
        bool _findRvtFiles = true;
        bool _findRfaFiles = true;
        bool _findRteFiles = true;

        public FamilyManagerDocument()
        {
        }

        public string Path
        {
            get { return _path; }
            set { _path = value; }
        }

        public BindingList<FamilyManagerActionBase> Actions
        {
            get { return _actions; }
            set { _actions = value; }
        }

        public BindingList<FamilyManagerActionBase> PostActions
        {
            get { return _postActions; }
            set { _postActions = value; }
        }

        public bool FindRvtFiles
        {
            get { return _findRvtFiles; }
            set { _findRvtFiles = value; }
        }

        public bool FindRfaFiles
        {
            get { return _findRfaFiles; }
            set { _findRfaFiles = value; }
        }

        public bool FindRteFiles
        {
            get { return _findRteFiles; }
            set { _findRteFiles = value; }
        }

        /// <summary>
        /// Serializes every public property, including Path, so the stored Path is whatever the
        /// document holds, not necessarily the path argument. Returns true on success and false
        /// after showing the error message.
        /// </summary>
        public bool Save(string path)
        {
            JsonSerializerOptions options = null;
            var json = string.Empty;
            try
            {
                options = new JsonSerializerOptions()
                {
                    WriteIndented = true,
                    PropertyNameCaseInsensitive = true
                };
                json = JsonSerializer.Serialize(this, options);
                File.WriteAllText(path, json);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show(ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null on any read or parse error after showing the message, so callers must check
        /// for null before using the result.
        /// </summary>
        public static FamilyManagerDocument Load(string path)
        {
            JsonSerializerOptions options = null;
            var json = string.Empty;
            var result = default(FamilyManagerDocument);
            try
            {
                json = File.ReadAllText(path);
                options = new JsonSerializerOptions()
                {
                    PropertyNameCaseInsensitive = true
                };
                // Deserialize also yields null without an exception when the file holds the JSON
                // literal null.
                result = JsonSerializer.Deserialize<FamilyManagerDocument>(json, options);
            }
            catch (Exception ex)
            {
                XtraMessageBox.Show("An error occurred while loading the file: " + ex.Message);
                result = null;
            }

            return result;
        }

        public void RefreshActions(List<FamilyManagerActionBase> newActions)
        {
            // Turning notifications off stops bound controls from redrawing on every Clear and
            // Add. The single ResetBindings at the end then tells them to reload once. The flag
            // must be restored first, or later edits would go unnoticed.
            Actions.RaiseListChangedEvents = false;
            Actions.Clear();
            foreach (var action in newActions)
            {
                Actions.Add(action);
            }

            Actions.RaiseListChangedEvents = true;
            Actions.ResetBindings();
        }

        public void AddAction(AddActionForm addActionForm, ActionType actionType)
        {
            // The ID is taken before the switch, so an unhandled actionType adds nothing.
            long id = GetActionId(Actions);
            switch (actionType)
            {
                case ActionType.Parameter:
                    Actions.Add(new ParameterAction(id) { Name = addActionForm.ActionName.Text });
                    break;
                case ActionType.SetHostParameterLabel:
                    Actions.Add(new SetHostParameterLabelAction(id) { Name = addActionForm.ActionName.Text });
                    break;
                case ActionType.SetHostParameterSymbol:
                    Actions.Add(new SetHostParameterSymbolAction(id) { Name = addActionForm.ActionName.Text });
                    break;
                case ActionType.Update:
                    Actions.Add(new UpdateAction(id) { Name = addActionForm.ActionName.Text });
                    break;
                case ActionType.LoadFamily:
                    Actions.Add(new LoadFamilyAction(id) { Name = addActionForm.ActionName.Text });
                    break;
                case ActionType.RemoveFamily:
                    Actions.Add(new RemoveFamilyAction(id) { Name = addActionForm.ActionName.Text });
                    break;
            }
        }

        public void AddPostAction(AddActionForm addActionForm, PostActionType postActionType)
        {
            long id = GetActionId(PostActions);
            switch (postActionType)
            {
                // Cleanup is the only handled value; any other PostActionType adds nothing.
                case PostActionType.Cleanup:
                    PostActions.Add(new CleanupFilesAction(id) { Name = addActionForm.ActionName.Text });
                    break;
            }
        }

        /// <summary>
        /// Example: IDs 1, 4 and 2 give 5, and an empty list gives 1. Gaps left by removed items
        /// are not reused, and a loaded list continues past its highest ID.
        /// </summary>
        private long GetActionId(BindingList<FamilyManagerActionBase> management)
        {
            return management.Count == 0 ? 1 : management.Max(u => u.ID) + 1;
        }
    }
}
