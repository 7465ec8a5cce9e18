/*
 * Presents the drawable object categories of a plan drawing as a tri-state check tree and turns
 * check changes into NodeChecked events for the owner. Init builds seven fixed root nodes and
 * their children, and tags each child with the entity value that the event later reports.
 * RockSupportItems refills only the rock support branch, from the supports that are present. The
 * expected order is to construct, call Init, assign MyUserProjectPersistence, then call
 * SetupCheckMarks, which restores the saved check and expand states and then starts listening to
 * AfterCheck. PersistCheckMarks writes the same states back under keys built from the chain of
 * node tags, and CheckButtonMappedBox lets toolbar button names check the matching node.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using PriveLiaClassLibrary.Source;
using structure;

namespace PriveLia.RockSupport
{
    /// <summary>
    /// Derives from TriStateTreeView, whose GetChecked and SetChecked supply the three states
    /// Unchecked, Checked and GreyChecked used throughout this class.
    /// </summary>
    public class ObjectTypeSelector : TriStateTreeView
    {
        public ObjectTypeSelector()
        {
            // Creates the components container that Dispose releases; the tree itself stays empty
            // until Init runs.
            InitializeComponent();
            // Until MyUserProjectPersistence is assigned, PersistCheckMarks and SetupCheckMarks
            // return at once.
            m_UPPersistence = null;
            // Both indexes are set to 1, so a node shows the same image whether or not it is
            // selected.
            ImageIndex = 1;
            SelectedImageIndex = 1;
        }

        /// <summary>
        /// Raised from the AfterCheck handler with a NodeCheckedEventArgs that says whether the
        /// node is now checked and which root, entity or sub-entity changed; a GreyChecked state
        /// raises nothing.
        /// </summary>
        public event EventHandler NodeChecked;

        /// <summary>
        /// Store for saved check marks; SetupCheckMarks and PersistCheckMarks do nothing while it
        /// is null.
        /// </summary>
        public UserProjectPersistence MyUserProjectPersistence
        {
            get {                 return m_UPPersistence;}
            set {                 m_UPPersistence = value;}
        }

        /// <summary>
        /// Write-only: rebuilds the children of the rock support root from the given supports. Init
        /// must have run first, because the setter clears m_rockSupportNode.Nodes.
        /// </summary>
        public List<Support> RockSupportItems
        {
            set
            {
                SuspendLayout();
                int i;
                // Fixed display order of the support branch. The input list's order does not
                // matter, and supports of any type outside this array get no node.
                Type[] arrTypes = new Type[] { typeof(RockSupportBoltGroup),
                                               typeof(RockSpilingBoltGroup),
                                               typeof(ShotCrete),
                                               typeof(SprayedRibs),
                                               typeof(CastedConcreteLining),
                                               typeof(SteelStrap), 
                                               typeof(WireMesh),
                                               typeof(Injection)
                                 };

                // The old children are dropped first, so assigning a list twice still yields a
                // single set of nodes.
                m_rockSupportNode.Nodes.Clear();
                Dictionary<Type, Support> dictSupport = new Dictionary<Type, Support>();

                Type supportType;
                // Keyed by runtime type, so several supports of one type give a single node, built
                // from the last of them in the list. Example: two ShotCrete items and one WireMesh
                // give two nodes, with ShotCrete before WireMesh.
                foreach (Support support in value)
                {
                    supportType = support.GetType();
                    dictSupport[supportType] = support;
                }

                bool bDrawAll = true;
                bool bDrawOne = false;
                // Walks arrTypes rather than the dictionary, so the nodes appear in the fixed
                // order above.
                for (i = 0; i < arrTypes.Length; i++)
                {
                    if (dictSupport.ContainsKey(arrTypes[i]))
                    {
                        KeyValuePair<Type, Support> supportPair = 
                            new KeyValuePair<Type, Support>(arrTypes[i], dictSupport[arrTypes[i]]);

                        // The node text defaults to the support's SupportType string; only the
                        // bolt group branch replaces it with a resource string.
                        TreeNode supportNode = new TreeNode(supportPair.Value.SupportType);
                        if (supportPair.Key == typeof(RockSupportBoltGroup))
                        {                            
                             // The initial check mark comes from RefLine.GetPlanDrawingRSFilter
                             // for this support's index.
                             bDrawOne = RefLine.GetPlanDrawingRSFilter(structure.RockSupportIndex.m_rsiRockBoltGroup);
                             // The tag is what the AfterCheck handler later casts to
                             // RockSupportIndex, and its ToString() becomes part of this node's
                             // persistence key.
                             supportNode.Tag = structure.RockSupportIndex.m_rsiRockBoltGroup;
                             supportNode.Text = Properties.Resource.strTypeSupportBolts;
                             supportNode.Checked = bDrawOne;
                             bDrawAll &= bDrawOne;
                        }else if (supportPair.Key == typeof(RockSpilingBoltGroup)){

                            bDrawOne = RefLine.GetPlanDrawingRSFilter(structure.RockSupportIndex.m_rsiRockSpilingBoltGroup);
                            supportNode.Tag = structure.RockSupportIndex.m_rsiRockSpilingBoltGroup;
                            supportNode.Checked = bDrawOne;
                            bDrawAll &= bDrawOne;
                        }
                        else if (supportPair.Key == typeof(SprayedRibs))
                        {
                            bDrawOne = RefLine.GetPlanDrawingRSFilter(structure.RockSupportIndex.m_rsiSprayedRibs);
                            supportNode.Tag = structure.RockSupportIndex.m_rsiSprayedRibs;
                            supportNode.Checked = bDrawOne;
                            bDrawAll &= bDrawOne;
                        }
                        else if (supportPair.Key == typeof(ShotCrete))
                        {
                            bDrawOne = RefLine.GetPlanDrawingRSFilter(structure.RockSupportIndex.m_rsiShotCrete);
                            supportNode.Tag = structure.RockSupportIndex.m_rsiShotCrete;
                            supportNode.Checked = bDrawOne;
                            bDrawAll &= bDrawOne;
                        }
                        else if (supportPair.Key == typeof(CastedConcreteLining))
                        {
                            bDrawOne = RefLine.GetPlanDrawingRSFilter(structure.RockSupportIndex.m_rsiCastedConcreteLining);
                            supportNode.Tag = structure.RockSupportIndex.m_rsiCastedConcreteLining;
                            supportNode.Checked = bDrawOne;
                            bDrawAll &= bDrawOne;
                        }
                        else if (supportPair.Key == typeof(WireMesh))
                        {
                            bDrawOne = RefLine.GetPlanDrawingRSFilter(structure.RockSupportIndex.m_rsiWireMesh);
                            supportNode.Tag = structure.RockSupportIndex.m_rsiWireMesh;
                            supportNode.Checked = true;
                            bDrawAll &= bDrawOne;
                        }
                        else if (supportPair.Key == typeof(SteelStrap))
                        {
                            bDrawOne = RefLine.GetPlanDrawingRSFilter(structure.RockSupportIndex.m_rsiSteelStrap);
                            supportNode.Tag = structure.RockSupportIndex.m_rsiSteelStrap;
                            supportNode.Checked = true;
                            bDrawAll &= bDrawOne;
                        }
                        else if (supportPair.Key == typeof(Injection))
                        {
                            bDrawOne = RefLine.GetPlanDrawingRSFilter(structure.RockSupportIndex.m_rsiInjection);
                            supportNode.Tag = structure.RockSupportIndex.m_rsiInjection;
                            supportNode.Checked = true;
                            bDrawAll &= bDrawOne;
                        }                

                        m_rockSupportNode.Nodes.Add(supportNode);                        
                    }
                }
                // Pairs with SuspendLayout at the top, so the branch is laid out once after all
                // nodes are added.
                ResumeLayout();
            }
        }

        public structure.RefLine RefLine
        {
            get            {                return m_refLine;}
            set            {                m_refLine = value;}
        }

        /// <summary>
        /// Must run once, before any other member that uses the root fields, since they are null
        /// until here. A second call adds a second set of roots, because Nodes is not cleared.
        /// </summary>
        public void Init()
        {
            m_geologyNode = new TreeNode(Properties.Resource.strTreeNodeGeology);
            m_rockSupportNode = new TreeNode(Properties.Resource.strTreeNodeSupport);
            m_documentNode = new TreeNode(Properties.Resource.strDocuments);            
            m_bgndimageNode = new TreeNode(Properties.Resource.strBackgroundImages);
            m_leakageNode = new TreeNode(Properties.Resource.strLeakage);
            m_blastNode = new TreeNode(Properties.Resource.strBlast);
            m_annotationNode = new TreeNode(Properties.Resource.strDrawingAnnotations);
            
            TreeNode treeNode = null;
            // Root tags are short strings and child tags are entity values. Their ToString() texts
            // form the persistence keys, so renaming a tag loses the states saved under the old
            // key. Example: the geology root is stored under the key \Geo.
            m_geologyNode.Tag = "Geo"; 
            treeNode = new TreeNode(Properties.Resource.strGeologyEntityText);
            treeNode.Tag = GeologyEntity.ge_Text;
            m_geologyNode.Nodes.Add(treeNode);

            treeNode = new TreeNode(Properties.Resource.strGeologyEntityFoliation);
            treeNode.Tag = GeologyEntity.ge_Foliation;
            m_geologyNode.Nodes.Add(treeNode);

            // Q value gets a single sub-node, the Q interval comment, from GetQIntervalNodes.
            treeNode = new TreeNode(Properties.Resource.strGeologyEntityQValue, GetQIntervalNodes());
            treeNode.Tag = GeologyEntity.ge_QValue;
            m_geologyNode.Nodes.Add(treeNode);

            treeNode = new TreeNode(Properties.Resource.strGeologyEntityCrackSet);
            treeNode.Tag = GeologyEntity.ge_CrackSet;
            m_geologyNode.Nodes.Add(treeNode);

            treeNode = new TreeNode(Properties.Resource.strGeologyEntityCrack);
            treeNode.Tag = GeologyEntity.ge_Crack;
            m_geologyNode.Nodes.Add(treeNode);

            treeNode = new TreeNode(Properties.Resource.strGeologyEntityGougeFault);
            treeNode.Tag = GeologyEntity.ge_GougeFault;
            m_geologyNode.Nodes.Add(treeNode);

            treeNode = new TreeNode(Properties.Resource.strGeologyEntityWeaknessZoneLT1);
            treeNode.Tag = GeologyEntity.ge_WeaknessZoneLT1;
            m_geologyNode.Nodes.Add(treeNode);

            treeNode = new TreeNode(Properties.Resource.strGeologyEntityWeaknessZoneGT1);
            treeNode.Tag = GeologyEntity.ge_WeaknessZoneGT1;
            m_geologyNode.Nodes.Add(treeNode);

            // Area and interval each call GetIntervalNodes to get their own new nodes. A TreeNode
            // can have only one parent, so sharing one array between them would throw when the
            // second parent takes the nodes.
            treeNode = new TreeNode(Properties.Resource.strGeologyEntityRockTypeArea, GetIntervalNodes());
            treeNode.Tag = GeologyEntity.ge_RockTypeArea;
            m_geologyNode.Nodes.Add(treeNode);

            treeNode = new TreeNode(Properties.Resource.strGeologyEntityRockTypeInterval, GetIntervalNodes());
            treeNode.Tag = GeologyEntity.ge_RockTypeInterval;
            m_geologyNode.Nodes.Add(treeNode);

            treeNode = new TreeNode(Properties.Resource.strGeologyEntityRockBurstInterval);
            treeNode.Tag = GeologyEntity.ge_RockBurstInterval;
            m_geologyNode.Nodes.Add(treeNode);


             
            //Tag must start with R if its a RockSupportIndex!!!!!
            m_rockSupportNode.Tag = "Rok";

            //Tag must start with D if its a Document!!!!!            
            m_documentNode.Tag = "Doc";
            // Each document child is tagged with a DocumentEntity, which the AfterCheck handler
            // reports as DocumentEntity.
            treeNode = new TreeNode(Properties.Resource.strPhoto);
            treeNode.Tag = DocumentEntity.de_Photo;
            m_documentNode.Nodes.Add(treeNode);
            treeNode = new TreeNode(Properties.Resource.strText);
            treeNode.Tag = DocumentEntity.de_Text;
            m_documentNode.Nodes.Add(treeNode);
            treeNode = new TreeNode(Properties.Resource.strGrouting);
            treeNode.Tag = DocumentEntity.de_Grouting;
            m_documentNode.Nodes.Add(treeNode);
            treeNode = new TreeNode(Properties.Resource.strLabTest);
            treeNode.Tag = DocumentEntity.de_LabTest;
            m_documentNode.Nodes.Add(treeNode);
            treeNode = new TreeNode(Properties.Resource.strMWD);
            treeNode.Tag = DocumentEntity.de_MWD;
            m_documentNode.Nodes.Add(treeNode);

            //Tag must start with B if its a BackgroundImageEntity!!!!            
            m_bgndimageNode.Tag = "Bgi";
            treeNode = new TreeNode(Properties.Resource.strBackgroundImageEntityHardness);
            treeNode.Tag = BackgroundImageEntity.bi_Hardness;
            m_bgndimageNode.Nodes.Add(treeNode);
            treeNode = new TreeNode(Properties.Resource.strBackgroundImageEntityCracked);
            treeNode.Tag = BackgroundImageEntity.bi_Overbreak;
            m_bgndimageNode.Nodes.Add(treeNode);
            treeNode = new TreeNode(Properties.Resource.strBackgroundImageEntityWaterOccurrence);
            treeNode.Tag = BackgroundImageEntity.bi_WaterOccurrence;
            m_bgndimageNode.Nodes.Add(treeNode);
            treeNode = new TreeNode(Properties.Resource.strBackgroundImageEntityPhotoOfSurface);
            treeNode.Tag = BackgroundImageEntity.bi_PhotoOfSurface;
            m_bgndimageNode.Nodes.Add(treeNode);
            treeNode = new TreeNode(Properties.Resource.strBackgroundImageEntityHandSketch);
            treeNode.Tag = BackgroundImageEntity.bi_HandSketch;
            m_bgndimageNode.Nodes.Add(treeNode);

            // Leakage children reuse RockSupportIndex values as tags. The AfterCheck handler tells
            // them apart from support nodes by their parent, not by tag type.
            m_leakageNode.Tag = "Lkg";
            treeNode = new TreeNode(Properties.Resource.strLeakagePoint);
            treeNode.Tag = RockSupportIndex.m_rsiLeakagePoint;
            m_leakageNode.Nodes.Add(treeNode);
            treeNode = new TreeNode(Properties.Resource.strLeakageArea);
            treeNode.Tag = RockSupportIndex.m_rsiLeakageArea;
            m_leakageNode.Nodes.Add(treeNode);
            treeNode = new TreeNode(Properties.Resource.strLeakageInterval);
            treeNode.Tag = RockSupportIndex.m_rsiLeakageInterval;
            m_leakageNode.Nodes.Add(treeNode);
            treeNode = new TreeNode(Properties.Resource.strWaterFrostInterval);
            treeNode.Tag = RockSupportIndex.m_rsiWaterFrostInterval;
            m_leakageNode.Nodes.Add(treeNode);

            // Blast has no children, so only its root check is ever reported.
            m_blastNode.Tag = "Bla";

            m_annotationNode.Tag = "Ann";            
            // The only annotation child, the north arrow, is reported as AnnotationEntity.
            treeNode = new TreeNode(Properties.Resource.strNorthArrows);
            treeNode.Tag = DrawingAnnotationEntity.ae_NorthArrow;
            m_annotationNode.Nodes.Add(treeNode);

            //add the root level nodes to the tree control
            Nodes.Add(m_geologyNode);
            // The root order set here is the display order. CheckButtonMappedBox and the
            // persistence walks address nodes by path or by field, not by position.
            Nodes.Add(m_rockSupportNode);
            Nodes.Add(m_documentNode);
            Nodes.Add(m_bgndimageNode);            
            Nodes.Add(m_leakageNode);
            Nodes.Add(m_blastNode);
            Nodes.Add(m_annotationNode);
        }

        /// <summary>
        /// Hides TreeView.CollapseAll rather than overriding it, so a call made through a TreeView
        /// reference runs the base method instead. Check states are not touched.
        /// </summary>
        public void CollapseAll()
        {
            m_geologyNode.Collapse();
            m_rockSupportNode.Collapse();
            m_documentNode.Collapse();
            m_bgndimageNode.Collapse();
            m_leakageNode.Collapse();
            m_blastNode.Collapse();
            m_annotationNode.Collapse();
        }

        /// <summary>
        /// Saves the state of every node, root by root, into the persistence store.
        /// </summary>
        public void PersistCheckMarks()
        {
            if (m_UPPersistence == null)
            {
                return;
            }
            PersistCheckMarks(m_geologyNode, string.Empty);
            PersistCheckMarks(m_rockSupportNode, string.Empty);
            PersistCheckMarks(m_documentNode, string.Empty);
            PersistCheckMarks(m_bgndimageNode, string.Empty);
            PersistCheckMarks(m_leakageNode, string.Empty);
            PersistCheckMarks(m_blastNode, string.Empty);
            PersistCheckMarks(m_annotationNode, string.Empty);
        }

        /// <summary>
        /// Depth-first: writes this node under its key, then recurses with that key as the
        /// children's parent name. The key is the parent key, a backslash, then Tag.ToString(), so
        /// every node reached needs a non-null Tag.
        /// </summary>
        private void PersistCheckMarks(TreeNode nRoot, string sParentName)
        {
            if (m_UPPersistence == null)
            {
                return;
            }
            string sMyName = sParentName + "\\" + nRoot.Tag.ToString();
            // The value is two letters: U, C or G for unchecked, checked or grey, then E or C for
            // expanded or collapsed. Example: a checked, collapsed node stores CC; a grey, open
            // node stores GE.
            string sPersist = "";
            if (this.GetChecked(nRoot) == TriStateTreeView.CheckState.Unchecked)
            {
                sPersist = "U";
            }
            else if (this.GetChecked(nRoot) == TriStateTreeView.CheckState.Checked)
            {
                sPersist = "C";
            }
            else
            {
                sPersist = "G";
            }

            if (nRoot.IsExpanded)
            {
                sPersist += "E";
            }
            else
            {
                sPersist += "C";
            }
            
            //Persist
            m_UPPersistence.Set(sMyName, sPersist);

            //Children

            for (int i = 0; i < nRoot.Nodes.Count; i++)
            {
                PersistCheckMarks(nRoot.Nodes[i], sMyName);
            }
        }

        /// <remarks>
        /// Call this method later, after the tree has been completely configured
        /// Note, we don't need to do a recursive retrieval of our values, because I
        /// have already safeguarded for that in the retrieve/persist method,
        /// and also, the retrieval goes via "default" states that are iterative
        /// </remarks>
        public void SetupCheckMarks()
        {
            // Returns before the AfterCheck handler is attached, so without a store no NodeChecked
            // event is ever raised.
            if (m_UPPersistence == null)
            {
                return;
            }
            // Subscribing here rather than in Init means user checks are reported only after this
            // method has run.
            AfterCheck += new TreeViewEventHandler(ObjectTypeSelector_AfterCheck);
            
            // The checks restored here each raise NodeChecked; the owner draws once afterwards.
            DoUpdateImage = false;
            SetupCheckMarks(m_geologyNode, string.Empty);
            SetupCheckMarks(m_rockSupportNode, string.Empty);
            SetupCheckMarks(m_documentNode, string.Empty);
            SetupCheckMarks(m_bgndimageNode, string.Empty);
            SetupCheckMarks(m_leakageNode, string.Empty);
            SetupCheckMarks(m_blastNode, string.Empty);
            SetupCheckMarks(m_annotationNode, string.Empty);
            // Set back so that checks made by the user after the restore let the owner draw again.
            DoUpdateImage = true;
        }

        /// <summary>
        /// Whether the owner should draw again when a node is checked: false while the saved check
        /// marks are being restored.
        /// </summary>
        public bool DoUpdateImage { get; private set; } = true;

        /// <summary>
        /// Mirror of the private PersistCheckMarks. It builds the same key, reads the two-letter
        /// value, or uses CE (checked, expanded) when nothing is stored, then applies it and
        /// recurses. A stored value must have at least two characters, since both positions are
        /// read.
        /// </summary>
        private void SetupCheckMarks(TreeNode parentNode, string parentName)
        {
            if (m_UPPersistence == null)
            {
                return;
            }

            string sMyName = "";
            string sDefault = "CE";

            //Find out what this item should be
            sMyName = parentName + "\\" + parentNode.Tag.ToString();
            if (m_UPPersistence.Exists(sMyName) == true)
            {
                sDefault = m_UPPersistence.Get(sMyName);
            }

            //Set it
            if (sDefault[0] == 'C')
            {
                // Any first letter other than C or G, U included, restores unchecked.
                SetChecked(parentNode, CheckState.Checked, true, false);
            }
            else if (sDefault[0] == 'G')
            {
                SetChecked(parentNode, CheckState.GreyChecked, true, false);
            }
            else
            {
                SetChecked(parentNode, CheckState.Unchecked, true, false);                
            }

            // A second letter of E expands the node; any other letter collapses it.
            if (sDefault[1] == 'E')
            {
                parentNode.Expand();        
            }
            else
            {
                parentNode.Collapse();
            }

            //Children                                                
            foreach (TreeNode node in parentNode.Nodes)
            {
                // Children are visited after their parent, so each child's own stored state is
                // applied after whatever the parent's SetChecked did.
                SetupCheckMarks(node, sMyName);
            }
        }

        /// <summary>
        /// Flat pairs: each even index holds a tree path, root text and child text joined by a
        /// backslash, and the next odd index holds the button name mapped to it. The paths use
        /// display texts, not tags, so they match TreeNode.FullPath with the default separator.
        /// There are 24 pairs, 48 strings in all.
        /// </summary>
        private static string[] C_ButtonCheckBoxMap = new string[]
                {                     
                    //RockSupport\\Geology
                    Properties.Resource.strTreeNodeGeology+ "\\" +Properties.Resource.strGeologyEntityText,
                    "m_btnDrawText",
                    
                    Properties.Resource.strTreeNodeGeology+ "\\" +Properties.Resource.strGeologyEntityFoliation,
                    "m_btnDrawFoliation",

                    Properties.Resource.strTreeNodeGeology+ "\\" +Properties.Resource.strGeologyEntityCrackSet,
                    "m_btnDrawCrackSet",

                    Properties.Resource.strTreeNodeGeology+ "\\" +Properties.Resource.strGeologyEntityCrack,
                    "m_btnDrawCrack",

                    Properties.Resource.strTreeNodeGeology+ "\\" +Properties.Resource.strGeologyEntityGougeFault,
                    "m_btnDrawGougeFault",

                    Properties.Resource.strTreeNodeGeology+ "\\" +Properties.Resource.strGeologyEntityWeaknessZoneLT1,
                    "m_btnDrawWeaknessZoneLT1",

                    Properties.Resource.strTreeNodeGeology+ "\\" +Properties.Resource.strGeologyEntityWeaknessZoneGT1,
                    "m_btnDrawWeaknessZoneGT1",
                    
                    Properties.Resource.strTreeNodeGeology+ "\\" +Properties.Resource.strGeologyEntityRockTypeArea,
                    "m_btnDrawRockTypeArea",

                    Properties.Resource.strTreeNodeGeology+ "\\" +Properties.Resource.strGeologyEntityRockTypeInterval,
                    "m_btnDrawRockTypeInterval",

                    Properties.Resource.strTreeNodeGeology+ "\\" +Properties.Resource.strGeologyEntityRockBurstInterval,
                    "m_btnDrawRockBurstInterval",

                    Properties.Resource.strTreeNodeGeology+ "\\" +Properties.Resource.strGeologyEntityQValue,
                    "m_btnDrawQInterval",

                    // Documents
                    Properties.Resource.strDocuments + "\\" + Properties.Resource.strPhoto,
                    "m_btnMakePhoto",

                    Properties.Resource.strDocuments + "\\" + Properties.Resource.strText,
                    "m_btnMakeGeneralDoc",

                    Properties.Resource.strDocuments + "\\" + Properties.Resource.strGrouting,
                    "m_btnMakeInjectionDoc",

                    Properties.Resource.strDocuments + "\\" + Properties.Resource.strLabTest,
                    "m_btnMakeSampleDoc",

                    Properties.Resource.strDocuments + "\\" + Properties.Resource.strMWD,
                    "m_btnMakeMWDDoc",

                    //RockSupport\\Leakage
                    Properties.Resource.strLeakage+ "\\" + Properties.Resource.strLeakagePoint,
                    "m_btnMakeLeakagePoint",

                    //RockSupport\\Leakage
                    Properties.Resource.strLeakage+ "\\" +  Properties.Resource.strLeakageArea,
                    "m_btnMakeLeakageArea",

                    Properties.Resource.strLeakage+ "\\" +  Properties.Resource.strLeakageInterval,
                    "m_btnMakeLeakageInterval",

                    Properties.Resource.strBackgroundImages + "\\" + Properties.Resource.strBackgroundImageEntityHardness,
                    "m_btnInterpHardness",

                    Properties.Resource.strBackgroundImages + "\\" + Properties.Resource.strBackgroundImageEntityCracked,
                    "m_btnInterpCracked",

                    Properties.Resource.strBackgroundImages + "\\" + Properties.Resource.strBackgroundImageEntityWaterOccurrence,
                    "m_btnInterpWaterOccurrence",

                    Properties.Resource.strBackgroundImages + "\\" + Properties.Resource.strBackgroundImageEntityPhotoOfSurface,
                    "m_btnPhotoOfSurface",

                    Properties.Resource.strBackgroundImages + "\\" + Properties.Resource.strBackgroundImageEntityHandSketch,
                    "m_btnHandSketch"
                };

        
        /// <summary>
        /// Check the RockSupport based on the specified button clicked
        /// REM THAT CLICK = CHECK, i.e. its only the "ontick" we see, if you want to
        /// caputre the AfterSelect, then implement similar code in handler as what I have
        /// done with the treeView for that event, if that sense it.
        /// </summary>
        /// <param name="sButtonName">name of button clicked</param>
        public void CheckButtonMappedBox(string sButtonName)
        {
            //Find the box, ignore if none
            int iIndex = 0;
            // Steps two at a time through the button names; when nothing matches, iIndex ends at
            // the array length. Example: m_btnDrawCrack matches at iIndex 6, so the path is read
            // from entry 6.
            for (iIndex = 0; iIndex < C_ButtonCheckBoxMap.Length; iIndex=iIndex+2)
            {
                if (C_ButtonCheckBoxMap[iIndex + 1] == sButtonName)
                {
                    break;
                }
            }
            // An unknown button name leaves the tree unchanged.
            if (iIndex >= C_ButtonCheckBoxMap.Length)
                return;

            string sDesiredTreenodePath = C_ButtonCheckBoxMap[iIndex];

            // Searches only second-level nodes, which is where every mapped path points; the first
            // node with the same FullPath is checked.
            foreach (TreeNode treeNode in Nodes)
            {
                foreach (TreeNode subTreeNode in treeNode.Nodes)
                {
                    if (subTreeNode.FullPath == sDesiredTreenodePath)
                    {
                        this.SetChecked(subTreeNode, TriStateTreeView.CheckState.Checked, true, true);
                        return; //*** EARLY EXIT
                    }
                }
            }
        }
        
        /// <summary>
        /// Turns an AfterCheck into NodeCheckedEventArgs. A grey state is ignored; otherwise the
        /// args say whether the node is checked and what it stands for, and NodeChecked is raised.
        /// </summary>
        void ObjectTypeSelector_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Shows a wait cursor on the containing form for the whole handler; the form is found
            // through Parent.
            using (Wait myCursor = new Wait(Parent.FindForm()))
            {
                NodeCheckedEventArgs ncea = new NodeCheckedEventArgs();
                // GreyChecked is not reported, and this return happens before SuspendLayout.
                if (this.GetChecked(e.Node) == TriStateTreeView.CheckState.GreyChecked)
                {
                    return;
                }
                else if (this.GetChecked(e.Node) == TriStateTreeView.CheckState.Unchecked)
                {
                    ncea.Checked = false;
                }
                else
                {
                    ncea.Checked = true;
                }

                this.SuspendLayout();

                try
                {
                    // Roots are matched first. This order also matters for the Parent.Parent test
                    // further down, which would dereference a null Parent if it were applied to a
                    // root.
                    if (e.Node == m_geologyNode)
                    {
                        ncea.IsGeologyNode = true;
                    }
                    else if (e.Node == m_rockSupportNode)
                    {
                        ncea.IsSupportNode = true;
                    }
                    else if (e.Node == m_documentNode)
                    {
                        ncea.IsDocumentNode = true;
                    }
                    else if (e.Node == m_bgndimageNode)
                    {
                        ncea.IsBgndImageNode = true;
                    }
                    else if (e.Node == m_leakageNode)
                    {
                        ncea.IsLeakageNode = true;
                    }
                    else if (e.Node == m_blastNode)
                    {
                        ncea.IsBlastNode = true;
                    }
                    else if (e.Node == m_annotationNode)
                    {
                        ncea.IsAnnotationNode = true;
                    }
                    else if(e.Node.Parent == m_geologyNode)
                    {
                        // Tag types are compared exactly. A tag of any other type leaves the field
                        // unset, but the event is still raised.
                        if (e.Node.Tag != null && e.Node.Tag.GetType().Equals(typeof(GeologyEntity)))
                        {
                            ncea.GeologyEntity = (GeologyEntity)e.Node.Tag;
                        }
                    }                            
                    else if (e.Node.Parent == m_rockSupportNode)
                    {
                        if (e.Node.Tag != null && e.Node.Tag.GetType().Equals(typeof(RockSupportIndex)))
                        {
                            ncea.SupportType = (RockSupportIndex)e.Node.Tag;
                        }
                    }    
                    else if (e.Node.Parent.Parent == m_geologyNode)
                    {
                        // Third-level nodes exist only under geology (the sub-nodes of Q value and
                        // of rock type area and interval), so both the parent entity and the
                        // sub-entity are reported. Example: checking Strength under rock type area
                        // gives ge_RockTypeArea with gse_Strength.
                        if (e.Node.Parent.Tag != null && e.Node.Parent.Tag.GetType().Equals(typeof(GeologyEntity)))
                        {
                            ncea.GeologyEntity = (GeologyEntity)e.Node.Parent.Tag;
                        }
                        if (e.Node.Tag != null && e.Node.Tag.GetType().Equals(typeof(GeologySubEntity)))
                        {
                            ncea.GeologySubEntity = (GeologySubEntity)e.Node.Tag;
                        }
                    }
                    else if (e.Node.Parent == m_documentNode)
                    {
                        if (e.Node.Tag != null && e.Node.Tag.GetType().Equals(typeof(DocumentEntity)))
                        {
                            ncea.DocumentEntity = (DocumentEntity)e.Node.Tag;
                        }
                    }
                    else if (e.Node.Parent == m_bgndimageNode)
                    {
                        if (e.Node.Tag != null && e.Node.Tag.GetType().Equals(typeof(BackgroundImageEntity)))
                        {
                            ncea.BgndImageEntity = (BackgroundImageEntity)e.Node.Tag;
                        }
                    }
                    else if (e.Node.Parent == m_leakageNode)
                    {
                        if(e.Node.Tag != null && e.Node.Tag.GetType().Equals(typeof(RockSupportIndex)))
                        {
                            // Leakage nodes fill LeakageEntity, not SupportType, even though both
                            // are RockSupportIndex values.
                            ncea.LeakageEntity = (RockSupportIndex)e.Node.Tag;
                        }
                    }
                    else if (e.Node.Parent == m_annotationNode)
                    {
                        if (e.Node.Tag != null && e.Node.Tag.GetType().Equals(typeof(DrawingAnnotationEntity)))
                        {
                            ncea.AnnotationEntity = (DrawingAnnotationEntity)e.Node.Tag;
                        }
                    }                      
                    else
                    {
                        // Any node that matches none of the branches above raises no event.
                        return;
                    }
                    

                    OnNodeChecked(ncea);                    
                }
                catch (Exception)
                {
                    //Any exception here should be ignored
                }
                // Restores layout after listeners have run, so their changes are laid out once.
                this.ResumeLayout(true);
            }
        }

        /// <summary>
        /// Raises NodeChecked only when it has a subscriber.
        /// </summary>
        private void OnNodeChecked(NodeCheckedEventArgs e)
        {
            if (NodeChecked != null)
            {
                NodeChecked(this,e);
            }
        }
        /// <summary>
        /// Creates a single tagged leaf. Each call makes a new node, so each list gets its own
        /// instances.
        /// </summary>
        private void AddTreeNode(List<TreeNode> treeNodes, string text, GeologySubEntity tag)
        {
            TreeNode node = new TreeNode(text);
            node.Tag = tag;
            treeNodes.Add(node); 
        }
        

        /// <summary>
        /// The eight sub-entity leaves. Rock type area and rock type interval each receive their
        /// own copy of this list.
        /// </summary>
        private TreeNode[] GetIntervalNodes()
        {
            List<TreeNode> treeNodes = new List<TreeNode>();
            AddTreeNode(treeNodes, Properties.Resource.strDrawQInterval, GeologySubEntity.gse_QInterval);
            AddTreeNode(treeNodes, Properties.Resource.strDrawRockType, GeologySubEntity.gse_RockType);
            AddTreeNode(treeNodes, Properties.Resource.strDrawStructure, GeologySubEntity.gse_Structure);
            AddTreeNode(treeNodes, Properties.Resource.strDrawTexture, GeologySubEntity.gse_Texture);
            AddTreeNode(treeNodes, Properties.Resource.strDrawGrainSize, GeologySubEntity.gse_GrainSize);
            AddTreeNode(treeNodes, Properties.Resource.strDrawStrength, GeologySubEntity.gse_Strength);
            AddTreeNode(treeNodes, Properties.Resource.strDrawWeatheringDegree, GeologySubEntity.gse_WeatheringDegree);
            AddTreeNode(treeNodes, Properties.Resource.strDrawStrikeDip, GeologySubEntity.gse_StrikeDip);            
            return treeNodes.ToArray();
        }

        /// <summary>
        /// A single leaf for the Q value comment.
        /// </summary>
        private TreeNode[] GetQIntervalNodes()
        {
            List<TreeNode> treeNodes = new List<TreeNode>();
            AddTreeNode(treeNodes, Properties.Resource.strDrawQIntervalComment, GeologySubEntity.QIntervalComment);
            
            return treeNodes.ToArray();
        }

        private TreeNode[] GetImportDrawingMetaDataNodes()
        {
            List<TreeNode> treeNodes = new List<TreeNode>();
            AddTreeNode(treeNodes, Properties.Resource.strDrawQIntervalComment, GeologySubEntity.QIntervalComment);
            return treeNodes.ToArray();
        }
        
        /// <summary>
        /// Releases the components container made in InitializeComponent, then disposes the base
        /// tree view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
                
        #region MemberStore            
        private System.ComponentModel.IContainer components;
        private RefLine m_refLine;
        /// <summary>
        /// The seven roots, created in Init and used by both walks, the check handler and the
        /// support setter.
        /// </summary>
        private TreeNode m_geologyNode;
        private TreeNode m_rockSupportNode;
        private TreeNode m_documentNode;
        private TreeNode m_bgndimageNode;
        private TreeNode m_leakageNode;
        private TreeNode m_blastNode;
        private TreeNode m_annotationNode;        
        private UserProjectPersistence m_UPPersistence;
        #endregion
    }
}
