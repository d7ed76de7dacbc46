/*
 * Docked editor for one module input file, shown either as a property grid over a module object or
 * as a syntax-highlighted text editor, with only one of the two visible. The constructor picks the
 * mode, and Load reads the file and starts a watcher on it, so Load must run before SaveFile or
 * CloseWithoutSaving. The _textContentChanged flag records unsaved edits from either control and
 * drives the tab asterisk, the close prompt and failed-save detection. Writes by other programs
 * bring up a reload prompt, while SaveFile mutes the watcher around its own write.
 */
using CalviNor.Generic.UI.Controls;
using CalviNor.Models.Base;
using CalviNor.Utils;
using Common.Logging;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.TextEditor.Actions;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using CalviNor.Generic;

namespace MOHID.Studio.UI.ModuleProperties
{
    public partial class ModulePropertiesForm : DockContent
    {
        /// <summary>
        /// Raised with this form as sender whenever the editor's selection changes.
        /// </summary>
        public event EventHandler<EventArgs> SelectionChanged;

        /// <summary>
        /// Used only in property-grid mode, where SaveFile writes the grid object back to the file
        /// through it.
        /// </summary>
        private readonly INumericalModule _numericalmodule;
        /// <summary>
        /// Created in Load, and stays null if Load closes the form early.
        /// </summary>
        private FileSystemWatcher _fileWatcher;

        /// <summary>
        /// True only while a property object is set; it decides which control is visible and how
        /// SaveFile writes.
        /// </summary>
        private bool _isInPropertyEditorMode = false;
        /// <summary>
        /// True while text or grid edits are unsaved; cleared only by a successful load, reload or
        /// save.
        /// </summary>
        private bool _textContentChanged = false;
        /// <summary>
        /// Set while a reload prompt is open, so repeated change events do not stack further
        /// prompts.
        /// </summary>
        private bool _reloadPromptShown = false;

        public ModulePropertiesForm(string fileName, object obj, INumericalModule numericalmodule)
        {
            InitializeComponent();

            // SelectedObject is still null here, so the setter forces text mode. Grid mode is
            // turned on only after the object is assigned.
            IsPropertyGridEditor = false;
            this.Text = fileName;
            this.propertyGridControl1.SelectedObject = obj;
            _numericalmodule = numericalmodule;

            if (obj != null)
            {
                IsPropertyGridEditor = true;
            }

            LoadSyntaxHighLight();
        }

        private void LoadSyntaxHighLight()
        {
            // The highlighting manager is shared, so the provider for the program folder is added
            // only by the first form that finds MOHID2 missing.
            if (!HighlightingManager.Manager.HighlightingDefinitions.Contains("MOHID2"))
            {
                // Load the highlighting definitions from the application directory.
                string dir = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
                if (Directory.Exists(dir))
                {
                    FileSyntaxModeProvider fsmp = new FileSyntaxModeProvider(dir);
                    HighlightingManager.Manager.AddSyntaxModeFileProvider(fsmp);
                }
                HighlightingManager.Manager.ReloadSyntaxModes();                
            }
            if (HighlightingManager.Manager.HighlightingDefinitions.Contains("MOHID"))
            {
                HighlightingManager.Manager.HighlightingDefinitions.Remove("MOHID");
            }
 
            this.textEditorControl1.SetHighlighting("MOHID2");
        }

        private void ModulePropertiesForm_Load(object sender, EventArgs e)
        {
            // Text holds the full path passed to the constructor. An empty or missing file closes
            // the form, even in property-grid mode, before any watcher exists.
            if (this.Text != string.Empty && File.Exists(this.Text))
            {
                try
                {
                    this.textEditorControl1.LoadFile(this.Text, true, true);
                    // The change handler is attached later in this method, so loading cannot mark
                    // the text as changed.
                    _textContentChanged = false;
                    updateTabText();
                }
                catch (Exception)
                {
                    MessageBox.Show("Error loading file " + this.Text + "\nPlease, check if file is not open in any other editor.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Close here runs FormClosing while _fileWatcher is still null, which that
                    // handler checks for.
                    this.Close();
                    return;
                }
            }
            else
            {
                this.Close();
                return;
            }

            this.textEditorControl1.FileName = this.Text;
            this.ToolTipText = this.Text;
            this.textEditorControl1.Document.FoldingManager.FoldingStrategy = new RegionFoldingStrategy();
            // Computes the folding markers once for the freshly loaded text.
            this.textEditorControl1.Document.FoldingManager.UpdateFoldings(null, null);
            this.textEditorControl1.ActiveTextAreaControl.SelectionManager.SelectionChanged += SelectionManager_SelectionChanged;
            this.textEditorControl1.Document.DocumentChanged += Document_DocumentChanged;

            // Watches only this file, through its directory plus its name as the filter, and only
            // last-write changes. Any save by another program raises Changed, possibly more than
            // once per save.
            _fileWatcher = new FileSystemWatcher();
            _fileWatcher.Path = Path.GetDirectoryName(this.Text);
            _fileWatcher.Filter = Path.GetFileName(this.Text);
            _fileWatcher.NotifyFilter = NotifyFilters.LastWrite;
            _fileWatcher.EnableRaisingEvents = true;
            _fileWatcher.IncludeSubdirectories = false;
            _fileWatcher.Changed += fileWatcher_Changed;
        }

        /// <summary>
        /// Raised on a watcher thread and prompts on the UI thread, one prompt at a time. Only Yes
        /// reloads; No and Cancel keep the editor's current text.
        /// </summary>
        private void fileWatcher_Changed(object sender, FileSystemEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke((MethodInvoker)(() => fileWatcher_Changed(sender, e)));
                return;
            }
            // BeginInvoke can queue several calls, and MessageBox pumps messages, so queued calls
            // run while a prompt is open and end here.
            if (_reloadPromptShown) return;
            _reloadPromptShown = true;
            try
            {
                if (MessageBox.Show(string.Format(Properties.Resources.ModulePropertiesForm_fileWatcher_Changed_1, System.IO.Path.GetFileName(this.Text)),
                    Properties.Resources.ModulePropertiesForm_fileWatcher_Changed_File_changed,
                    MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation) == System.Windows.Forms.DialogResult.Yes)
                {
                    // Events are muted during the reload so that nothing raised meanwhile opens
                    // another prompt.
                    _fileWatcher.EnableRaisingEvents = false;
                    reloadTextEditor();
                    _fileWatcher.EnableRaisingEvents = true;
                }
            }
            finally
            {
                _reloadPromptShown = false;
            }
        }

        private void reloadTextEditor()
        {
            // Re-posts itself to the UI thread when called from elsewhere; in that case the load
            // happens after this call returns.
            if (this.textEditorControl1.InvokeRequired) this.textEditorControl1.BeginInvoke((MethodInvoker)reloadTextEditor);
            else
            {
                this.textEditorControl1.LoadFile(this.Text, true, true);
                // Cleared after LoadFile so the reloaded text counts as unmodified, even though
                // the document change handler is attached.
                _textContentChanged = false;
                updateTabText();
            }
        }

        private void SelectionManager_SelectionChanged(object sender, EventArgs e)
        {
            if (SelectionChanged != null) SelectionChanged(this, new EventArgs());
        }

        private void Document_DocumentChanged(object sender, DocumentEventArgs e)
        {
            // Any insert or removal, including comment toggling, marks the file as unsaved.
            _textContentChanged = true;
            updateTabText();
        }

        private void updateTabText()
        {
            // Also reached from watcher-thread paths, hence the marshal. Example: for a file named
            // run.dat the tab reads run.dat* with unsaved edits, and run.dat once they are saved.
            if (this.InvokeRequired)
                this.BeginInvoke((MethodInvoker)updateTabText);
            else
                if (_textContentChanged)
                    this.TabText = Path.GetFileName(this.textEditorControl1.FileName) + "*";
                else
                    this.TabText = Path.GetFileName(this.textEditorControl1.FileName);
        }

        public void CloseWithoutSaving()
        {
            if (this.InvokeRequired)
                this.BeginInvoke((MethodInvoker)CloseWithoutSaving);
            else
            {
                this.textEditorControl1.ActiveTextAreaControl.SelectionManager.SelectionChanged -= SelectionManager_SelectionChanged;
                this.textEditorControl1.Document.DocumentChanged -= Document_DocumentChanged;

                _fileWatcher.Changed -= fileWatcher_Changed;
                _fileWatcher.EnableRaisingEvents = false;
                _fileWatcher.Dispose();

                // FormClosing is detached first so Close skips the unsaved-changes prompt. For the
                // same reason, the unhooking that handler would do is done here instead.
                this.FormClosing -= ModulePropertiesForm_FormClosing;
                this.Close();
            }
        }

        public void SaveFile()
        {
            // Muted first so this form's own write does not bring up the reload prompt. Both
            // branches catch their errors, so the re-enable at the end is reached after a failed
            // save as well.
            _fileWatcher.EnableRaisingEvents = false;

            if (_isInPropertyEditorMode)
            {
                try
                {
                    // Writes the grid object to the form's path through the numerical module; the
                    // text editor's contents are not used in this mode.
                    _numericalmodule.WriteObjectToFile(PropertyEditorObject, FileName);
                    _textContentChanged = false;
                    updateTabText();
                }
                catch (Exception ex)
                {
                    MessageBoxHandler.ShowErrorMessage(Properties.Resources.ModulePropertiesForm_SaveFile_1 + ex.Message, Properties.Resources.ModulePropertiesForm_SaveFile_Error, ex);
                }
            }
            else
            {
                try
                {
                    this.textEditorControl1.SaveFile(this.textEditorControl1.FileName);

                    // Update last time file saved
                    EnterData ed = new EnterData(this.textEditorControl1.FileName, FileAccess.ReadWrite, false);
                    ed.Save();
                    ed.Dispose();
                    // Reset only after every step has succeeded, so after a failure the flag stays
                    // true and FormClosing keeps the form open.
                    _textContentChanged = false;
                    updateTabText();
                }
                catch (Exception ex)
                {
                    MessageBoxHandler.ShowErrorMessage(Properties.Resources.ModulePropertiesForm_SaveFile_1 + ex.Message, Properties.Resources.ModulePropertiesForm_SaveFile_Error, ex);
                }
            }

            _fileWatcher.EnableRaisingEvents = true;
        }

        public void CommentSelectedLines()
        {
            foreach (ISelection selection in this.textEditorControl1.ActiveTextAreaControl.SelectionManager.SelectionCollection)
            {
                for (int line = selection.StartPosition.Line; line <= selection.EndPosition.Line; line++)
                {
                    //check if end character is on first position of last row
                    if (line != selection.EndPosition.Line || (line == selection.EndPosition.Line && selection.EndPosition.Column > 0))
                    {
                        //get the offset of the start of the line
                        int offset = this.textEditorControl1.ActiveTextAreaControl.Document.PositionToOffset(new TextLocation(0, line));

                        this.textEditorControl1.Document.Insert(offset, "!");
                    }
                }
            }
        }

        public void UnCommentSelectedLines()
        {
            foreach (ISelection selection in this.textEditorControl1.ActiveTextAreaControl.SelectionManager.SelectionCollection)
            {
                // Unlike commenting, the last line is processed even when the selection ends at
                // column 0. Only a ! in the very first column is removed; one after leading spaces
                // stays.
                for (int line = selection.StartPosition.Line; line <= selection.EndPosition.Line; line++)
                {
                    int offset = this.textEditorControl1.ActiveTextAreaControl.Document.PositionToOffset(new TextLocation(0, line));

                    // Guards against reading past the end when the line is empty and is the last
                    // in the document, where the offset equals TextLength.
                    if (this.textEditorControl1.ActiveTextAreaControl.Document.TextLength > offset)
                        if (this.textEditorControl1.ActiveTextAreaControl.Document.GetCharAt(offset) == '!')
                            this.textEditorControl1.Document.Remove(offset, 1);
                }
            }
        }

        public void CutSelectedText()
        {
            // Runs the editor's own cut action on the active text area, so it acts on the current
            // selection just as the keyboard command does; copy and paste below work the same way.
            Cut action = new Cut();
            action.Execute(this.textEditorControl1.ActiveTextAreaControl.TextArea);
        }

        public void CopySelectedText()
        {
            Copy action = new Copy();
            action.Execute(this.textEditorControl1.ActiveTextAreaControl.TextArea);
        }

        public void PasteSelectedText()
        {
            Paste action = new Paste();
            action.Execute(this.textEditorControl1.ActiveTextAreaControl.TextArea);
        }

        /// <summary>
        /// Cancel keeps the form open, Yes saves and then closes (a failed save keeps it open), and
        /// No closes without saving.
        /// Errors while unhooking are logged, not shown, so closing still goes ahead.
        /// </summary>
        private void ModulePropertiesForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (_textContentChanged)
                {
                    DialogResult res = MessageBox.Show(Properties.Resources.ModulePropertiesForm_ModulePropertiesForm_FormClosing_1 + this.FileName, 
                        Properties.Resources.ModulePropertiesForm_ModulePropertiesForm_FormClosing_File_Changed,
                        MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);

                    if (res == System.Windows.Forms.DialogResult.Yes)
                    {
                        this.SaveFile();
                        // SaveFile shows its own error and leaves _textContentChanged set when it
                        // fails, which is how a failed save is detected here.
                        if (_textContentChanged)
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                    else if (res == System.Windows.Forms.DialogResult.Cancel)
                    {
                        e.Cancel = true;
                        return;
                    }
                }

                // Removing a handler that was never attached does nothing, so this also runs when
                // Load closed the form early.
                this.textEditorControl1.ActiveTextAreaControl.SelectionManager.SelectionChanged -= SelectionManager_SelectionChanged;
                this.textEditorControl1.Document.DocumentChanged -= Document_DocumentChanged;

                // Null when Load closed the form before creating the watcher.
                if (_fileWatcher != null)
                {
                    _fileWatcher.Changed -= fileWatcher_Changed;
                    _fileWatcher.EnableRaisingEvents = false;
                    _fileWatcher.Dispose();
                }
            }
            catch (Exception ex)
            {
                ILog Log = LogManager.GetLogger(typeof(ModulePropertiesForm));
                Log.Error("Error closing Module Properties Form", ex);
            }
        }

        private void ModulePropertiesForm_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void textEditorControl1_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+S saves, Ctrl+U undoes and Ctrl+Y redoes; other keys are left to the editor.
            if (e.Control && e.KeyCode == Keys.S)
            {
                SaveFile();
            }
            else if (e.Control && e.KeyCode == Keys.U)
            {
                this.textEditorControl1.Undo();
            }
            else if (e.Control && e.KeyCode == Keys.Y)
            {
                this.textEditorControl1.Redo();
            }
        }

        public void Undo()
        {
            this.textEditorControl1.Undo();
        }

        private void propertyGridControl1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Grid edits count as unsaved changes; the object is written only when SaveFile runs.
            _textContentChanged = true;
            updateTabText();
        }

        #region Properties

        public object PropertyEditorObject
        {
            get
            {
                return this.propertyGridControl1.SelectedObject;
            }
        }

        public bool IsPropertyGridEditor
        {
            get { return _isInPropertyEditorMode; }
            set
            {
                // Grid mode cannot be entered without a selected object, whatever value is
                // assigned. For example, setting true while the object is null still shows the
                // text editor.
                if (CanPropertyGridEditor)
                {
                    _isInPropertyEditorMode = value;
                }
                else
                {
                    _isInPropertyEditorMode = false;
                }

                if (_isInPropertyEditorMode)
                {
                    this.propertyGridControl1.Visible = true;
                    this.textEditorControl1.Visible = false;
                }
                else
                {
                    this.propertyGridControl1.Visible = false;
                    this.textEditorControl1.Visible = true;
                }
            }
        }

        public bool CanPropertyGridEditor
        {
            get { return PropertyEditorObject != null; }
        }

        public string FileName
        {
            // The form's Text is the full path given to the constructor, while TabText shows only
            // the file name.
            get { return this.Text; }
        }

        public bool FileChanged
        {
            get
            {
                return _textContentChanged;
            }
        }

        public bool HasSomeSelection
        {
            get
            {
                if (this.textEditorControl1.ActiveTextAreaControl.SelectionManager.HasSomethingSelected == true)
                    return true;
                else
                    return false;
            }
        }

        #endregion
    }
}
