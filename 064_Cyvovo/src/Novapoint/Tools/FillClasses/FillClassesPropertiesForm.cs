/*
 * Lists every class below the current composite task definition in a grid, lets the user set each
 * class's measure type and unit, and writes those values back into the field-code tasks. The
 * constructor collects the existing classes breadth-first into a code-keyed sorted dictionary,
 * copies them into a second dictionary that becomes the grid's rows, and the grid edits those row
 * objects. Loading a template file through AutoFillFromTemplate collects the template's classes
 * the same way and rebuilds the rows, taking the template row wherever a code matches but the
 * measure type differs. The OK button walks the task tree depth-first inside a model update and
 * copies each matching row's quantity type and unit into its task.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Cyvovo.Core.UnitTransformationWrapper;
using Cyvovo.Beldalio.Core;
using Cyvovo.Novapoint.Core;
using Cyvovo.Novapoint.Core.IO;
using System.IO;

namespace Cyvovo.Novapoint.Tools.FillClasses {
    
    public partial class FillClassesPropertiesForm : Form {

        /// <summary>
        /// Composite task taken from the template file; it stays null until a template is loaded.
        /// </summary>
        QuadriCompositeTaskDefinition m_SelectedTemplateTaskDefinition;
        FieldCodeSetToolOptions m_Options;
        BindingSource m_DataSource;
        /// <summary>
        /// Baseline read from the model, keyed by class code; CellValueChanged compares edits
        /// against it, so its entries are never edited.
        /// </summary>
        SortedDictionary<string, ClassProperties> m_ExistingClassesProperties;
        SortedDictionary<string, ClassProperties> m_TemplateClassesProperties;


        /// <summary>
        /// The rows the grid shows and the OK button applies; rebuilt by
        /// ProcessModifyingClassesProperties each time existing or template data changes.
        /// </summary>
        SortedDictionary<string, ClassProperties> m_ModifyingClassesProperties;

        /// <summary>
        /// Only the most recently opened template window is kept here, so only that one is closed
        /// by Cancel.
        /// </summary>
        ClassificationTemplateForm m_ClassficationTemplateForm;

        /// <summary>
        /// Maps each measure display name shown in the combo box back to the key string that is
        /// written to the task's QuantityType.
        /// </summary>
        private Dictionary<string, string> m_MeasureToQuantity;
        private QuadriTaskTree m_QuadriTaskTree;
        /// <summary>
        /// Number of path segments in the classification's own path; GetClassPropertiesEachNode
        /// starts its relative folder text at this index.
        /// </summary>
        private int m_ClassFirstLevelIndex;

        private class AscendedComparer<T> : IComparer<T>
        {
            /// <summary>
            /// Compares the ToString text of both keys with string.Compare, so codes sort character
            /// by character: "10" comes before "9".
            /// </summary>
            public int Compare(T code1, T code2) => string.Compare(code1.ToString(), code2.ToString());
        }

        /// <summary>
        /// Construct Form
        /// </summary>
        /// <param name="options">options</param>
        public FillClassesPropertiesForm(FieldCodeSetToolOptions options)
        {
            // Options must be set first because InitailizeGrid builds the title from the current
            // task path, and the grid and binding source must exist before
            // ShowExistingClassesProperties fills them.
            m_Options = options;
            InitializeComponent();
            InitailizeGrid();
            ShowExistingClassesProperties();
        }

        #region Intialiseations
        private void InitailizeGrid()
        {
            m_DataSource = new BindingSource();

            // The combo box items must be the same display names that the rows carry in
            // MeasureType, otherwise the cell value is rejected and DataError fires.
            DataGridViewColumn selectedColumn = this.classesDataGridView.Columns["QuantityTypeColumn"];
            if (selectedColumn is DataGridViewComboBoxColumn)
            {

                var comboBoxColumn = selectedColumn as DataGridViewComboBoxColumn;
                var measureNullName = MeasureUnitConfig.Instance.ParseQuadriMeasure("MEASURE_NULL").Name;
                var measureLength2DName = MeasureUnitConfig.Instance.ParseQuadriMeasure("MEASURE_LENGTH_2D").Name;
                var measureLength3DName = MeasureUnitConfig.Instance.ParseQuadriMeasure("MEASURE_LENGTH_3D").Name;
                var measureArea2DName = MeasureUnitConfig.Instance.ParseQuadriMeasure("MEASURE_AREA_2D").Name;
                var measureArea3DName = MeasureUnitConfig.Instance.ParseQuadriMeasure("MEASURE_AREA_3D").Name;
                var measureVolumeName = MeasureUnitConfig.Instance.ParseQuadriMeasure("MEASURE_VOLUME").Name;
                var measureCountName = MeasureUnitConfig.Instance.ParseQuadriMeasure("MEASURE_COUNT").Name;
                var measureAmountMoneyName = MeasureUnitConfig.Instance.ParseQuadriMeasure("MEASURE_AMOUNT_OF_MONETARY").Name;
                var idCategories = new[]
                {
                    measureNullName, measureLength2DName, measureLength3DName, measureArea2DName, measureArea3DName, measureVolumeName, measureCountName, measureAmountMoneyName
                };
                comboBoxColumn.DataSource = idCategories;
                // Built with the same eight names as the combo list, so every value the user can
                // pick has a key to write back.
                m_MeasureToQuantity = new Dictionary<string, string>
                {
                    { measureNullName, "MEASURE_NULL" },
                    { measureLength2DName, "MEASURE_LENGTH_2D" },
                    { measureLength3DName, "MEASURE_LENGTH_3D" },
                    { measureArea2DName, "MEASURE_AREA_2D" },
                    { measureArea3DName, "MEASURE_AREA_3D" },
                    { measureVolumeName, "MEASURE_VOLUME" },
                    { measureCountName, "MEASURE_COUNT" },
                    { measureAmountMoneyName, "MEASURE_AMOUNT_OF_MONETARY" }
                };
            }

            // The grid itself is editable, and each column is then locked or opened separately;
            // the grey background marks the locked columns.
            classesDataGridView.ReadOnly = false;
            classesDataGridView.Columns["FolderColumn"].ReadOnly = true;
            classesDataGridView.Columns["FolderColumn"].DefaultCellStyle.BackColor = Color.LightGray;
            classesDataGridView.Columns["CodeColumn"].ReadOnly = true;
            classesDataGridView.Columns["CodeColumn"].DefaultCellStyle.BackColor = Color.LightGray;
            classesDataGridView.Columns["DescriptionColumn"].ReadOnly = true;
            classesDataGridView.Columns["DescriptionColumn"].DefaultCellStyle.BackColor = Color.LightGray;

            classesDataGridView.Columns["QuantityTypeColumn"].ReadOnly = false;
            classesDataGridView.Columns["QuantityTypeColumn"].DefaultCellStyle.FormatProvider = System.Globalization.CultureInfo.CurrentCulture;
            classesDataGridView.Columns["QuantityTypeColumn"].DefaultCellStyle.Format = "N0";
            (classesDataGridView.Columns["QuantityTypeColumn"] as DataGridViewComboBoxColumn).DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;

            // UnitColumn starts out editable, but CellMouseClick turns it off per cell unless the
            // row's type is Count or Amount of monetary.
            classesDataGridView.Columns["UnitColumn"].ReadOnly = false;
            classesDataGridView.Columns["StatusColumn"].ReadOnly = true;

            // With column generation off, only the designer's six columns appear, each bound to a
            // ClassProperties property through its DataPropertyName.
            classesDataGridView.AutoGenerateColumns = false;
            classesDataGridView.DataSource = m_DataSource;
            classesDataGridView.DataError += ClassesDataGridView_DataError;
            classesDataGridView.CellValueChanged += ClassesDataGridView_CellValueChanged;
            classesDataGridView.CellMouseClick += ClassesDataGridView_CellMouseClick;
            classesDataGridView.CurrentCellDirtyStateChanged += ClassesDataGridView_CurrentCellDirtyStateChanged;

            // Example: path "/A/B/C" splits into "", "A", "B", "C"; index 0 is skipped and the
            // last segment is bracketed, giving the title "Edit: /A/B/ [C]".
            var separatedTaskPaths = m_Options.CurrentCompositeTaskDefinition.Path.Split('/');
            Text = "Edit: ";
            for (int i = 1; i < separatedTaskPaths.Count(); i++)
            {
                if (i < separatedTaskPaths.Count() - 1)
                {
                    Text += "/" + separatedTaskPaths[i];
                }
                else
                {
                    Text += "/ [" + separatedTaskPaths[i] + "]";
                }
            }
        }


        /// <summary>
        /// This function  is used to avoid errors (like : Console logging) when edditing cells.
        /// An error occured when click on MeasureType column and user choose an empty value in the combobox
        /// This event also be resulted when focus is loosed by using keyboard keys
        /// </summary>
        private void ClassesDataGridView_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            
            // Only this exact message text is matched; any other data error is left to the grid's
            // default handling.
            if (e.Exception.Message == "DataGridViewComboBoxCell value is not valid.")
            {
                e.ThrowException = false;
            }
            
        }

        /// <summary>
        /// Get unit based on each measure type
        /// </summary>
        /// <param name="currentCode">currentCode</param>
        /// <returns>Return the unit based on each MeasureType</returns>
        private string GetUnitAsMeasureType(string currentCode)
        {
            // The result depends on the value of the current cell, which is the measure type just
            // chosen, not on the row's stored data; currentCode is only used for Count and
            // monetary.
            var updatedUnit = string.Empty;
            var unitHelper = new Units();
            switch (this.classesDataGridView.CurrentCell?.Value?.ToString())
            {
                case "2d-Length":
                case "3d-Length":
                    // Length and area types take the default unit text from the unit settings, so
                    // the user does not type them.
                    updatedUnit = unitHelper.Distance.GetUnitText(DistanceType.Default);
                    break;
                case "2d-Area":
                case "3d-Area":
                    updatedUnit = unitHelper.Area.GetUnitText(AreaType.Default);
                    break;
                case "Volume":
                    updatedUnit = unitHelper.Volume.GetUnitText(VolumeType.Default);
                    break;
                case "Count":
                case "Amount of monetary":
                    // A Count or monetary type keeps the old unit only when the stored type is
                    // exactly "Count" or "monetary"; otherwise the unit is left empty for the user
                    // to enter.
                    if (m_ExistingClassesProperties[currentCode].MeasureType == "Count" || m_ExistingClassesProperties[currentCode].MeasureType == "monetary")
                    {
                        updatedUnit = m_ExistingClassesProperties[currentCode].Unit;
                    }
                    break;
                // A null, empty or unknown type gives an empty unit.
                default:
                    break;

            }
            return updatedUnit;
        }

        /// <summary>
        /// This function is used to autofill the unit if needed by clicking on MeasureType column
        /// And update status "state" base on it's determination
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void ClassesDataGridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Column 3 is QuantityTypeColumn and column 4 is UnitColumn, by the designer's column
            // order; reordering columns on screen changes only their display position, not these
            // indexes.
            if (e.ColumnIndex == 3 || e.ColumnIndex == 4)
            {
                // The code in column 1 is the dictionary key used to find the row's baseline
                // values.
                string currentCode = classesDataGridView[1, e.RowIndex].Value.ToString();

                if (m_ExistingClassesProperties.ContainsKey(currentCode))
                {
                    bool isChanged = false;
                    // Computed for both columns but written only after a type change, so a type
                    // change always replaces the unit.
                    string newUnitAsMeasureType = GetUnitAsMeasureType(currentCode);
                    if (e.ColumnIndex == 3)
                    {
                        // Writing the unit cell raises this handler again for column 4 before the
                        // lines below run, so the status written by this outer call is the one
                        // that remains.
                        this.classesDataGridView[UnitColumn.Name, e.RowIndex].Value = newUnitAsMeasureType;
                    }

                    // Edits are compared with the baseline read from the model, not with the
                    // template, so a value set back to its original clears the status; a null cell
                    // counts as changed against a stored empty string.
                    if (classesDataGridView.CurrentCell.Value == null)
                    {
                        if (e.ColumnIndex == 3)
                        {
                            isChanged = m_ExistingClassesProperties[currentCode].MeasureType != null;
                        }
                        else if ((e.ColumnIndex == 4))
                        {
                            isChanged = m_ExistingClassesProperties[currentCode].Unit != null;
                        }
                    }
                    else
                    {
                        if (e.ColumnIndex == 3)
                        {
                            isChanged = (classesDataGridView.CurrentCell.Value.ToString() != m_ExistingClassesProperties[currentCode].MeasureType);
                        }
                        else if ((e.ColumnIndex) == 4)
                        {
                            isChanged = (classesDataGridView.CurrentCell.Value.ToString() != m_ExistingClassesProperties[currentCode].Unit);
                        }
                    }
                    if (isChanged)
                    {
                        // The return skips the status reset below.
                        classesDataGridView[StatusColumn.Name, e.RowIndex].Value = "Modified";
                        return;
                    }
                    
                } 
                  // Reached for unchanged cells and for codes missing from the baseline.
                  classesDataGridView[StatusColumn.Name, e.RowIndex].Value = "";
            }
        }

        private void ClassesDataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
           // Header clicks report a negative row index and are ignored.
           if (e.RowIndex < 0)
            {
                return;
            }
           if (e.ColumnIndex == 3)
            {
                // Opens the editor and drops the list at once, so one click on a type cell shows
                // the choices.
                this.classesDataGridView.BeginEdit(false);
                (this.classesDataGridView.EditingControl as ComboBox).DroppedDown = true;
            }
           else if(e.ColumnIndex == 4)
            {
                // Unit editing is allowed only for types whose unit GetUnitAsMeasureType does not
                // fill in; for every other type the unit follows the type.
                var type = this.classesDataGridView[3, e.RowIndex].Value?.ToString();
                if(type == "Count" || type == "Amount of monetary")
                {
                    this.classesDataGridView.CurrentCell.ReadOnly = false;
                }
                else
                {
                    this.classesDataGridView.CurrentCell.ReadOnly = true;
                }
            }
        }

        private void ClassesDataGridView_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Combo picks are committed at once so CellValueChanged runs on selection rather than
            // when the cell loses focus; the unit text column is left out so it is not committed
            // on each keystroke.
            if (this.classesDataGridView.IsCurrentCellDirty && this.classesDataGridView.CurrentCell.ColumnIndex != 4)
            {
                this.classesDataGridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }
        #endregion

        #region get data from Novapoint

        /// <summary>
        /// Show the table information base on data classification in NP
        /// </summary>
        private void ShowExistingClassesProperties()
        {
            // The ascending comparer keeps rows ordered by code text; the dictionary is recreated
            // so a repeat call starts empty.
            m_ExistingClassesProperties = new SortedDictionary<string, ClassProperties>(new AscendedComparer<string>());
            m_ExistingClassesProperties.Clear();
            GetAllClassesProperties(m_Options.CurrentCompositeTaskDefinition, ref m_ExistingClassesProperties);
            // No template is loaded at startup, so this copies the baseline into the grid rows
            // unchanged.
            ProcessModifyingClassesProperties();

        }

        /// <summary>
        /// Define classes and subclasses level based on existing classification
        /// </summary>
        /// <param name="classification"></param>
        /// <param name="codeAndClassesProperties"> Function store information about class  in dictionary for each classification node</param>
        private void CreateStructure(QuadriCompositeTaskDefinition classification, ref SortedDictionary<string, ClassProperties> codeAndClassesProperties)
        {
            // Each direct child of the classification is walked depth-first by
            // GetClassPropertiesEachLevel.
            for (int i = 0; i < classification.SubTaskTypes.Count(); i++)
            {
                var taskType = classification.SubTaskTypes.ElementAt(i);
                GetClassPropertiesEachLevel(taskType, ref codeAndClassesProperties);
            }
        }

        /// <summary>
        /// Get property of class even levels
        /// </summary>
        /// <param name="parentClass"></param>
        /// <param name="codeAndClassesProperties"></param>
        private void GetClassPropertiesEachLevel(ITaskType parentClass, ref SortedDictionary<string, ClassProperties> codeAndClassesProperties)
        {
            // Unlike GetClassPropertiesEachNode, this walk stores the task's full path as the
            // folder and visits nodes depth-first.
            FieldCodeTaskSerializer tempFieldCodeSerializer = new FieldCodeTaskSerializer();

            // This block is to get class properties of each level in the classification tree
            QuadriTaskDefinition currentTaskType = parentClass as QuadriTaskDefinition ?? parentClass as QuadriCompositeTaskDefinition;
            if (currentTaskType == null) { return; }
            tempFieldCodeSerializer.Initialize(currentTaskType);
            var currentCode = tempFieldCodeSerializer.Code;
            var currentDescription = tempFieldCodeSerializer.CodeDescription;
            var currentMeasureType = tempFieldCodeSerializer.QuantityType != null ? MeasureUnitConfig.Instance.ParseQuadriMeasure(tempFieldCodeSerializer.QuantityType).Name : "";
            ClassProperties currentClassProperties = new ClassProperties(currentTaskType.Path, currentCode, currentDescription, currentMeasureType, tempFieldCodeSerializer.QuantityUnit, "");
            // When two tasks share a code, the first one visited keeps the entry.
            if (!codeAndClassesProperties.ContainsKey(tempFieldCodeSerializer.Code))
            {
                codeAndClassesProperties.Add(tempFieldCodeSerializer.Code, currentClassProperties);
            }

            // This block used for a recursive loop
            if (parentClass is QuadriCompositeTaskDefinition)
            {
                QuadriCompositeTaskDefinition DestinationParent = parentClass as QuadriCompositeTaskDefinition;
                foreach (var currentClass in DestinationParent.SubTaskTypes)
                {
                    GetClassPropertiesEachLevel(currentClass, ref codeAndClassesProperties);
                }
            }

        }



        /// <summary>
        /// Get class properteis for eachnode
        /// </summary>
        /// <param name="classNode"></param>
        /// <param name="codeAndClassProperties"></param>
        private void GetClassPropertiesEachNode(ITaskType classNode, ref SortedDictionary<string, ClassProperties> codeAndClassProperties)
        {

            // Only QuadriTaskDefinition nodes give a row; other task types are skipped here.
            if (classNode is QuadriTaskDefinition)
            {
                var currentWorkingTaskDefinition = classNode as QuadriTaskDefinition;

                FieldCodeTaskSerializer tempFieldCodeSerializer = new FieldCodeTaskSerializer();
                tempFieldCodeSerializer.Initialize(currentWorkingTaskDefinition);

                // This block is to get class properties of each level in the classification tree
                var currentCode = tempFieldCodeSerializer.Code;
                var currentDescription = tempFieldCodeSerializer.CodeDescription;
                var currentMeasureType = tempFieldCodeSerializer.QuantityType != null ? MeasureUnitConfig.Instance.ParseQuadriMeasure(tempFieldCodeSerializer.QuantityType).Name : "";
                // Example: with classification path "/P/Class" the index is 3, so node
                // "/P/Class/Sub/Leaf" gets the folder "Sub/Leaf".
                var parentFolderPath = currentWorkingTaskDefinition.Path.Split('/');
                var currentFolder = parentFolderPath[this.m_ClassFirstLevelIndex];
                for (int i = this.m_ClassFirstLevelIndex + 1; i < parentFolderPath.Count(); i++)
                {
                    currentFolder += "/" + parentFolderPath[i];
                }
                ClassProperties currentClassProperties = new ClassProperties(currentFolder, currentCode, currentDescription, currentMeasureType, tempFieldCodeSerializer.QuantityUnit, "");

                // Nodes are visited level by level, so for a repeated code the shallower task
                // wins.
                if (!codeAndClassProperties.ContainsKey(tempFieldCodeSerializer.Code))
                {
                    codeAndClassProperties.Add(tempFieldCodeSerializer.Code, currentClassProperties);
                }
            }
        }
        /// <summary>
        /// Get all classes properties from root to child nodes
        /// </summary>
        /// <param name="classification"></param>
        /// <param name="codeAndClassProperties"></param>
        private void GetAllClassesProperties(QuadriCompositeTaskDefinition classification, ref SortedDictionary<string, ClassProperties> codeAndClassProperties)
        {

            /// Separate current tasktype path to find index of parent folder
            var parentFolderPath = classification.Path.Split('/');
            // Must be set before any node is visited, because GetClassPropertiesEachNode reads it;
            // each call resets it, so the template walk sets its own depth.
            m_ClassFirstLevelIndex = parentFolderPath.Count();

            List<ITaskType> levelNodes = new List<ITaskType>();
            List<ITaskType> temporaryNodes = new List<ITaskType>();

            // The first level is read here and its composite children are queued as the next
            // level.
            foreach (var currentClassNode in classification.SubTaskTypes)
            {
                GetClassPropertiesEachNode(currentClassNode, ref codeAndClassProperties);
                if (currentClassNode is QuadriCompositeTaskDefinition)
                {
                    var currentClassTaskDefinition = currentClassNode as QuadriCompositeTaskDefinition;
                    foreach (var element in currentClassTaskDefinition.SubTaskTypes)
                    {
                        levelNodes.Add(element);
                    }
                }
            }

            // Breadth-first loop: each pass reads one level and gathers the children of its
            // composite nodes for the next pass, ending when a level has no composites.
            while (levelNodes.Count > 0)
            {
                foreach (var currentClassNode in levelNodes)
                {
                    GetClassPropertiesEachNode(currentClassNode, ref codeAndClassProperties);
                    if (currentClassNode is QuadriCompositeTaskDefinition)
                    {
                        var currentClassTaskDefinition = currentClassNode as QuadriCompositeTaskDefinition;
                        foreach (var element in currentClassTaskDefinition.SubTaskTypes)
                        {
                            temporaryNodes.Add(element);
                        }
                    }
                }
                // The gathered children become the next level, and the scratch list is cleared for
                // the next pass.
                levelNodes.Clear();
                levelNodes.AddRange(temporaryNodes);
                temporaryNodes.Clear();
            }
        }

        /// <summary>
        /// Function is used to fill grid view data source by using SortedTable KeyValuePair results
        /// </summary>
        /// <param name="codeAndClassesProperties">codeAndClassesProperties</param>
        private void UpdateDataSource(SortedDictionary<string, ClassProperties> codeAndClassesProperties)
        {
            // Rows are added in the dictionary's sorted order; they are the same objects held in
            // the dictionary, so grid edits land in m_ModifyingClassesProperties.
            m_DataSource.Clear();
            foreach (var element in codeAndClassesProperties)
            {
                this.m_DataSource.Add(element.Value);
            }
        }



        /// <summary>
        /// Opens the file read-write, keeps the tree in m_QuadriTaskTree, and returns the root's
        /// first composite child; it returns null when the file is missing or the root has no
        /// composite child.
        /// </summary>
        private QuadriCompositeTaskDefinition GetTaskFromFile(FileInfo fileInfo)
        {
            if (fileInfo.Exists)
            {
                m_QuadriTaskTree = QuadriTaskTree.CreateFromFile(fileInfo.FullName, FileAccess.ReadWrite);

                foreach (var subTaskType in m_QuadriTaskTree.Root.SubTaskTypes)
                {
                    QuadriTaskType currentTaskType = (QuadriTaskType)subTaskType;

                    if (currentTaskType is QuadriCompositeTaskDefinition)
                    {
                        QuadriCompositeTaskDefinition currentTaskDefinition = currentTaskType as QuadriCompositeTaskDefinition;
                        return currentTaskDefinition;
                    }
                }
            }
            return null;
        }
        #endregion

        #region Process of filling 

        /// <summary>
        /// Handle component classification level
        /// </summary>
        /// <param name="dstParent"></param>
        /// <param name="templateStructure"></param>
        private void FillCurrentClassesProperties(ITaskType dstParent, ref SortedDictionary<string, ClassProperties> templateStructure)
        {
            // Recursion only passes in children of a composite, so this guards the first call.
            if (dstParent == null)
            {
                throw new ArgumentNullException("dstParent");
            }

            FieldCodeTaskSerializer fieldCodeTask = new FieldCodeTaskSerializer();

            QuadriTaskDefinition currentTasktype = dstParent as QuadriTaskDefinition;
            // Only tasks whose tag matches the field-code serializer's tag are written; all others
            // are only walked through.
            if (currentTasktype.TaskTypeTag == fieldCodeTask.Tag)
            {
                // Values are read from and written to the task's last execution, not its
                // definition.
                fieldCodeTask.Initialize(currentTasktype.LastExecution);


                ClassProperties matchingClassProperties;
                if (templateStructure.TryGetValue(fieldCodeTask.Code, out matchingClassProperties))
                {
                    // A null measure type is turned into "" so the dictionary lookup below gets a
                    // non-null key, since Dictionary lookups throw on null keys.
                    if (matchingClassProperties.MeasureType == null)
                    {
                        matchingClassProperties.MeasureType = "";
                    }

                    // An unknown display name leaves the task's quantity type as it is, while the
                    // unit is always replaced by the row's value.
                    if (m_MeasureToQuantity.ContainsKey(matchingClassProperties.MeasureType))
                    {
                        fieldCodeTask.QuantityType = m_MeasureToQuantity[matchingClassProperties.MeasureType];
                    }
                    fieldCodeTask.QuantityUnit = matchingClassProperties.Unit;
                }
            }
            //recursive loop over all subTaskTypes of tasks that are not a table
            if (dstParent is QuadriCompositeTaskDefinition)
            {
                // Every composite is walked depth-first, so nested field-code tasks at any depth
                // are reached.
                QuadriCompositeTaskDefinition DestinationParent = dstParent as QuadriCompositeTaskDefinition;
                foreach (var currentClass in DestinationParent.SubTaskTypes)
                {
                    FillCurrentClassesProperties(currentClass, ref templateStructure);

                }
            }


        }


        private void OkButton_Click(object sender, EventArgs e)
        {
            // The fill runs between BeginUpdate and EndUpdate; the finally block ends the update
            // even when the fill throws, and then the exception skips Close.
            QuadriModel model = m_Options.currentModel;
            model.BeginUpdate();
            try
            {
                // Applies the grid rows, including the user's edits and any template values, to
                // the current classification.
                FillCurrentClassesProperties(m_Options.CurrentCompositeTaskDefinition, ref m_ModifyingClassesProperties);
            }
            finally
            {
                model.EndUpdate();
            }

            Close();
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            // A template window may not have been opened, hence the null check.
            m_ClassficationTemplateForm?.Close();
            Close();
        }
        #endregion


        /// <summary>
        /// Rebuilds the grid rows from the baseline, so any edits made in the grid before this call
        /// are replaced.
        /// </summary>
        private void ProcessModifyingClassesProperties()
        {
            if (m_ModifyingClassesProperties == null)
            {
                m_ModifyingClassesProperties = new SortedDictionary<string, ClassProperties>(new AscendedComparer<string>());
            }
            m_ModifyingClassesProperties.Clear();

            // Take the template properties for classes whose measure type differs
            foreach (var classProperty in m_ExistingClassesProperties)
            {
                ClassProperties currentColor = null;
                ClassProperties modifiedClassProperties = null;
                // A template row is used only when its code exists in the template and its measure
                // type differs from the baseline; otherwise the baseline row is copied.
                if (m_TemplateClassesProperties != null && m_TemplateClassesProperties.TryGetValue(classProperty.Key, out currentColor) && classProperty.Value.MeasureType != currentColor.MeasureType)
                {
                    modifiedClassProperties = new ClassProperties(currentColor);
                    // The folder comes from the existing class because template folders are
                    // relative to the template's own classification.
                    modifiedClassProperties.Folders = classProperty.Value.Folders;
                    modifiedClassProperties.Status = "Modified";

                    m_ModifyingClassesProperties.Add(classProperty.Key, modifiedClassProperties);
                }
                else
                {
                    // A copy is made so edits in the grid never change the baseline used by
                    // CellValueChanged.
                    modifiedClassProperties = new ClassProperties(classProperty.Value);
                    modifiedClassProperties.Status = "";
                    m_ModifyingClassesProperties.Add(classProperty.Key, modifiedClassProperties);
                }
            }
            UpdateDataSource(m_ModifyingClassesProperties);
        }

        private void FillButton_Click(object sender, EventArgs e)
        {
            // Each click opens a new template window and hands it this form.
            m_ClassficationTemplateForm = new ClassificationTemplateForm(m_Options, this);
            m_ClassficationTemplateForm.Show();
        }

        /// <summary>
        /// Does nothing when the file is missing or has no composite task; otherwise the template's
        /// classes replace any earlier template data and the rows are rebuilt.
        /// </summary>
        public void AutoFillFromTemplate(FileInfo templateFile)
        {
            m_SelectedTemplateTaskDefinition = GetTaskFromFile(templateFile);

            if (m_SelectedTemplateTaskDefinition != null)
            {
                m_TemplateClassesProperties = new SortedDictionary<string, ClassProperties>(new AscendedComparer<string>());
                m_TemplateClassesProperties.Clear();
                GetAllClassesProperties(m_SelectedTemplateTaskDefinition, ref m_TemplateClassesProperties);
                ProcessModifyingClassesProperties();
            }
        }

        private void folderCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            // Shows or hides only the folder column; the rows and their data stay the same.
            this.classesDataGridView.Columns["FolderColumn"].Visible = this.folderCheckBox.Checked;
        }
    }
}
