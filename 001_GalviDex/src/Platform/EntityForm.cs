/*
 * Base master-data window that shows one database entity at a time, binds it to controls, and
 * saves, creates, copies, deletes and prints it from header buttons. Subclasses supply
 * GetEntityInstance and the binding hooks. LoadData fills an entity and assigns CurrentEntity,
 * whose setter raises CurrentEntityChanged; RefreshData then unbinds, rebinds and enables the
 * controls. Records are picked through search forms and entity selectors whose events are
 * subscribed here. Before each switch the shown record is saved, and the shared lastSaveFailed
 * flag stops the switch when that save showed an error.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

using GalviDex.Base;
using GalviDex.Base.UI.Forms;
using GalviDex.Base.UI.Search;

using LogDestination = GalviDex.Base.LogDestination;
using LogManager = GalviDex.Base.LogManager;
using Logger = GalviDex.Base.Logger;
using UIConstants = GalviDex.Shared.UIConstants;
using WTEntities = GalviDex.Platform.WTEntities;


namespace GalviDex.Platform
{
    public class WTEntityForm : WTMasterDataForm, IEntityBrowser
    {
        private static readonly Logger log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType,
                                                   LogDestination.None,
                                                   "%date %exacttime [%pid-%thread] %level %class - %message",
                                                   null);

        /// <summary>
        /// Shared by every entity form through the GetInstance accessor.
        /// </summary>
        protected static readonly AppUserSelections AppUserSel = AppUserSelections.GetInstance();
        private static WTEntities.AppUserRight TPCRight;
        /// <summary>
        /// Backing field of CurrentEntity. Assign through the property so that CurrentEntityChanged
        /// is raised.
        /// </summary>
        private WTDataBound _CurrentEntity;
        private bool lastSaveFailed; // set when the last SaveData showed a database error

        /// <summary>
        /// Flag for Note read-only mode, default is false
        /// </summary>
        protected bool NoteReadOnly;

        /// <summary>
        /// The selector window that last drove navigation; the SWin header button brings it forward
        /// again. It stays null when the selector is not a Form.
        /// </summary>
        private Form LastUsedEntitySelectorForm = null;

        /// <summary>
        /// Current entity selector, if any
        /// </summary>
        private IEntitySelector _currentEntitySelector;

        /// <summary>
        /// Fetched on each access. Supplies the technical message texts, by number with an English
        /// fallback.
        /// </summary>
        protected static WTLanguage WTTechLang
        {
            get { return WTLanguage.GetInstance("WTT", false); }
        }

        /// <summary>
        /// Current entity loaded in UI
        /// </summary>
        public virtual WTDataBound CurrentEntity
        {
            get
            { return _CurrentEntity; }
            set
            {
                // Assigning the instance that is already current raises nothing. For example,
                // setting null at construction, while the field is still null, fires no event.
                if (!ReferenceEquals(value, _CurrentEntity))
                {
                    _CurrentEntity = value;
                    OnCurrentEntityChanged(new WTDataBoundEventArgs(_CurrentEntity));
                }
            }
        }

        /// <summary>
        /// Read from InitializeInstance during the base constructor, so an override runs before the
        /// subclass constructor body. It must not rely on state set there.
        /// </summary>
        protected virtual bool isNCForm
        {
            get { return false; }
        }

        /// <summary>
        /// Zero skips the confirmation question for copy, create or delete. For copy, a nonzero
        /// MsgCopy is also the message number; delete and create always show messages 7 and 2.
        /// </summary>
        public int MsgCopy = 4, MsgCreate = 2, MsgDelete = 7;

        /// <summary>
        /// Search windows opened from this form; CloseAllSearchForms closes them and clears the
        /// list.
        /// </summary>
        protected List<WTSearchForm> searchForms = new List<WTSearchForm>();

        protected WTEntityForm()
        {
            this.HideOnClose = true;
            this.InitializeInstance();
        }

        /// <summary>
        /// Inserts first and only then makes the entity current and rebinds. On failure the error
        /// is logged, message 3 is shown, and the previously shown entity remains current.
        /// </summary>
        protected virtual void AddNewEntity(WTDataBound newEntity)
        {
            if (newEntity == null)
                return;

            try
            {
                newEntity.DBInsert();
                CurrentEntity = newEntity;
                RefreshData();
            }
            catch (Exception e)
            {
                log.Error("An error while adding a new record has occured", e);
                ShowErrorMessageBox(WTTechLang.GetMsgSafe(3, "An error while adding a new record has occured"));
            }
        }

        protected virtual void BindCombos()
        {
        }

        protected virtual void BindData()
        {
            log.Debug(">>>>>>>>>>>>> Binding data controls");
            // Combos are prepared before BindControls binds the entity's values to the controls.
            BindCombos();
            WTForms.BindControls(CurrentEntity, BindingFormats);
        }

        /// <summary>
        /// Разместить экземпляр окна поиска в общем списке окон поиска, подписаться на его события
        /// и показать его поверх остальных окон
        /// </summary>
        protected WTSearchForm CallSearchForm(WTSearchForm f)
        {
            // The Contains check keeps a form from being listed twice when it is shown again.
            if (!searchForms.Contains(f))
                searchForms.Add(f);

            // Handlers are removed before being added, so repeated calls for the same form leave
            // one subscription each. Removing a handler that is not attached does nothing.
            f.DataChanged -= new EventHandler<SearchValueEventArgs<Object>>(this.SearchDataChanged);
            f.Hidden -= new EventHandler(this.SearchForm_Hidden);

            f.DataChanged += new EventHandler<SearchValueEventArgs<Object>>(this.SearchDataChanged);
            f.Hidden += new EventHandler(this.SearchForm_Hidden);

            f.ShowAndBringToFront();
            f.Activate();
            return f;
        }

        protected virtual bool CheckBeforeDelete(string tableName, string lookupValueFieldName, long lookupValue
           , string displayedValueFieldName
           , int WTLangNonDeleteRefMsgNr, int WTLangFieldMsgNr
           )
        {
            // Uses this form's WTLang for the messages and delegates to the static overload.
            return CheckBeforeDelete(tableName, lookupValueFieldName, lookupValue
                 , displayedValueFieldName
                 , WTLang, WTLangNonDeleteRefMsgNr, WTLangFieldMsgNr
                 );
        }

        public static bool CheckBeforeDelete(string tableName, string lookupValueFieldName, long lookupValue
            , string displayedValueFieldName
            , WTLanguage WTL, int WTLangNonDeleteRefMsgNr, int WTLangFieldMsgNr)
        {
            List<string> refList = WTDataProvider.GetDefaultInstance().ListOfReferences(tableName, lookupValueFieldName, lookupValue, displayedValueFieldName);
            // No references means deletion may go ahead. Otherwise the method returns false,
            // whether or not the user chooses to see the list.
            if (refList.Count == 0)
                return true;
            else
            {
                // The "$" in the message is replaced by the field message text for the table, with
                // the table name as fallback.
                if (WTForms.ShowInfoOKCancelMessageBox(WTL.GetMsgSafe(WTLangNonDeleteRefMsgNr, "Current entity refers to some related data records ($),\nso the operation is being cancelled.\nContinue with displaying these records info?").Replace("$", WTL.GetMsgSafe(WTLangFieldMsgNr, tableName))) == DialogResult.OK)
                {
                    // With 25 references, "..." is inserted at index 20 (count 26). "Total:" is
                    // then built from 26 - 1 = 25 and inserted at index 21, and GetRange keeps 20
                    // names, "..." and "Total:25".
                    if (refList.Count > 20)
                    {
                        refList.Insert(20, "...");
                        refList.Insert(21, WTTechLang.GetMsgSafe(33, "Total:") + (refList.Count - 1));
                        refList = refList.GetRange(0, 22);
                    }
                    WTForms.ShowInfoMessageBox(displayedValueFieldName + ":\n" + String.Join("\n", refList.ToArray()));
                }
                return false;
            }
        }

        protected virtual bool CloseCanExecute()
        {
            return true;
        }

        protected virtual void CloseExecuted()
        {
            // Routes to Form.Close, which raises FormClosing; a user close is turned into a hide
            // there.
            wtMasterDataHeader_CloseButtonClick(null, null);
        }

        protected virtual bool CopyCanExecute()
        {
            return true;
        }

        protected virtual WTDataBound GetEntityInstance()
        {
            return this.GetEntityInstance(0);
        }

        /// <summary>
        /// This base version always throws, so every subclass that loads, copies or creates records
        /// must override it. The parameterless overload passes id 0.
        /// </summary>
        protected virtual WTDataBound GetEntityInstance(int id)
        {
            throw new WTEntities.WTEntityException("Method is not implemented yet");
        }

        /// <summary>
        /// Создает копию выбранного экземпляра сущности и добавляет ее в базу данных
        /// </summary>
        protected virtual void CopyData()
        {
            // Builds a fresh instance, copies the shown entity into it, then inserts it through
            // AddNewEntity, which makes the copy current.
            WTDataBound newEntity = GetEntityInstance();
            newEntity.CopyFrom(CurrentEntity, false, false, false);
            AddNewEntity(newEntity);
        }

        protected virtual void CopyExecuted()
        {
            wtMasterDataHeader_CopyButtonClick(null, null);
        }

        public event EventHandler<WTDataBoundEventArgs> CurrentEntityChanged;
        protected virtual void CurrentEntityChangedProc(WTDataBound currentEntity)
        {
            // Only the null case rebinds here, to clear and disable the controls. Non-null
            // entities are rebound by LoadData and AddNewEntity, which call RefreshData
            // themselves.
            if (currentEntity == null)
            {
                RefreshData();
            }
        }

        protected override void DebugProc()
        {
        }

        protected virtual void DeleteData()
        {
            // Clearing CurrentEntity afterwards raises the change event, which refreshes the now
            // empty form.
            CurrentEntity.DBDelete();
            CurrentEntity = null;
        }

        protected virtual void DeleteExecuted()
        {
            HandleDeleteButtonClick();
        }

        protected virtual bool DeletetCanExecute()
        {
            return true;
        }

        /// <summary>
        /// Displays current presence or content absense state of its Note mages 
        /// adjacent to specified control, by set/unset BackgroudColor property
        /// </summary>
        /// <param name="presented"></param>
        /// <param name="noteControl"></param>
        protected virtual void DisplayNotePresence(bool presented, Control noteControl)
        {
            // Colors the note control when the note has text, and makes it transparent when it has
            // none.
            noteControl.BackColor = presented ? UIConstants.Colors.Forms.NotEmptyContentColor : Color.Transparent;
        }

        /// <summary>
        /// Execute new Note text input for specified entity by using NoteEditor UI dialog with TextBox control
        /// </summary>
        /// <param name="NoteEntity">Entity inherited from NoteBase abstract parent class, for example NoteJob</param>
        /// <param name="Parent">Parent control </param>
        protected void EditNote(WTEntities.NoteBase NoteEntity, Control Parent)
        {
            // Keep the Nr of the NoteEntity while filling its data
            long NoteNr = NoteEntity.Nr;
            NoteEntity.FillData(true);
            NoteEntity.Nr = NoteNr;
            Controls.NoteEditorPopup NoteEditor = new Controls.NoteEditorPopup(NoteEntity.NoteText, Parent);
            NoteEditor.ReadOnly = NoteReadOnly;
            // Runs when the popup closes. A CheckBox parent is unchecked, and the control's color
            // is updated even when the text did not change.
            NoteEditor.Popup.DropDownClosed += (s, e) =>
            {
                if (Parent is CheckBox)
                {
                    (Parent as CheckBox).Checked = false;
                }
                if (NoteEditor.NoteTextChanged)
                {
                    // 1. If NoteText was not changed, then do nothing;
                    // 2. If NoteText became empty, and there exists a record in DB,
                    //    THEN delete it from DB
                    // 3. OTHERWISE update the record in DB with new NoteText or insert a new one

                    NoteEntity.NoteText = NoteEditor.NoteText;
                    if (String.IsNullOrEmpty(NoteEntity.NoteText) && NoteEntity.Exists(false))
                        NoteEntity.DBDelete();
                    else
                        NoteEntity.DBUpdateOrInsert();
                }
                DisplayNotePresence(!String.IsNullOrEmpty(NoteEntity.NoteText), Parent);
            };
            NoteEditor.Popup.Show();
        }

        protected void CloseAllSearchForms()
        {
            // Already closed or disposing forms are skipped. The list is emptied afterwards in
            // every case.
            for (var i = 0; i < searchForms.Count; i++)
            {
                var f = searchForms[i];
                if (f != null && !f.Disposing && !f.IsDisposed)
                    f.Close();
            }
            searchForms.Clear();
        }

        public virtual void SearchDataChanged(Object sender, SearchValueEventArgs<Object> e)
        {
            // The current record is saved before switching, so its edits are not lost when the
            // search picks another record. When the save fails, the record stays shown.
            SaveCurrentEntity();
            // When the save failed, the failing record stays shown and the picked id is not
            // loaded. A record that no longer exists surfaces as WTRecordNotFoundException from
            // SaveData instead.
            if (lastSaveFailed)
                return;
            LoadData(e.ValueAsInt);
            // останется окно, у которрого вызвали дочернее
            this.BringToFront();
        }

        protected void DataCurrentItemChanged(object sender, SearchValueEventArgs<Object> e)
        {
            // The sender is remembered even when the save below fails.
            LastUsedEntitySelectorForm = sender as Form;

            SaveCurrentEntity();
            if (lastSaveFailed)
                return;
            LoadData(e.ValueAsInt);
            // останется окно, у которрого вызвали дочернее
            this.BringToFront();
        }

        private void wtMasterDataFooter_SWinButtonClick(object sender, EventArgs e)
        {
            if (LastUsedEntitySelectorForm != null)
            {
                LastUsedEntitySelectorForm.Focus();
                LastUsedEntitySelectorForm.BringToFront();
            }
        }

        private void SearchForm_Hidden(object sender, EventArgs e)
        {
            // A search form that hides itself leaves browse mode, which drops its handlers and
            // removes it from searchForms.
            ExitEntityBrowseMode(sender as IEntitySelector);
        }

        /// <summary>
        /// Save current entity before form closing, and also notify subordinated search forms
        /// of form closing, if need them to be closed too
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void WTEntityForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The record is saved on every close. A user close is cancelled and the window hidden
            // with its search forms closed, while other close reasons let the form close.
            SaveCurrentEntity();
            if (CloseReason.UserClosing == e.CloseReason)
            {
                e.Cancel = true;
                CloseAllSearchForms();
                this.Hide();
            }
        }

        private void wtMasterDataFooter_NextButtonClick(object sender, EventArgs e)
        {
            HandleNextItem();
        }

        private void wtMasterDataFooter_PrevButtonClick(object sender, EventArgs e)
        {
            HandlePrevItem();
        }

        public IEntitySelector CurrentEntitySelector
        {
            set
            {
                _currentEntitySelector = value;
                // Prev and next controls are shown only while a selector is set.
                ViewPrevNextControls(CurrentEntitySelector != null);
            }
            get { return _currentEntitySelector; }
        }

        public void ExitEntityBrowseMode(IEntitySelector entitySelector)
        {
            entitySelector.CurrentItemChanged -= DataCurrentItemChanged;
            entitySelector.Hidden -= SearchForm_Hidden;

            // The current selector is cleared only when it is the one leaving, since another
            // selector may already have taken over.
            if (ReferenceEquals(CurrentEntitySelector, entitySelector))
                CurrentEntitySelector = null;

            if (entitySelector is WTSearchForm)
            {
                var entitySelectorAsForm = (WTSearchForm)entitySelector;
                if (searchForms.Contains(entitySelectorAsForm))
                    searchForms.Remove(entitySelectorAsForm);
            }
        }

        public void EnterEntityBrowseMode(IEntitySelector entitySelector)
        {
            LastUsedEntitySelectorForm = entitySelector as Form;

            if (entitySelector is WTSearchForm)
            {
                var entitySelectorAsForm = (WTSearchForm)entitySelector;
                if (!searchForms.Contains(entitySelectorAsForm))
                    searchForms.Add(entitySelectorAsForm);
            }
            // Same remove-then-add pattern as CallSearchForm, so entering browse mode twice keeps
            // a single subscription.
            entitySelector.CurrentItemChanged -= DataCurrentItemChanged;
            entitySelector.Hidden -= SearchForm_Hidden;

            entitySelector.CurrentItemChanged += DataCurrentItemChanged;
            entitySelector.Hidden += SearchForm_Hidden;

            CurrentEntitySelector = entitySelector;
            this.BringToFront();
        }

        protected void HandleNextItem()
        {
            // Navigation is done by the selector; with no selector set, nothing happens.
            if (CurrentEntitySelector != null)
                CurrentEntitySelector.GoNext();
        }

        protected void HandlePrevItem()
        {
            if (CurrentEntitySelector != null)
                CurrentEntitySelector.GoPrev();
        }

        private void InitializeComponent()
        {
            this.wtMasterDataHeader.SuspendLayout();
            this.SuspendLayout();
            this.rbpDataset.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbpDataset.Size = new System.Drawing.Size(127, 85);

            this.rbpNavigation.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.rbpNavigation.Size = new System.Drawing.Size(75, 85);
            //
            // HelpButton
            //
            this.Titlebar.Help = true;
            //
            // WTEntityForm
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(647, 465);
            this.Name = "WTEntityForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.WTEntityForm_FormClosing);
            this.wtMasterDataHeader.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private void InitializeInstance()
        {
            InitializeComponent();

            this.Titlebar.Print = true;
            this.CurrentEntity = null;

            this.wtMasterDataHeader.SaveButtonClick += (_, __) => HandleSaveButtonClick();
            this.wtMasterDataHeader.NewButtonClick += (_, __) => HandleNewButtonClick();
            this.wtMasterDataHeader.CopyButtonClick += wtMasterDataHeader_CopyButtonClick;
            this.wtMasterDataHeader.DeleteButtonClick += (_, __) => HandleDeleteButtonClick();
            this.wtMasterDataHeader.RCStatusButtonClick += wtMasterDataHeader_RCStatusButtonClick;

            CurrentEntityChanged += WTEntityForm_CurrentEntityChanged;

            // The license event in use depends on isNCForm. Handlers run through SafeInvoke, and
            // LicenseChanged then only re-enables controls on a form that is not disposed.
            if (!this.isNCForm)
                WTLicense.WTLicenseChanged += (Lic) => this.SafeInvoke<WTEntityForm>((d) => d.LicenseChanged(Lic));
            else
                WTLicense.NCLicenseChanged += (Lic) => this.SafeInvoke<WTEntityForm>((d) => d.LicenseChanged(Lic));

            wtMasterDataHeader.PrevButtonClick += wtMasterDataFooter_PrevButtonClick;
            wtMasterDataHeader.NextButtonClick += wtMasterDataFooter_NextButtonClick;
            wtMasterDataHeader.SWinButtonClick += wtMasterDataFooter_SWinButtonClick;

            this.Text = "WTEntityForm";
        }

        private void LicenseChanged(WTKeyLicense newLicenseStatus)
        {
            // Disposed check is required for CAD NC module as long as they are too many WTEntityForm instances are can be creates
            if (!this.IsDisposed)
                EnableControls(CurrentEntity != null);
        }

        /// <summary>
        /// From IEntityBrowser
        /// </summary>
        public void LoadBrowseData(object entityId)
        {
            base.Show();
            // entityId must be a boxed int; unboxing another numeric type throws
            // InvalidCastException.
            LoadData((int)entityId);
            this.BringToFront();
            Activate();
        }

        public virtual void LoadData(int id)
        {
            // A record that is not found clears the form.
            LoadData(id, true);
        }

        /// <summary>
        /// Загрузить выбранный экземпляра сущности по его id
        /// </summary>
        /// <param name="id">Идентификатор сущности</param>
        protected virtual void LoadData(int id, bool unloadEntityIfNotFound)
        {
            WTDataBound entity = GetEntityInstance(id);

            try
            {
                entity.FillData(false);
                CurrentEntity = entity;
            }
            catch (WTDataBoundException e)
            {
                // A missing record either clears the form or, with unloadEntityIfNotFound false,
                // leaves the previous entity shown. Any other data error propagates without
                // RefreshData.
                if (e.InnerException is WTRecordNotFoundException)
                {
                    if (unloadEntityIfNotFound)
                        CurrentEntity = null;
                }
                else
                {
                    throw e;
                }
            }
            // Rebinds even when the same instance was kept, since the setter then raises no change
            // event.
            RefreshData();
        }

        protected virtual bool NewCanExecute()
        {
            return true;
        }

        protected virtual void NewExecuted()
        {
            HandleNewButtonClick();
        }

        protected void OnCurrentEntityChanged(WTDataBoundEventArgs e)
        {
            if (CurrentEntityChanged != null)
                CurrentEntityChanged(this, e);
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Modifiers == Keys.Control)
            {
                if (e.KeyCode == Keys.Left)
                {
                    e.SuppressKeyPress = true;
                    HandlePrevItem();
                }
                else if (e.KeyCode == Keys.Right)
                {
                    e.SuppressKeyPress = true;
                    HandleNextItem();
                }
                else if (e.KeyCode == Keys.S)
                {
                    e.SuppressKeyPress = true;
                    SaveDataBySaveButton();
                }
            }
        }

        protected virtual bool RcStatusCanExecute()
        {
            return true;
        }

        protected virtual void RcStatusExecuted()
        {
            wtMasterDataHeader_RCStatusButtonClick(null, null);
        }

        protected void RefreshData()
        {
            // Skipped in the designer so that no data binding runs there.
            if (WTForm.IsDesignMode)
                return;

            // Old bindings are removed first, so a null entity leaves the controls unbound and
            // disabled.
            UnBindData();

            if (CurrentEntity != null)
            {
                BindData();
            }

            EnableControls(CurrentEntity != null);
            Invalidate(true);
        }

        protected virtual bool SaveCanExecute()
        {
            return true;
        }

        protected virtual void SaveCurrentEntity()
        {
            // Goes through SaveData(false), so only a Changed entity is written.
            if (CurrentEntity != null)
            {
                SaveData();
            }
        }

        /// <summary>
        /// Сохранить текущий редактируемый экземпляр сущности, возвращает true если сущность поменялась
        /// </summary>
        /// <returns>true - если запись сушности реально поменялась</returns>
        protected virtual bool SaveData(bool ignoreEntityChanged)
        {
            // Reset on each call so that callers read the outcome of this save only.
            lastSaveFailed = false;
            if (CurrentEntity == null)
                return false;

            int affected;
            bool changed = false;

            try
            {
                if (ignoreEntityChanged || CurrentEntity.Changed)
                {
                    log.Info("Saving current entity {0}", CurrentEntity);
                    // One row affected gives changed true. Zero rows throws, and a negative count
                    // leaves changed false.
                    affected = CurrentEntity.DBUpdate();
                    // Zero rows means the record no longer exists. This case is rethrown to the
                    // caller below; other errors are shown, set lastSaveFailed, and the method returns false.
                    if (affected == 0)
                        throw new WTRecordNotFoundException("DBUpdate didn't affect any records, looks like the entity has not been found: " + this);
                    changed = affected > 0;
                    log.Info("                  ... {0} records updated", affected);
                }
                else
                {
                    log.Info("Skipping saving of the UNCHANGED current entity");
                }

            }
            catch (WTRecordNotFoundException)
            {
                log.Warn("DBUpdate didn't affect any records, looks like the entity has not been found: " + this);
                throw;
            }
            catch (Exception e)
            {
                log.Warn("An error has occured while saving the entity", e);
                ShowErrorMessageBox(WTTechLang.GetMsgSafe(314, "An error while saveing a record has occured"));
                lastSaveFailed = true;
            }

            return changed;
        }

        /// <summary>
        /// Сохранить текущий редактируемый экземпляр сущности, возвращает true если сущность поменялась
        /// </summary>
        /// <returns>true - если запись сушности реально поменялась</returns>
        protected virtual bool SaveData()
        {
            return SaveData(false);
        }

        protected virtual void SaveDataBySaveButton()
        {
            // Passing true writes the entity even when it is not marked Changed.
            SaveData(true);
        }

        protected virtual void SaveExecuted()
        {
            HandleSaveButtonClick();
        }

        protected void SimpleClosingProc()
        {
            SaveDataBySaveButton();
            CloseAllSearchForms();
        }

        protected virtual bool TrackSettings()
        {
            return true;
        }

        private bool GetRCVisible()
        {
            // An entity without revisions counts as being in the Edit state. The check also needs
            // the RCTool license and TrackSettings, and relies on states ordered with Edit below
            // the later ones.
            return ((CurrentEntity as WTEntities.RevisionedEntity)?.RCState ?? RevisionStates.Edit) <= RevisionStates.Edit
                && ModuleLicense.IsRegistered(ModuleLicense.licType.RCTool)
                && TrackSettings();
        }

        protected void TDRCColorizeBorder(bool yellowByLicenseOrRight)
        {
            var rc = CurrentEntity as WTEntities.RevisionedEntity;
            if (rc != null)
            {
                try
                {
                    // Release, Lock and Archive get fixed colors. Other states get yellow when the
                    // flag is set, the menu color when revision control is not visible, and dark
                    // blue otherwise. Any error also falls back to the menu color.
                    switch (rc.GetLastRevisionState())
                    {
                        case RevisionStates.Release:
                            SetStatusColor(Color.Green);
                            break;
                        case RevisionStates.Lock:
                            SetStatusColor(Color.Red);
                            break;
                        case RevisionStates.Archive:
                            SetStatusColor(Color.Black);
                            break;
                        default:
                            if (yellowByLicenseOrRight)
                                SetStatusColor(Color.Yellow);
                            else
                                if (!GetRCVisible())
                                    SetStatusColor(UIConstants.Colors.Forms.MainMenuBackgroundColor);
                                else
                                    SetStatusColor(Color.DarkBlue);
                            break;
                    }
                }
                catch (Exception)
                {
                    SetStatusColor(UIConstants.Colors.Forms.MainMenuBackgroundColor);
                }
            }
            else if (CurrentEntity == null)
                SetStatusVisibility(false);

        }

        protected virtual void UnBindCombos()
        {
        }

        protected virtual void UnBindData()
        {
            log.Debug(">>>>>>>>>>>>> Unbinding data controls");
            WTForms.UnBindControls(BindingFormats);
            UnBindCombos();
        }

        /// <summary>
        /// Shows the last revision state of the current entity on the RC status button.
        /// </summary>
        protected void UpdateLastRevisionOnButton()
        {
            // The button shows a state once the entity has moved past Edit, or when revision
            // control is visible. Otherwise its text and tooltip are cleared.
            if (this.CurrentEntity is WTEntities.RevisionedEntity && (((WTEntities.RevisionedEntity)CurrentEntity).RCState > RevisionStates.Edit
                  || GetRCVisible()))
            {
                var currentEntityWithRevision = CurrentEntity as WTEntities.RevisionedEntity;
                btnRCStatus.Text = Environment.NewLine + " " + currentEntityWithRevision.GetLastRevisionStateAbbreviation();
                toolTipWT.SetToolTip(btnRCStatus, currentEntityWithRevision.GetLastRevisionStateName());
            }
            else
            {
                btnRCStatus.Text = String.Empty;
                toolTipWT.SetToolTip(btnRCStatus, String.Empty);
            }
        }

        private void WTEntityForm_CurrentEntityChanged(Object sender, WTDataBoundEventArgs e)
        {
            // Runs on every CurrentEntity change, including changes made by the delete and new
            // handlers.
            CurrentEntityChangedProc(e.WTDB);
            UpdateLastRevisionOnButton();
        }

        protected void wtMasterDataHeader_CloseButtonClick(Object sender, EventArgs e)
        {
            Close();
        }

        protected void wtMasterDataHeader_CopyButtonClick(object sender, EventArgs e)
        {
            if (CurrentEntity != null)
            {
                // The shown record is saved first, then CopyData inserts the copy, which becomes
                // the current entity.
                if (this.MsgCopy == 0 || this.ShowResultMessageBox(WTLang.GetMsgSafe(this.MsgCopy == 0 ? 4 : this.MsgCopy, "Copy record?")) == DialogResult.OK)
                {
                    SaveCurrentEntity();
                    CopyData();
                    UpdateLastRevisionOnButton();
                }
            }
        }

        /// <summary>
        /// Execution logic when Delete button is clicked
        /// </summary>
        protected virtual void HandleDeleteButtonClick()
        {
            if (CurrentEntity != null)
            {
                if (MsgDelete == 0 || ShowResultMessageBox(WTTechLang.GetMsgSafe(7, "Delete this record?")) == DialogResult.OK)
                {
                    DeleteData();
                    UpdateLastRevisionOnButton();
                }
            }
        }

        /// <summary>
        /// Execution logic when New button is clicked
        /// </summary>
        protected virtual void HandleNewButtonClick()
        {
            // When the shown record fails to save, the new record is not created and the old one
            // stays shown.
            if (MsgCreate == 0 || ShowResultMessageBox(2, "Create new record?") == DialogResult.OK)
            {
                // The shown record is saved before the new one replaces it, and stays when the save fails.
                SaveCurrentEntity();
                if (lastSaveFailed)
                    return;
                AddNewEntity(GetEntityInstance());
                UpdateLastRevisionOnButton();
            }
        }

        private void HandlePrintButtonClick(Object sender, EventArgs e)
        {
            Print();
        }

        protected override void Print()
        {
            if (CurrentEntity != null)
            {
                // The record is saved before printing, and the report is keyed by the value of the
                // entity's key field.
                SaveCurrentEntity();
                WTPrint.Print(this.WTDP, CurrentEntity.GetFieldOrPropertyValueByName(CurrentEntity.KeyName), ReportTreeLocation);
            }
        }

        protected virtual void wtMasterDataHeader_RCStatusButtonClick(Object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Execution logic when Save button is clicked
        /// </summary>
        protected virtual void HandleSaveButtonClick()
        {
            // Forces a write even for an unchanged entity; nothing happens when no entity is
            // shown.
            if (CurrentEntity != null)
                SaveDataBySaveButton();
        }
    }
}
