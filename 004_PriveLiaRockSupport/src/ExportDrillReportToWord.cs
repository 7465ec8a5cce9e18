using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;
using System.Threading;

using structure;
namespace PriveLia.RockSupport
{
    /// <summary>
    /// Wraps the Microsoft Word API
    /// </summary>
    class ExportShiftLogToWord
    {
        //----------------------------------------------------------------------
        #region Protected Data Members
        //----------------------------------------------------------------------
        private object m_Document;
        private object m_Application;
        private System.Reflection.Assembly m_Assembly;
        #endregion //Protected Data Members
        //----------------------------------------------------------------------
        /// <summary>
        /// Creates an instance of the word application.
        /// </summary>
        public ExportShiftLogToWord(bool visible, string templatePath)
        {
            Type type;

            // Word is reached by late binding through its ProgID, so no interop assembly is needed
            // at compile time. A null type means no Word registration was found on this machine.
            type = Type.GetTypeFromProgID("Word.Application");
            if (type == null)
            {
                throw new Exception(PriveLia.RockSupport.Properties.Resource.strErrCannotStartMSWord);
            }
            m_Application = Activator.CreateInstance(type);
            // The one-second pause gives the new Word process time to settle before the first
            // property call.
            Thread.Sleep(1000); 
            // This repeats the earlier check on the same variable, so it can never throw here.
            if (type == null)
            {
                throw new Exception(PriveLia.RockSupport.Properties.Resource.strErrCannotStartMSWord);
            }
            // Kept only for GetWordEnumerator, which looks enumeration types up in this assembly.
            m_Assembly = m_Application.GetType().Assembly;
            this.SetProperty(m_Application, "Visible", visible);

            object docs = this.GetProperty(m_Application, "Documents");
            // An empty path means a blank document; any other string is passed on to Word as the
            // template for Documents.Add.
            if (templatePath == "")
            {
                m_Document = this.InvokeMethod(docs, "Add");
            }
            else
            {
                m_Document = this.InvokeMethod(docs, "Add", templatePath);
            }

        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Closes Word.
        /// </summary>
        public void Quit()
        {
            if (m_Application != null)
            {
                // Passing false for SaveChanges means Word discards unsaved changes without
                // prompting.
                this.InvokeMethod(m_Application, "Quit", false);
            }
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Gets or sets the visibility of the Word document.
        /// </summary>
        public bool Visible
        {
            get
            {
                return (bool)this.GetProperty(m_Application, "Visible");
            }
            set
            {
                this.SetProperty(m_Application, "Visible", value);
            }
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Insert RTF-encoded text at the current position in the document.
        /// </summary>
        public void AddRtfText(string text)
        {
            // The text goes through the clipboard, so whatever the user had copied is overwritten.
            Clipboard.SetData(DataFormats.Rtf, text);
            object objPaste = 1; //wdPasteRTF

            object newParagraph = this.NewParagraph();
            // NONE is Missing.Value, so Word uses its own default for every skipped optional
            // argument. Only the fifth argument, DataType, is given.
            this.InvokeMethod(this.GetProperty(newParagraph, "Range"), "PasteSpecial", NONE, NONE, NONE, NONE, objPaste);
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Set the font type, font size, and boldness of the provided range.
        /// </summary>
        private void SetFont(object range, string fontName, int fontSize, bool bold)
        {
            object fontObj = this.GetProperty(range, "Font");
            this.SetProperty(fontObj, "Name", fontName);
            this.SetProperty(fontObj, "Size", fontSize);
            this.SetProperty(fontObj, "Bold", bold);
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Set the font type and font size of the provided range
        /// </summary>
        private void SetFont(object range, string fontName, int fontSize)
        {
            this.SetFont(range, fontName, fontSize, false);
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Add a table with provided dimensions and styles to the current document
        /// </summary>
        private object AddTable(int rows, int columns)
        {
            //  add table to end of document
            object tables = this.GetProperty(m_Document, "Tables");
            // Every table is appended at the end of the document, so tables appear in the order
            // they are added.
            object table = this.InvokeMethod(tables, "Add", this.GetEndOfDocument(), rows, columns);

            //  set the table font to Arial 10
            object tableRange = this.GetProperty(table, "Range");
            this.SetFont(tableRange, "Arial", 10);

            //  modify the height of the first row, we don't want it too tall.
            object tableRows = this.GetProperty(table, "Rows");
            object firstRow = this.InvokeMethod(tableRows, "Item", 1);
            // HeightRule must be set to exact before Height, or Word may grow the row past 14
            // points.
            this.SetProperty(firstRow, "HeightRule", 2); //wdRowHeightExactly
            this.SetProperty(firstRow, "Height", 14);

            //  set the top and bottom padding to be 2.3 points
            this.SetProperty(table, "TopPadding", 2.3);
            this.SetProperty(table, "BottomPadding", 2.3);

            //  for each column, convert the first row in each table to bold face
            //	and set all borders
            for (int i = 1; i <= columns; ++i)
            {
                object cell = this.GetTableCell(table, 1, i);
                this.SetFont(this.GetProperty(cell, "Range"), "Arial", 10, true);

                object borders = this.GetProperty(cell, "Borders");
                // border takes only the values 1 and 3, so two of each header cell's borders are
                // drawn and the other two are left as they are.
                for (int border = 1; border <= 3; border += 2)
                {
                    object objBorder = this.InvokeMethod(borders, "Item", border);
                    this.SetProperty(objBorder, "Visible", true);
                    this.SetProperty(objBorder, "LineWidth", 2);	//wdLineWidth075pt
                }
            }

            return table;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Returns a table cell for the given table using row and column as indexes
        /// </summary>
        private object GetTableCell(object table, int row, int column)
        {
            object cell = this.InvokeMethod(table, "Cell", row, column);

            return cell;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Set the provided text in a table cell at the row and column specified.
        /// </summary>
        private void SetCellText(object table, int row, int column, string text)
        {
            object cell = GetTableCell(table, row, column);
            this.SetProperty(this.GetProperty(cell, "Range"), "Text", text);
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Set the provided RTF-encoded text in a table cell at the row and column specified.
        /// </summary>
        private void SetCellRtfText(object table, int row, int column, string text)
        {
            // Allows one retry: if the first paste throws, it waits 100 ms and pastes once more.
            // If the second attempt also throws, that exception is swallowed and the cell is left
            // without the comment.
            int dNumTries = 0;
            object cell = GetTableCell(table, row, column);
            // The clipboard is loaded once, before the loop, so both attempts paste the same
            // content.
            Clipboard.SetData(DataFormats.Rtf, text);
            object objPaste = 1; //wdPasteRTF

            for (; dNumTries < 2; dNumTries++)
            {
                try
                {
                    this.InvokeMethod(this.GetProperty(cell, "Range"), "PasteSpecial", NONE, NONE, NONE, NONE, objPaste);
                }
                catch (Exception)
                {
                    //THIS IS NOT NICE, BUT SOMETIMES IT'S THE ONLY WAY TO GET THE JOB DONE, BUT AT THIS
                    //TIME THE REASONS FOR THE ERROR ARE UNKNOWN, THIS IS ONLY COPIED FROM THE CODE FOR OTHER PASTES.
                    Thread.Sleep(100);
                    continue;
                }
                // Reached only when the paste succeeds, so there is no second attempt after a
                // success.
                break;
            }
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Merges together cells on a given row from the first column to the last
        /// </summary>
        private void MergeCellsOnRow(object table, int row, int firstColumn, int lastColumn)
        {
            object cell = GetTableCell(table, row, firstColumn);
            // Each pass merges the cell with the one to its right. After a merge the next cell
            // always sits at firstColumn + 1, which is why that index is fixed. For example,
            // merging columns 1 to 4 makes three merges, each with column 2.
            for (int column = firstColumn + 1; column <= lastColumn; ++column)
            {
                // Columns shift left after every merge, so the loop counter is used only to count
                // merges, not as a column index.
                object objNextCell = this.GetTableCell(table, row, firstColumn + 1);
                this.InvokeMethod(cell, "Merge", objNextCell);
            }
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Gets the first row in a table
        /// </summary>
        private object GetFirstTableRow(object table, int rowIndex)
        {
            // rowIndex is not used; this always returns the first row.
            object rows = this.GetProperty(table, "Rows");
            this.GetProperty(rows, "Count");
            object row = this.GetProperty(rows, "First");

            return row;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Set the provided foreground and background colors in all of the cells on a given row.
        /// </summary>
        private void SetTableRowColors(object table, int row, int firstColumn, int lastColumn, object foregroundColor, object backgroundColor)
        {
            for (int column = firstColumn; column <= lastColumn; ++column)
            {
                object cell = GetTableCell(table, row, column);
                object shading = this.GetProperty(cell, "Shading");
                this.SetProperty(shading, "ForegroundPatternColor", foregroundColor);
                this.SetProperty(shading, "BackgroundPatternColor", backgroundColor);
            }
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Get the face of the diary that the given round belongs to
        /// </summary>
        public static structure.Face GetFace(structure.Diary diary, structure.Round round)
        {
            // A linear scan. When no face id matches, the result is null, and callers must handle
            // that case.
            System.Collections.ArrayList allFaces = new System.Collections.ArrayList();
            diary.GetFaces(allFaces);
            foreach (structure.Face face in allFaces)
            {
                if (round.GetFaceId() == face.GetFaceId())
                {
                    return face;
                }
            }
            return null;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Get the face name for the given round in the given diary
        /// </summary>
        public static string GetFaceName(structure.Diary diary, structure.Round round)
        {
            structure.Face face = GetFace(diary, round);
            // Tube and face names are joined with " - " only when both are non-empty. Otherwise
            // whichever one is present is returned, and "" when neither is.
            if (face == null || (face.GetTubeName() == "" && face.GetFaceName() == ""))
            {
                return "";
            }
            else if (face.GetTubeName() == "")
            {
                return face.GetFaceName();
            }
            else if (face.GetFaceName() == "")
            {
                return face.GetTubeName();
            }

            return string.Format("{0} - {1}", face.GetTubeName(), face.GetFaceName());
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Format a chaiange so that it fits nicely in a Word table cell.
        /// </summary>
        private static string FormatChainage(double chainage)
        {
            // Values within 0.005 of a whole number print with no decimals. For example, 120.003
            // becomes "120".
            if (System.Math.Abs(chainage - System.Math.Truncate(chainage)) < 0.005)
            {
                // The "." format has no digit placeholders after the point, so the result is
                // rounded to a whole number.
                return chainage.ToString(".");
            }
            else if (System.Math.Abs(chainage * 10 - System.Math.Truncate(chainage * 10)) < 0.05)
            {
                return chainage.ToString(".0");
            }
            return chainage.ToString(".00");
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Format two chaiages so that it fits nicely in a Word table cell.
        /// </summary>
        private static string FormatChainages(double fromChainage, double toChainage)
        {
            // A chainage below -1e10 counts as "not set". If one end is unset, only the other
            // value is shown.
            bool emptyFrom = fromChainage < -10000000000.0;
            bool emptyTo = toChainage < -10000000000.0;
            if (emptyFrom && emptyTo)
            {
                return "";
            }
            else if (emptyTo)
            {
                return FormatChainage(fromChainage);
            }
            else if (emptyFrom)
            {
                return FormatChainage(toChainage);
            }

            // Shows the range plus its length in metres, whichever order the two ends come in. For
            // example, 100 and 112.5 give "100 - 112.5 (12.5m)".
            return string.Format("{0} - {1} ({2}m)", FormatChainage(fromChainage), FormatChainage(toChainage), FormatChainage(System.Math.Abs(toChainage - fromChainage)));
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Add a blasting round entry to the document
        /// </summary>
        private void AddRoundEntry(structure.Diary diary, structure.Round round)
        {
            //  set up table
            object table = AddTable(2, 4);
            // Header row shading. 0xe6e6e6 is passed as a raw integer to ForegroundPatternColor,
            // and 0 to BackgroundPatternColor.
            SetTableRowColors(table, 1, 1, 4, 0xe6e6e6, 0);
            // Merging must happen before GetTableCell(table, 2, 1) is read, because afterwards
            // that cell spans the whole row.
            MergeCellsOnRow(table, 2, 1, 4);

            //  Include bottom border here only, since the table as a whole has no border.
            object combinedCell = GetTableCell(table, 2, 1);
            object borders = GetProperty(combinedCell, "Borders");
            // Border index 3 is one of the two indices AddTable turns on for the header cells.
            object border = InvokeMethod(borders, "Item", 3);
            SetProperty(border, "Visible", true);
            SetProperty(border, "LineWidth", 2);	//wdLineWidth075pt

            SetCellText(table, 1, 1, PriveLia.RockSupport.Properties.Resource.strExportShiftLogToWordRound + " " + round.GetRoundNumber());
            SetCellText(table, 1, 2, string.Format("{0:d} {0:t}", round.GetDate()));
            SetCellText(table, 1, 3, GetFaceName(diary, round));
            SetCellText(table, 1, 4, FormatChainages(round.GetFromChainage(), round.GetToChainage()));
            SetCellText(table, 2, 1, round.GetComment());
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Get a list of the rounds under some node of the diary tree.
        /// </summary>
        private static System.Collections.Generic.List<structure.Round> GetRounds(structure.DiaryItem diaryItem)
        {
            System.Collections.ArrayList rounds = new System.Collections.ArrayList();
            diaryItem.GetRounds(rounds);
            // The items are copied from the untyped ArrayList into a typed list. An element that
            // is not a Round would throw InvalidCastException here.
            System.Collections.Generic.List<structure.Round> result = new System.Collections.Generic.List<structure.Round>(rounds.Count);
            foreach (structure.Round round in rounds)
            {
                result.Add(round);
            }

            return result;
        }

        //----------------------------------------------------------------------
        /// <summary>  
        /// Return a version of the diary that contains all data for all faces and rounds
        /// refering to structures loaded as DCM Connections.
        /// </summary>
        public static structure.Diary MakeFullDiaryForWordReport(structure.Diary dOriginal)
        {
            System.Collections.ArrayList diaryItemList = new System.Collections.ArrayList();
            System.Collections.ArrayList connectionIdList = new System.Collections.ArrayList();
            System.Collections.ArrayList structureConnectionList = new System.Collections.ArrayList();

            // The report is built on a clone, so clearing rounds and faces below never touches the
            // caller's diary.
            structure.Diary d = dOriginal.CloneElement();
            d.GetDCMConnections(connectionIdList);
            d.GetDiaryItems(diaryItemList);
            for (int i = 0; i < diaryItemList.Count; i++)
            {
                ((structure.DiaryItem)diaryItemList[i]).ClearRounds();
            }
            // All rounds and faces are removed first, then rebuilt only from the loaded DCM
            // connections.
            d.ClearFaces();

            string ModelName = "";
            int outtotalNumberStructures;
            // The value is 1 only for the first connection and 0 for every later one. This passes
            // a first-connection flag to the Transfer calls.
            int aFirstDis = 1;
            foreach (string id in connectionIdList)
            {
                structure.Structure s = new structure.Structure();
                s.LoadStructure(id, structureConnectionList, ref ModelName, out outtotalNumberStructures, null, 0);
                s.TransferFacesToDiary(d, aFirstDis);
                s.TransferRoundsToDiary(d, aFirstDis);
                // Each structure is disposed straight after its data has been transferred into the
                // diary.
                s.Dispose();
                aFirstDis = 0;
            }
            return d;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Get a list of the shifts under some node of the diary tree.
        /// </summary>
        private static System.Collections.Generic.List<structure.Shift> GetShifts(structure.DiaryItem diaryItem)
        {
            System.Collections.ArrayList shifts = new System.Collections.ArrayList();
            diaryItem.GetShifts(shifts);
            System.Collections.Generic.List<structure.Shift> result = new System.Collections.Generic.List<structure.Shift>(shifts.Count);
            foreach (structure.Shift shift in shifts)
            {
                result.Add(shift);
            }

            return result;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Return a nicely formatted time interval 
        /// </summary>
        private string TimeIntervalAsString(System.DateTime time0, System.DateTime time1)
        {
            // When the start and end times are equal, only one time is shown, for example "08:00"
            // rather than "08:00 - 08:00".
            if (time0 == time1)
            {
                return string.Format("{0:t}", time0);
            }

            return string.Format("{0:t} - {1:t}", time0, time1);
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Add a shift log entry to the document
        /// </summary>
        private void AddShift(structure.Shift shift, int shiftNo)
        {
            //  set up table
            object table = AddTable(2, 3);
            SetTableRowColors(table, 1, 1, 3, 0xe6e6e6, 0);
            MergeCellsOnRow(table, 2, 1, 3);

            //  Include bottom border here only, since the table as a whole has no border.
            object combinedCell = GetTableCell(table, 2, 1);
            object borders = GetProperty(combinedCell, "Borders");
            object border = InvokeMethod(borders, "Item", 3);
            SetProperty(border, "Visible", true);
            SetProperty(border, "LineWidth", 2);	//wdLineWidth075pt
            
            string headerText = string.Format("{0} - {1} {2}", shift.GetParentTaskName(), PriveLia.RockSupport.Properties.Resource.strShiftLogCommentShiftText, shiftNo);
            SetCellText(table, 1, 1, headerText);
            SetCellText(table, 1, 2, TimeIntervalAsString(shift.GetFromDateTime(), shift.GetToDateTime()));
            SetCellText(table, 1, 3, shift.GetName());
            // The shift comment is pasted as RTF through the clipboard, whereas the other cells
            // are set as plain text.
            SetCellRtfText(table, 2, 1, shift.GetComment());
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Add a diary item (= blasting rounds and shifts at the same chainage on one day) to the document.
        /// </summary>
        public void AddDiaryItem(structure.Diary diary, structure.DiaryItem diaryItem, bool includeBlastingInformation)
        {
            //  START NEW PAGE (LEAVE THE FIRST PAGE UN-TOUCHED!)

            //  REPORT DATE AND CHAINAGE
            object paragraph = this.NewParagraph();
            // Each diary item starts on a new page.
            this.SetProperty(paragraph, "PageBreakBefore", true);
            this.SetParagraphText(paragraph, string.Format("{0:d} - " + PriveLia.RockSupport.Properties.Resource.strExportShiftLogToWordDiary, diaryItem.GetDateTime()));
            this.SetFont(this.GetProperty(paragraph, "Range"), "Arial", 14, true);
            this.NewParagraph();

            System.Collections.Generic.List<structure.Round> rounds = GetRounds(diaryItem);
            System.Collections.Generic.List<structure.Shift> shifts = GetShifts(diaryItem);

            //  ROUND ENTRIES
            if (includeBlastingInformation)
            {
                if (rounds.Count > 0)
                {
                    this.AddRoundEntry(diary, rounds[0]);
                }
                for (int i = 1; i < rounds.Count; ++i)
                {
                    this.SetParagraphText(this.NewParagraph(), "\u000B");
                    this.AddRoundEntry(diary, rounds[i]);
                }
                if (shifts.Count > 0)
                {
                    // The separator before the shifts is added only when blasting information was
                    // written, so that the first shift sits directly below the heading otherwise.
                    this.SetParagraphText(this.NewParagraph(), "\u000B");
                }
            }

            //  FIRST SHIFT TABLE GOES BELOW THE LINE WITH THE CHAINAGES
            if (shifts.Count > 0)
            {
                this.AddShift(shifts[0], 1);
            }

            //  SUBSEQUENT SHIFT TABLES NEED ONE LINEFEED IN BETWEEN EACH TABLE (THE END OF THE TABLE ALREADY GIVES ONE)
            for (int i = 1; i < shifts.Count; ++i)
            {
                this.SetParagraphText(this.NewParagraph(), "\u000B");
                this.AddShift(shifts[i], i + 1);
            }

            //  SET GRAMMAR AS CHECKED SO THAT THERE WON'T BE ANY RED SQUIGGLES EVERYWHERE
            object document = this.GetProperty(m_Application, "ActiveDocument");
            this.SetProperty(document, "GrammarChecked", true);
            this.SetProperty(document, "SpellingChecked", true);
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Return a TextRange at the end of the document.
        /// </summary>
        private object GetEndOfDocument()
        {
            object activeWindow = this.GetProperty(m_Document, "ActiveWindow");
            object selection = this.GetProperty(activeWindow, "Selection");
            // Moves the selection to the end of the whole story before collapsing, so new content
            // lands after everything already written.
            this.InvokeMethod(selection, "EndOf", 6); //wdStory
            object range = this.GetProperty(selection, "Range");
            this.InvokeMethod(range, "Collapse", 0); //wdCollapseEnd
            return range;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Save the current document to a file.
        /// </summary>
        public void SaveAs(string filename)
        {
            // Only the filename and the fifth argument (AddToRecentFiles, set to false) are given.
            // Every other argument is left to Word's default.
            this.InvokeMethod(m_Document, "SaveAs", filename, NONE, NONE, NONE, false);
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Inserts a page break at the end of the document
        /// </summary>
        public void InsertPageBreak()
        {
            object endOfDocument = this.GetEndOfDocument();
            this.InvokeMethod(endOfDocument, "InsertBreak", 7); //wdPageBreak
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Add a paragraph at the end of the active document.
        /// </summary>
        private object NewParagraph()
        {
            object content = this.GetProperty(m_Document, "Content");
            object paragraphs = this.GetProperty(content, "Paragraphs");
            object para = this.InvokeMethod(paragraphs, "Add");
            return para;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Return a TextRange with its end collapsed to the beginning of the paragraph.
        /// </summary>
        private object GetParagraphInsertionPoint(object paragraph)
        {
            object outerRange = this.GetProperty(paragraph, "Range");
            // Collapsing to the start means InsertBefore puts the text ahead of the paragraph
            // mark, inside the new paragraph.
            this.InvokeMethod(outerRange, "Collapse", 1); //wdCollapseStart
            return outerRange;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Add a new paragraph at the end of the active document.
        /// </summary>
        public void AddText(string text)
        {
            this.SetParagraphText(this.NewParagraph(), text);
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Set the text of a paragraph.
        /// </summary>
        private void SetParagraphText(object paragraph, string text)
        {
            object range = this.GetParagraphInsertionPoint(paragraph);
            this.InvokeMethod(range, "InsertBefore", text);
        }

        internal void SetName(string name)
        {
            SetProperty(m_Document, "Name", name);
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Wraps calling InvokeMember on an object.
        /// </summary>
        private object InvokeMethod(object instance, string method, object[] parameters)
        {
            // All Word calls go through IDispatch by name, so a misspelled member only fails at
            // run time, with a reflection or COM exception.
            object result = instance.GetType().InvokeMember(
                method,
                BindingFlags.InvokeMethod,
                null,
                instance,
                parameters);
            return result;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Wraps calling InvokeMember on an object.
        /// </summary>
        private object InvokeMethod(object instance, string method)
        {
            object result = instance.GetType().InvokeMember(
                method,
                BindingFlags.InvokeMethod,
                null,
                instance,
                new object[0]);

            return result;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Wraps calling InvokeMember on an object.
        /// </summary>
        private object InvokeMethod(object instance, string method, object arg0)
        {
            object result = instance.GetType().InvokeMember(
                method,
                BindingFlags.InvokeMethod,
                null,
                instance,
                new object[] { arg0 });

            return result;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Wraps calling InvokeMember on an object.
        /// </summary>
        private object InvokeMethod(object instance, string method, object arg0, object arg1)
        {
            object result = instance.GetType().InvokeMember(
                method,
                BindingFlags.InvokeMethod,
                null,
                instance,
                new object[] { arg0, arg1 });

            return result;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Wraps calling InvokeMember on an object.
        /// </summary>
        private object InvokeMethod(object instance, string method, object arg0, object arg1, object arg2)
        {
            object result = instance.GetType().InvokeMember(
                method,
                BindingFlags.InvokeMethod,
                null,
                instance,
                new object[] { arg0, arg1, arg2 });

            return result;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Wraps calling InvokeMember on an object.
        /// </summary>
        private object InvokeMethod(object instance, string method, object arg0, object arg1, object arg2, object arg3)
        {
            object result = instance.GetType().InvokeMember(
                method,
                BindingFlags.InvokeMethod,
                null,
                instance,
                new object[] { arg0, arg1, arg2, arg3 });

            return result;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Wraps calling InvokeMember on an object.
        /// </summary>
        private object InvokeMethod(object instance, string method, object arg0, object arg1, object arg2, object arg3, object arg4)
        {
            object result = instance.GetType().InvokeMember(
                method,
                BindingFlags.InvokeMethod,
                null,
                instance,
                new object[] { arg0, arg1, arg2, arg3, arg4 });

            return result;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Wraps calling InvokeMember on an object.
        /// </summary>
        private object GetProperty(object instance, string propertyName)
        {
            object result = instance.GetType().InvokeMember(
                propertyName,
                BindingFlags.GetProperty,
                null,
                instance,
                new object[0]);

            return result;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Wraps getting an indexed property on an object.
        /// </summary>
        private object GetIndexedProperty(object instance, string propertyName, int index)
        {
            object result = instance.GetType().InvokeMember(
                propertyName,
                BindingFlags.GetProperty,
                null,
                instance,
                new object[] { index });

            return result;
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Wraps calling InvokeMember on an object.
        /// </summary>
        private void SetProperty(object instance, string propertyName, object value)
        {
            instance.GetType().InvokeMember(propertyName, BindingFlags.SetProperty, null, instance, new object[] { value });
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Gets an enumeration value from the Word library.
        /// </summary>
        private object GetWordEnumerator(string enumName, string enumeratorName)
        {
            return GetEnumerator(m_Assembly, "Microsoft.Office.Interop.Word." + enumName, enumeratorName);
        }

        //----------------------------------------------------------------------
        /// <summary>
        /// Gets an enumeration value from one of the office assemblies.
        /// </summary>
        private object GetEnumerator(Assembly assembly, string enumName, string enumeratorName)
        {
            Type enumeration = assembly.GetType(enumName);
            if ((enumeration == null) || !enumeration.IsEnum)
            {
                return null;
            }
            // Enum.Parse throws if enumeratorName is not a member. A missing enumeration type
            // returns null instead.
            return Enum.Parse(enumeration, enumeratorName);
        }

        public void Dispose()
        {
        }
        //----------------------------------------------------------------------
        #region Private Data Members
        //----------------------------------------------------------------------
        private static object NONE = Missing.Value;
        #endregion //Private Data Members

    }

    internal class DuplicateSaveEventTimer
    {
        #region Public Interface
        /// <summary>
        /// Call this when a save starts. A ShowWarning read within 500 ms afterwards is treated as
        /// a duplicate of that same save event.
        /// </summary>
        public static void Start()
        {
            m_ShowWarning = false;
            m_Timer = System.Diagnostics.Stopwatch.StartNew();
        }

        public static bool ShowWarning
        {
            get
            {
                // A read within 500 ms of Start suppresses the warning once. Every read resets the
                // timer, so only the first read after Start is timed.
                if (m_Timer != null && m_Timer.ElapsedMilliseconds < 500)
                {
                    Reset();
                    return false;
                }
                else if (m_Timer != null)
                {
                    Reset();
                }
                // With no timer running, this returns the last stored flag: true after any Reset.
                return m_ShowWarning;
            }
        }
        #endregion

        #region Internal Interface
        private static void Reset()
        {
            m_Timer = null;
            m_ShowWarning = true;
        }
        #endregion

        #region Private Member Data
        static Stopwatch m_Timer = null;
        static bool m_ShowWarning = true;
        #endregion

    }
}
