/*
 * Copies locational attributes of features shown in the segment editor grid, meaning line and
 * point extents on reference links, and pastes them onto the features of another selection. Create
 * takes, for a one-cell selection, the attribute that matches the row's reference link. CreateSet
 * collects every line and point extent of each distinct feature of the first feature type it
 * meets, taking the items inside list extents as well. PasteTo handles each writable destination
 * feature once. For each stored attribute it first tries to append to an existing list extent
 * whose sub-type has the same extent type, and otherwise creates an attribute of a locational
 * attribute type the feature does not have yet. Copy then transfers the reference link and
 * position values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Cyvovo.Novapoint.Core.UI.Grid;
using Cyvovo.Novapoint.Core.UI.PropertyEditor;
using Cyvovo.Novapoint.Core.UI.SegmentEditor.Controller;
using Cyvovo.Beldalio.Core.UI.SegmentEditor;

namespace Cyvovo.Novapoint.Core.UI.SegmentEditor.Clipboard
{
    public class LocationalAttributeClipboardItem : ClipboardItem
    {
        /// <summary>
        /// Pairs of a source feature and one of its locational attributes, kept in the order
        /// collected. Pasting walks them in that order.
        /// </summary>
        List<KeyValuePair<QuadriFeatureItem, QuadriBaseLocationalAttribute>> m_locSet = new List<KeyValuePair<QuadriFeatureItem, QuadriBaseLocationalAttribute>>();
        /// <summary>
        /// CreateSet returns an item even when it collected nothing, in which case this returns 0.
        /// </summary>
        public int Count()
        {
            return m_locSet.Count;
        }
        /// <summary>
        /// Always true. The real destination checks happen inside PasteTo, which reports whether
        /// anything was added.
        /// </summary>
        public override bool CanPasteTo(DataGridViewEx grid, IEditor editor)
        {
            return true;
        }

        public LocationalAttributeClipboardItem(QuadriFeatureItem feature, QuadriBaseLocationalAttribute locItem)
        {
            m_locSet.Add(new KeyValuePair<QuadriFeatureItem, QuadriBaseLocationalAttribute>(feature, locItem));
        }
        public   void AddLocationalAttribute(QuadriFeatureItem feature, QuadriBaseLocationalAttribute locItem)
        {
            m_locSet.Add(new KeyValuePair<QuadriFeatureItem, QuadriBaseLocationalAttribute>(feature, locItem));
        }
        /// <summary>
        /// Starts empty so that CreateSet can fill it through AddLocationalAttribute.
        /// </summary>
        public LocationalAttributeClipboardItem()
        {
        }
        /// <summary>
        /// Accepts only a single-cell selection, because any span in rows or columns returns null.
        /// The cell needs a feature controller and its row Tag must be a SegmentInfor, whose
        /// RefLink picks the attribute to copy.
        /// </summary>
        public static LocationalAttributeClipboardItem Create(DataGridViewEx grid, IEditor editor)
        {
            int minRow, maxRow, col, colMax;
            if (!grid.GetSelectionRange(out minRow, out maxRow, out col, out colMax))
                return null;
            if (minRow < maxRow || col < colMax)
                return null;

            DataGridViewCell srcCell = grid[col, minRow];
            FeatureAttributeCellController controller = srcCell.Tag as FeatureAttributeCellController;
            if (controller == null || controller.Feature == null)
                return null;

            SegmentInfor info = grid.Rows[minRow].Tag as SegmentInfor;
            if (info == null)
                return null;


            QuadriLocationalAttributeSet locSet = controller.Feature.LocationalAttributes;
            // Finds the first line or point extent on the row's reference link, searching inside
            // list extents too. If the feature has none on that link, nothing is copied.
            QuadriBaseLocationalAttribute locItem = FindLoccationalAttr(locSet, info.RefLink);
            if (locItem == null)
                return null;
            
            return new LocationalAttributeClipboardItem(controller.Feature, locItem);
        }

        /// <summary>
        /// Walks the selection row by row and left to right, collecting attributes from each
        /// feature once. Only a failed selection-range lookup returns null. Otherwise the returned
        /// item may be empty.
        /// </summary>
        public static LocationalAttributeClipboardItem CreateSet(DataGridViewEx grid, IEditor editor)
        {
            int minRow, maxRow, col, colMax;
            if (!grid.GetSelectionRange(out minRow, out maxRow, out col, out colMax))
                return null;

            // only support attributes of the same feature type
            int refFeatureTypeId = -1;
            //presorved in selected features .
            List<int> processedSrcFeatures = new List<int>();
            LocationalAttributeClipboardItem locationAttClipSet=new LocationalAttributeClipboardItem();
            for (int row = minRow; row <= maxRow; ++row)
            {
                for (int currColumn=col; currColumn<=colMax;currColumn++)
                {
                    DataGridViewCell srcCell = grid[currColumn, row];
                    FeatureAttributeCellController controller = srcCell.Tag as FeatureAttributeCellController;
                    if (controller == null || controller.Feature == null)
                        continue;

                    // Cells on rows whose Tag is not a SegmentInfor are skipped and do not set the
                    // reference feature type.
                    SegmentInfor info = grid.Rows[row].Tag as SegmentInfor;
                    if (info == null)
                        continue;

                    QuadriFeatureItem feature = controller.Feature;
                    // The first accepted feature fixes the feature type. If selected features have
                    // types 7, 9 and 7, the type-9 feature is skipped and both type-7 features are
                    // collected.
                    if (refFeatureTypeId == -1)
                    {
                        refFeatureTypeId = feature.FeatureTypeId;
                    }
                    else if (refFeatureTypeId != feature.FeatureTypeId)
                    {
                        continue;
                    }

                    // Feature ids are compared, so a feature spanning several rows or columns
                    // contributes only once.
                    if (processedSrcFeatures.Contains(feature.FeatureId))
                    {
                        continue;
                    }
                    processedSrcFeatures.Add(feature.FeatureId);
                    QuadriLocationalAttributeSet locSet = controller.Feature.LocationalAttributes;
                    
                    // Adds all of the feature's line and point attributes, not just the one on
                    // this row's link.
                    FindLoccationalAttr(locSet, locationAttClipSet, feature);
                }
            }
            return locationAttClipSet;
        }

        /// <summary>
        /// Walks the set recursively. A list extent is descended through its List, and line and
        /// point extents are appended with their feature. Other extent types are ignored.
        /// </summary>
        private static void FindLoccationalAttr(QuadriBaseLocationalAttributeSet locSet,LocationalAttributeClipboardItem locationAttClipSet, QuadriFeatureItem feature)
        {
            for (int i = 0; i < locSet.Count; ++i)
            {
                QuadriBaseLocationalAttribute locItem = locSet.GetLocationalAttributeAt(i);
                 QuadriExtentType type = locItem.LocationalAttributeType.ExtentType;
                switch(type)
                        {
                    case QuadriExtentType.List:
                        {
                            QuadriListExtentAttribute listLocItem = (QuadriListExtentAttribute)locItem;
                            FindLoccationalAttr(listLocItem.List, locationAttClipSet, feature);
                            break;
                        }
                    case QuadriExtentType.Line:
                        {
                            locationAttClipSet.AddLocationalAttribute(feature, locItem);
                            break;
                        }
                    case QuadriExtentType.Point:
                        {
                            locationAttClipSet.AddLocationalAttribute(feature, locItem);
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Depth-first search that returns the first line or point extent whose RefLink equals
        /// refLink, or null if there is none.
        /// </summary>
        private static QuadriBaseLocationalAttribute FindLoccationalAttr(QuadriBaseLocationalAttributeSet locSet, QuadriRefLink refLink)
        {
            for (int i = 0; i < locSet.Count; ++i)
            {
                QuadriBaseLocationalAttribute locItem = locSet.GetLocationalAttributeAt(i);
                QuadriExtentType type = locItem.LocationalAttributeType.ExtentType;
                switch (type)
                {
                    case QuadriExtentType.List:
                        {
                            QuadriListExtentAttribute listLocItem = (QuadriListExtentAttribute)locItem;
                            QuadriBaseLocationalAttribute attribute = FindLoccationalAttr(listLocItem.List, refLink);
                            if (attribute != null)
                                return attribute;
                            break;
                        }
                    case QuadriExtentType.Line:
                        {
                            QuadriLineExtentAttribute lineItem = (QuadriLineExtentAttribute)locItem;
                            if (lineItem.RefLink.Equals(refLink))
                                return locItem;
                            break;
                        }
                    case QuadriExtentType.Point:
                        {
                            QuadriPointExtentAttribute pointItem = (QuadriPointExtentAttribute)locItem;
                            if (pointItem.RefLink.Equals(refLink))
                                return locItem;
                            break;
                        }
                }
            }
            return null;
        }

        /// <summary>
        /// Visits every cell in the selection, but each destination feature is handled only once.
        /// The return value is the hasValueUpdated flag, which is set when an attribute is added.
        /// </summary>
        public override bool PasteTo(DataGridViewEx grid, IEditor editor, bool isOverride=false)
        {
            int minRow, maxRow, col, colMax;
            if (!grid.GetSelectionRange(out minRow, out maxRow, out col, out colMax))
                return false;
            
            HashSet<QuadriFeatureItem> processedDesFeatures = new HashSet<QuadriFeatureItem>();
            bool hasValueUpdated = false;
            for (int row = minRow; row <= maxRow; ++row)
            {
                DataGridViewRow gridRow = grid.Rows[row];
                for (int currCol = col; currCol <= colMax; currCol++)
                {
                    DataGridViewCell destCell = gridRow.Cells[currCol];
                    FeatureAttributeCellController controller = destCell.Tag as FeatureAttributeCellController;
                    if (controller == null || controller.Feature == null)
                        continue;
                    if (processedDesFeatures.Contains(controller.Feature))// only paste one time.
                        continue;
                    processedDesFeatures.Add(controller.Feature);

                    QuadriLocationalAttributeSet locSet = controller.Feature.LocationalAttributes;

                    // Read-only features receive nothing and a warning is logged for each one.
                    if (controller.Feature.ReadOnly)
                    {
                        SegmentEditorControl.UserLog.WarnFormat(Properties.Resources.CannotPasteToReadonlyFeature);
                        hasValueUpdated = false;
                        continue;
                    }
                    else
                    {
                        // In override mode the feature's existing locational attributes are
                        // removed first. locSet is then read again so that the lookups below work
                        // on the emptied set.
                        if (isOverride)
                        {
                            controller.Feature.RemoveAllLocationalAttributes();
                            locSet = controller.Feature.LocationalAttributes;
                        }
                        foreach (KeyValuePair<QuadriFeatureItem, QuadriBaseLocationalAttribute> locAttClipItem in m_locSet)
                        {
                            QuadriFeatureItem keyItem = locAttClipItem.Key;
                            QuadriBaseLocationalAttribute valueItem = locAttClipItem.Value;
                            // try to find one loc attribute type supports paste this type
                            if (PasteTo(controller.Feature, locSet, valueItem))
                            {
                                hasValueUpdated = true;
                                continue;
                            }

                            // try to find one compound loc attribute type which contains one point/line extend type
                            // then add one list extend loc attribute
                            QuadriLocationalAttributeTypeSet locSetType = controller.Feature.FeatureType.LocationalAttributeTypes;
                            // The |= keeps a success from an earlier clipboard attribute.
                            hasValueUpdated |= PasteTo(controller.Feature, locSetType, locSet, valueItem);
                        }
                    }
                }
            }


            return hasValueUpdated;
        }

        /// <summary>
        /// Tries the existing list extents in order and stops at the first one that accepts the
        /// attribute. Plain line or point attributes already on the feature are not targets here.
        /// </summary>
        private bool PasteTo(QuadriFeatureItem desFeature, QuadriBaseLocationalAttributeSet locSet, QuadriBaseLocationalAttribute clipBoardLoc)
        {
            // try to paste into one of the existing list extend loc attributes
            for (int type = 0; type < locSet.Count; ++type)
            {
                QuadriBaseLocationalAttribute lt = locSet.GetLocationalAttributeAt(type);
                var extType = lt.LocationalAttributeType.ExtentType;
                if (extType == QuadriExtentType.List)
                {
                    QuadriListExtentAttribute listOfEx = (QuadriListExtentAttribute)lt;

                    if (PasteTo(desFeature, listOfEx, clipBoardLoc))
                    {                        
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Looks for a locational attribute type the feature does not have yet. A list type
        /// qualifies when its first sub-type matches the clipboard extent type, and a plain type
        /// when its own extent type matches. The first match is created and filled. For example,
        /// with types A (a Line list, already present), B (Point) and C (a Point list), a point
        /// attribute is skipped past A and created as B.
        /// </summary>
        private bool PasteTo(QuadriFeatureItem desFeature, QuadriLocationalAttributeTypeSet locSetType, QuadriLocationalAttributeSet locSet, QuadriBaseLocationalAttribute clipBoardLoc)
        {
            // try to find one compound loc attribute type which contains one point/line extend type
            // then add one list extend loc attribute
            for (int type = 0; type < locSetType.Count; ++type)
            {
                QuadriLocationalAttributeType lt = locSetType[type];
                QuadriBaseLocationalAttribute locItem;
                if (locSet.TryGetLocationalAttribute(lt.Id, out locItem))
                    continue;
                QuadriExtentType subExType = lt.ExtentType;
                if (subExType == QuadriExtentType.List)
                {
                    // Only the first sub-type of a list type is inspected.
                    subExType = lt.SubLocationalAttributeTypes[0].ExtentType;
                    if (subExType == clipBoardLoc.LocationalAttributeType.ExtentType)
                    {
                        QuadriListExtentAttribute pointListAtt = locSet.CreateNewLocationalAttribute(lt.Id) as QuadriListExtentAttribute;             
                        // The new list attribute is filled through the list overload, whose result
                        // is returned here.
                        return PasteTo(desFeature, pointListAtt, clipBoardLoc);                       
                    }                  
                }
                 else if (subExType == clipBoardLoc.LocationalAttributeType.ExtentType)
                {
                    QuadriBaseLocationalAttribute item = locSet.CreateNewLocationalAttribute(lt.Id);
                    // Both extent types were checked equal just above, so Copy's casts match the
                    // created attribute.
                    Copy(clipBoardLoc, item);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the net element shared by the two locational attributes, or null if they do not refer to the same one
        /// </summary>
        /// <param name="loc1"></param>
        /// <param name="loc2"></param>
        /// <returns></returns>
        public static QuadriNetElementItem IsSameNetElement(QuadriBaseLocationalAttribute loc1,QuadriBaseLocationalAttribute loc2)
        {
            // loc2 is cast to the same extent class as loc1, so both must share an extent type.
            // The list paste checks the clipboard type against the list's sub-type before calling
            // this. List and other extent types give null.
            switch (loc1.LocationalAttributeType.ExtentType)
            {
                case QuadriExtentType.Line:
                    if (((QuadriLineExtentAttribute)loc1).RefLink.Equals(((QuadriLineExtentAttribute)loc2).RefLink))
                        return ((QuadriLineExtentAttribute)loc1).RefLink;
                    break;
                case QuadriExtentType.Point:
                    if (((QuadriPointExtentAttribute)loc1).RefLink.Equals(((QuadriPointExtentAttribute)loc2).RefLink))
                        return ((QuadriPointExtentAttribute)loc1).RefLink;
                    break;
                default:
                    return null;
            }
            return null;
        }

        /// <summary>
        /// Accepts the attribute only when its extent type equals the list's first sub-type. It
        /// refuses, with a warning, when any entry already in the list is on the same reference
        /// link. Otherwise it appends a new entry and copies the values into it.
        /// </summary>
        private bool PasteTo(QuadriFeatureItem desFeature, QuadriListExtentAttribute listOfEx, QuadriBaseLocationalAttribute clipBoardLoc)
        {
            QuadriExtentType subExType = listOfEx.LocationalAttributeType.SubLocationalAttributeTypes[0].ExtentType;
            if (clipBoardLoc.LocationalAttributeType.ExtentType == subExType)
            {
                QuadriLocationalAttributeList locSet = listOfEx.List;
                for (int i = 0; i < locSet.Count; ++i)
                {
                    QuadriBaseLocationalAttribute locItem =locSet.GetLocationalAttributeAt(i);
                    QuadriNetElementItem otheronjectBase = IsSameNetElement(locItem, clipBoardLoc);
                    if (otheronjectBase!=null)
                    {
                        // The warning names the destination feature and the shared net element.
                        SegmentEditorControl.UserLog.WarnFormat(Properties.Resources.PasteLocSameNetElement, desFeature, otheronjectBase);
                        return false;
                    }
                }
                QuadriBaseLocationalAttribute ext = locSet.CreateNewLocationalAttribute();
                Copy(clipBoardLoc, ext);
                return true;
            }
            return false;
        }

        /// <summary>
        /// A line copies RefLink, Start, End and Direction, and a point copies RefLink and
        /// Location. For any other extent type newExt is left as it was.
        /// </summary>
        private void Copy(QuadriBaseLocationalAttribute clipBoardLoc, QuadriBaseLocationalAttribute newExt)
        {
            switch (clipBoardLoc.LocationalAttributeType.ExtentType)
            {
                case QuadriExtentType.Line:
                    {
                        QuadriLineExtentAttribute oldLine = (QuadriLineExtentAttribute)clipBoardLoc;
                        QuadriLineExtentAttribute newLine = (QuadriLineExtentAttribute)newExt;
                        newLine.RefLink = oldLine.RefLink;
                        newLine.Start = oldLine.Start;
                        newLine.End = oldLine.End;
                        newLine.Direction = oldLine.Direction;
                        break;
                    }
                case QuadriExtentType.Point:
                    {
                        QuadriPointExtentAttribute oldPoint = (QuadriPointExtentAttribute)clipBoardLoc;
                        QuadriPointExtentAttribute newPoint = (QuadriPointExtentAttribute)newExt;
                        newPoint.RefLink = oldPoint.RefLink;
                        newPoint.Location = oldPoint.Location;
                        break;
                    }
            }
        }
    }
}
