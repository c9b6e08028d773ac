using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

using TelmeDor;
using MiriRel;
using GalveNia;
using MessageText = TelmeDor.CommonText;   // common texts
using CommonText = TelmeDor.CommonText;         // common texts
using Display = CalraDor.Display;          // common display things

namespace JALDERIO.ECAT
{
    /// <summary>
    /// Module view providing the module handling for EtherCAT slaves
    /// </summary>
    public class ModulesView : UserControl
    {
        /// <summary>
        /// Slave currently shown; set by Init and read by every handler. The button handlers test
        /// it for null before acting, and Init sets it back to null when loading fails.
        /// </summary>
        private Slave actSlave = null;
        /// <summary>
        /// Holds only the modules whose vendorId equals the slave's vendId, filtered in Init. Every
        /// module lookup in this control searches this list, so a module of another vendor is never
        /// offered or matched.
        /// </summary>
        private List<tModule> actModules = null;
        // Fix dimensions of the window
        private int minWidth = 300;
        private int minHeight = 200;
        /// <summary>
        /// Shared by both trees. Keys stored in it: "VendorIcon", "GeneralSlotIcon", a module ident
        /// as eight hex digits (ident 0x1A2B gives "00001A2B"), a module class name, and the
        /// decimal slot counter for slots that carry their own picture.
        /// </summary>
        private ImageList imglstCommon = new ImageList();
        private enum scanStates
        {
            stIdle = 0,
            IsListReady,
            stErrClear,            // Delete last read errors
            reqSDOInfo,            // Request of the SDO informations for the PDO mapping entries
            respSDOInfo,           // Wait for the answer(s)
            reqDetectCmd,          // Request the module detection
            respDetectCmd,         // Wait for command OK or error
            reqReadModList,        // Request the module list at index F030
            respReadModList,       // Wait for answer
            applyModList,          // Apply detected modules
            stError
        }

        public ModulesView()
        {
            // A row height of 20 leaves room around each node's icon. Both check boxes stay
            // disabled, so the user cannot change them here.
            InitializeComponent();
            treeView_DeviceSlots.ItemHeight = 20;       // Set the icon height
            treeView_AvailableModules.ItemHeight = 20;  // Set the icon height
            checkBox_SlotAddressToStartup.Enabled = false;
            checkBox_SlotConfigToStartup.Enabled = false;
            SetMyFormStyle();
        }
        /// <summary>
        /// Set the style of this form (colors), except elements which faster worked by Designer
        /// </summary>
        private void SetMyFormStyle()
        {
            // SuspendLayout and ResumeLayout bracket the color changes, so the control lays itself
            // out after the whole batch rather than after each property set.
            this.SuspendLayout();

            // Set the button colors
            nctButton_AddModule.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_RemoveModule.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText);
            nctButton_ScanModules.SetColors(Display.ColorActiveBack, Display.ColorActiveText, Display.ColorActiveBorder, Display.ColorSelectedText, Color.Blue);
            // Check box
            checkBox_SlotConfigToStartup.BackColor = this.BackColor;
            checkBox_SlotConfigToStartup.ForeColor = this.ForeColor;
            checkBox_SlotAddressToStartup.BackColor = this.BackColor;
            checkBox_SlotAddressToStartup.ForeColor = this.ForeColor;

            this.ResumeLayout();
        }
        /// <summary>
        /// Initialize the view with the slave details, the available module list and vendor list (for icons loading)
        /// </summary>
        /// <param name="sl"></param>
        /// <param name="modules"></param>
        /// <param name="vendors"></param>
        public void Init(Slave sl, List<tModule> modules, List<Vendor> vendors)
        {
            try
            {
                // Reloads only when a different, non-null slave with a slot description arrives.
                // Calling Init again with the slave already shown leaves the trees, and any scan
                // in progress, as they are.
                if (sl != null && sl != actSlave && sl.slotDescription != null)
                {
                    actSlave = sl;
                    actModules = null;
                    treeView_DeviceSlots.Nodes.Clear();
                    treeView_AvailableModules.Nodes.Clear();
                    
                    scanState = scanStates.stIdle;

                    if (modules != null)
                    {
                        // Null entries are dropped here, so the later loops can read module
                        // members without null checks.
                        actModules = modules.FindAll(rModule => rModule != null && rModule.vendorId == sl.vendId);
                    }
                    // The image list is built before both fills, because they pick icons by
                    // testing for keys in it. InitImageList also clears the list, which removes
                    // the previous slave's slot pictures; fillTV_DeviceSlots then adds the new
                    // slave's pictures again.
                    InitImageList(imglstCommon, vendors);
                    fillTV_DeviceSlots();
                    fillTV_AvailableModules(null);      // Fill all available module if the slot is free
                }
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(null, "Module view initialization error!\n" + ex.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                // Clearing actSlave makes the button handlers ignore clicks. It also lets a later
                // Init with the same slave retry, because the inequality test at the top passes
                // again.
                actSlave = null;
            }
        }
        /// <summary>
        /// Fill the tree view of the available device with the current slot capabilities (properties)
        /// </summary>
        /// <param name="activeSlot">is the slot description, if is null all the available module will be listed</param>
        private void fillTV_AvailableModules(tSlot activeSlot)
        {
            // The root node is rebuilt on every call, so the tree shows only the modules for the
            // given slot. Nodes[0] below always refers to this root.
            treeView_AvailableModules.Nodes.Clear();
            treeView_AvailableModules.Nodes.Add("Available Modules");
            treeView_AvailableModules.ImageList = imglstCommon;
            treeView_AvailableModules.Nodes[0].ImageKey = "VendorIcon";
            treeView_AvailableModules.Nodes[0].SelectedImageKey = "VendorIcon";
            // Nodes matched for the slot are collected here first and attached to the tree only in
            // the grouping pass after both matching loops. This lets the ident loop skip modules
            // that the class loop already took.
            List<TreeNode> slotModules = new List<TreeNode>();
            try
            {
                if (actModules != null)
                {
                    if (activeSlot != null)
                    {
                        // Fill modules only if the module class in the slot's module class list - module class numbers
                        if (activeSlot.ModulClassList != null)
                        {
                            // For each class the slot accepts, every vendor module of that class
                            // is added. These nodes show the name followed by the ident in hex,
                            // e.g. "Name [0x00001A2B]".
                            foreach (tModuleClass actModulClass in activeSlot.ModulClassList)
                            {
                                foreach (tModule actModule in actModules)
                                {
                                    if (actModulClass.Class == actModule.ModuleClass)
                                    {
                                        TreeNode modNode = new TreeNode();
                                        modNode.Text = actModule.Name.Text() + " [0x" + actModule.ModuleIdent.ToString("X8") + "]";
                                        modNode.Tag = actModule;
                                        modNode.ImageKey = "VendorIcon";
                                        modNode.SelectedImageKey = "VendorIcon";

                                        slotModules.Add(modNode);
                                        // Set the image if the module has one
                                        if (actModule.Image != null)
                                        {
                                            // The icon rule used by every node builder here: a
                                            // module with its own picture uses its hex ident key,
                                            // provided InitImageList could convert that picture;
                                            // otherwise it keeps the vendor icon and does not fall
                                            // back to its class icon. A module without a picture
                                            // takes its class icon when one was loaded.
                                            string serchKey = actModule.ModuleIdent.ToString("X8");
                                            if (imglstCommon.Images.Keys.Contains(serchKey))
                                            {
                                                modNode.ImageKey = serchKey;
                                                modNode.SelectedImageKey = serchKey;
                                            }
                                        }
                                        else if (actModule.ModuleClass != null && imglstCommon.Images.Keys.Contains(actModule.ModuleClass))
                                        {
                                            modNode.ImageKey = actModule.ModuleClass;
                                            modNode.SelectedImageKey = actModule.ModuleClass;
                                        }
                                    }
                                }
                            }
                        }
                        // Fill modules only if the module ident is in the slot's module ident list - module ident numbers
                        if(activeSlot.ModuleIdent != null)
                        {
                            // Modules named by ident in the slot description are added as well,
                            // unless a node for the same ident was already collected, for example
                            // by the class loop above.
                            foreach (uint actIdent in activeSlot.ModuleIdent)
                            {
                                foreach (tModule actModul in actModules)
                                {
                                    if (actModul.ModuleIdent == actIdent)
                                    {
                                        bool found = false;
                                        // Linear scan over the collected nodes; found stays true
                                        // once any node carries the same ident.
                                        foreach (TreeNode slotMod in slotModules)
                                        {
                                            if (slotMod.Tag is tModule)
                                            {
                                                found |= (slotMod.Tag as tModule).ModuleIdent == actModul.ModuleIdent;
                                            }
                                        }
                                        if (!found)
                                        {
                                            TreeNode modNode = new TreeNode();
                                            // Nodes added by ident show the plain name, without
                                            // the hex ident suffix that class-matched nodes get.
                                            modNode.Text = actModul.Name.Text();
                                            modNode.Tag = actModul;
                                            modNode.ImageKey = "VendorIcon";
                                            modNode.SelectedImageKey = "VendorIcon";
                                            slotModules.Add(modNode);
                                            // Set the image if the module has one
                                            if (actModul.Image != null)
                                            {
                                                string serchKey = actModul.ModuleIdent.ToString("X8");
                                                if (imglstCommon.Images.Keys.Contains(serchKey))
                                                {
                                                    modNode.ImageKey = serchKey;
                                                    modNode.SelectedImageKey = serchKey;
                                                }
                                            }
                                            else if(actModul.ModuleClass != null && imglstCommon.Images.Keys.Contains(actModul.ModuleClass))
                                            {
                                                modNode.ImageKey = actModul.ModuleClass;
                                                modNode.SelectedImageKey = actModul.ModuleClass;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // With no slot given, every vendor module is listed flat under the root,
                        // without class grouping.
                        if (actModules != null)
                        {
                            foreach (tModule actList in actModules)
                            {
                                TreeNode modTreeNode = new TreeNode();
                                modTreeNode.Text = actList.Name.Text();
                                modTreeNode.Tag = actList;
                                modTreeNode.ImageKey = "VendorIcon";
                                modTreeNode.SelectedImageKey = "VendorIcon";
                                // Set the image if the module has one
                                if (actList.Image != null)
                                {
                                    string imageKey = actList.ModuleIdent.ToString("X8");
                                    if (imglstCommon.Images.Keys.Contains(imageKey))
                                    {
                                        modTreeNode.ImageKey = imageKey;
                                        modTreeNode.SelectedImageKey = imageKey;
                                    }
                                }
                                else if (actList.ModuleClass != null && imglstCommon.Images.Keys.Contains(actList.ModuleClass))
                                {
                                    modTreeNode.ImageKey = actList.ModuleClass;
                                    modTreeNode.SelectedImageKey = actList.ModuleClass;
                                }
                                treeView_AvailableModules.Nodes[0].Nodes.Add(modTreeNode);
                            }
                        }
                        treeView_AvailableModules.Nodes[0].Expand();
                        treeView_AvailableModules.Invalidate();
                        // This early return means the grouping pass below runs only when a slot is
                        // given. The root is expanded here because the final lines after the catch
                        // are skipped.
                        return;
                    }
                    // Grouping pass. A module with a class goes under a class node: the one
                    // already built in this call if present, otherwise a new node made from the
                    // first class description with that name found in any of the slave's slots.
                    // Without such a description, or with no class at all, the module sits
                    // directly under the root.
                    foreach (TreeNode modNode in slotModules)
                    {
                        tModule ownModule = (tModule)modNode.Tag;
                        if (ownModule.ModuleClass != null)
                        {
                            bool moduleIsInClass = false;
                            // Look for the class in the actual tree
                            foreach (TreeNode classNode in treeView_AvailableModules.Nodes[0].Nodes)
                            {
                                // Class nodes are told apart from module nodes by their
                                // tModuleClass tag.
                                if (classNode.Tag is tModuleClass && (classNode.Tag as tModuleClass).Class == ownModule.ModuleClass)
                                {
                                    classNode.Nodes.Add(modNode);
                                    moduleIsInClass = true;
                                    break;
                                }
                            }
                            // Look for the class in the slot but not found in current list
                            if (!moduleIsInClass)
                            {
                                tModuleClass searcedClass = null;
                                // Searches all slots of the slave, not just the selected one; the
                                // null check makes the first slot holding a matching class win.
                                foreach (tSlot actSlot in actSlave.slotDescription.slots)
                                {
                                    if (searcedClass == null && actSlot.ModulClassList != null)
                                    {
                                        foreach (tModuleClass actlist in actSlot.ModulClassList)
                                        {
                                            if (actlist.Class == ownModule.ModuleClass)
                                            {
                                                searcedClass = actlist;
                                                break;
                                            }
                                        }
                                    }
                                }
                                if(searcedClass != null)
                                {
                                    TreeNode moduleClassNode = new TreeNode();
                                    moduleClassNode.Text = searcedClass.Name.Text();
                                    // The class node uses the class name as its icon key, which is
                                    // the key under which InitImageList stores class pictures.
                                    moduleClassNode.ImageKey = searcedClass.Class;
                                    moduleClassNode.SelectedImageKey = searcedClass.Class;
                                    moduleClassNode.Tag = searcedClass;
                                    moduleClassNode.Nodes.Add(modNode);
                                    treeView_AvailableModules.Nodes[0].Nodes.Add(moduleClassNode);
                                }
                                else
                                {
                                    treeView_AvailableModules.Nodes[0].Nodes.Add(modNode);
                                }
                            }
                        }
                        else
                        {
                            treeView_AvailableModules.Nodes[0].Nodes.Add(modNode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception stops the filling with a message. Nodes added so far stay in the
                // tree, and the root is still expanded below.
                VELRETORMessageBox.Show(null, "Module list filling error occured! \n" + ex.Message, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
            }
            treeView_AvailableModules.Nodes[0].Expand();
            treeView_AvailableModules.Invalidate();
        }
        /// <summary>
        /// Fill the tree view of the device slots with all slot.
        /// </summary>
        private void fillTV_DeviceSlots()
        {
            try
            {
                // Rebuilt from scratch on each call. Existing slot and module nodes are discarded,
                // and the module children are restored from actSlave.slotConfiguration below.
                treeView_DeviceSlots.Nodes.Clear();
                treeView_DeviceSlots.Nodes.Add("Device Slots");
                treeView_DeviceSlots.ImageList = imglstCommon;
                treeView_DeviceSlots.Nodes[0].ImageKey = "VendorIcon";
                treeView_DeviceSlots.Nodes[0].SelectedImageKey = "VendorIcon";

                if (actSlave.slotDescription.slots != null)
                {
                    Bitmap actBmap;
                    // slotCounter numbers slot instances across all slot types. It becomes both
                    // the tag's instanceIdentifier and the key into slotConfiguration. Example:
                    // slot A with MaxInstances 2 and slot B with 3 give nodes (1) A, (2) A, (3) B,
                    // (4) B, (5) B with identifiers 0 to 4.
                    int slotCounter = 0;
                    foreach (tSlot actSlot in actSlave.slotDescription.slots)
                    {
                        // A slot with MaxInstances 0 or -1 adds no node and uses no counter value.
                        if (actSlot.MaxInstances > -1)
                        {
                            for (int i = 0; i < actSlot.MaxInstances; i++)
                            {
                                // Each instance gets its own clone, so setting instanceIdentifier
                                // leaves the shared description and the other instances alone.
                                tSlot myActSlot = actSlot.Clone();
                                myActSlot.instanceIdentifier = slotCounter;
                                TreeNode actTreeNode = new TreeNode(actSlot.Name.Text());
                                actTreeNode.Text = "(" + (slotCounter + 1) + ") " + actTreeNode.Text;
                                if (actSlot.ImageData16x14 != null)
                                {
                                    // A slot picture is stored under the instance's counter as a
                                    // decimal string, so every instance of that slot adds its own
                                    // copy. If conversion fails, the general slot icon is used.
                                    if ((actBmap = convBmap(actSlot.ImageData16x14)) != null)
                                    {
                                        imglstCommon.Images.Add(slotCounter.ToString(), actBmap);
                                        actTreeNode.ImageKey = slotCounter.ToString();
                                        actTreeNode.SelectedImageKey = slotCounter.ToString();
                                    }
                                    else
                                    {
                                        actTreeNode.ImageKey = "GeneralSlotIcon";
                                        actTreeNode.SelectedImageKey = "GeneralSlotIcon";
                                    }
                                }
                                else
                                {
                                    actTreeNode.ImageKey = "GeneralSlotIcon";
                                    actTreeNode.SelectedImageKey = "GeneralSlotIcon";
                                }
                                actTreeNode.Tag = myActSlot;
                                // A saved assignment for this instance becomes a child node. An
                                // ident with no match among the vendor's modules leaves the slot
                                // empty in the tree, while the entry stays in slotConfiguration.
                                if (actSlave.slotConfiguration.Count > 0 && actSlave.slotConfiguration.ContainsKey((uint)slotCounter))
                                {
                                    TreeNode modNode = ConvertModuleToTreeNode(actSlave.slotConfiguration[(uint)slotCounter]);
                                    if(modNode != null)
                                    {
                                        actTreeNode.Nodes.Add(modNode);
                                    }
                                }
                                slotCounter++;
                                treeView_DeviceSlots.Nodes[0].Nodes.Add(actTreeNode);
                            }
                        }
                    }
                }
                // ExpandAll shows every slot together with its assigned module.
                treeView_DeviceSlots.ExpandAll();
                treeView_DeviceSlots.Invalidate();
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(null, "Slot filling error occured! \n" + ex.Message, CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
            }
        }
        /// <summary>
        /// Converting the description of a module (uint number module ident) to a tree node:
        /// Name, image and tag (module detail struct) to be able to show in a tree view
        /// </summary>
        /// <param name="modulIdent">is the module ident number</param>
        /// <returns>the description of a module in a TreeNode type converted from the ModuleIdent uint number</returns>
        private TreeNode ConvertModuleToTreeNode(uint modulIdent)
        {
            // Returns a node for the first vendor module with the given ident, using the same name
            // and icon rules as the available list. Returns null when no module matches, and also
            // when the search throws, for example while actModules is still null.
            TreeNode newModuleTreeNode = null;
            try
            {
                foreach (tModule actModule in actModules)
                {
                    if (actModule.ModuleIdent == modulIdent)
                    {
                        newModuleTreeNode = new TreeNode();
                        newModuleTreeNode.Text = actModule.Name.Text();
                        newModuleTreeNode.Tag = actModule;
                        newModuleTreeNode.ImageKey = "VendorIcon";
                        newModuleTreeNode.SelectedImageKey = "VendorIcon";
                        // Set the image if the module has one
                        if (actModule.Image != null)
                        {
                            string imageKey = actModule.ModuleIdent.ToString("X8");
                            if (imglstCommon.Images.Keys.Contains(imageKey))
                            {
                                newModuleTreeNode.ImageKey = imageKey;
                                newModuleTreeNode.SelectedImageKey = imageKey;
                            }
                        }
                        else if (actModule.ModuleClass != null && imglstCommon.Images.Keys.Contains(actModule.ModuleClass))
                        {
                            newModuleTreeNode.ImageKey = actModule.ModuleClass;
                            newModuleTreeNode.SelectedImageKey = actModule.ModuleClass;
                        }
                        return newModuleTreeNode;
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Count the instances of all slots and then add all slot to the list with the right tSlot data
        /// </summary>
        /// <param name="iSlotDescription">the description slot structure</param>
        /// <param name="deviceSlotList">the list of the device slot to fill</param>
        /// <returns>false if the description is empty or filling error occured</returns>
        public static bool FillSlotProperties(tSlots iSlotDescription, ref List<tSlot> deviceSlotList)
        {
            // Static counterpart of the slot expansion in fillTV_DeviceSlots. It yields one cloned
            // tSlot per instance, in the same order and numbering, and adds each instance's PDO
            // and index offsets, so list positions match the slot keys used in slotConfiguration.
            try
            {
                if (iSlotDescription.slots != null)
                {
                    int slotCounter = 0;
                    // The caller's list is replaced, not appended to. When the description has no
                    // slots, false is returned and the caller's list is left as it was. If an
                    // exception occurs midway, false is returned, but the new, partly filled list
                    // has already been handed back.
                    deviceSlotList = new List<tSlot>(0);
                    foreach (tSlot actSlot in iSlotDescription.slots)
                    {
                        if (actSlot.MaxInstances > -1)
                        {
                            for (int i = 0; i < actSlot.MaxInstances; i++)
                            {
                                tSlot actNewSlot = actSlot.Clone();
                                actNewSlot.instanceIdentifier = slotCounter;
                                // The slot's own increment wins over the description-wide one, and
                                // -1 means unset. The offset is multiplied by the counter across
                                // all slot types, not by the instance number within a type.
                                // Example: SlotPdoIncrement 0x10 on the third instance overall
                                // (counter 2) gives instancePdoIncrement 0x20. When neither value
                                // is set, the cloned value stays.
                                if (actNewSlot.SlotPdoIncrement > -1)
                                {
                                    actNewSlot.instancePdoIncrement = actNewSlot.SlotPdoIncrement * slotCounter;
                                }
                                else if (iSlotDescription.SlotPdoIncrement > -1)
                                {
                                    actNewSlot.instancePdoIncrement = iSlotDescription.SlotPdoIncrement * slotCounter;
                                }
                                // Index increments follow the same priority and multiplication;
                                // they move the object index of slot-dependent entries.
                                if (actNewSlot.SlotIndexIncrement > -1)
                                {
                                    actNewSlot.instanceIndexIncrement = actNewSlot.SlotIndexIncrement * slotCounter;
                                }
                                else if (iSlotDescription.SlotIndexIncrement > -1)
                                {
                                    actNewSlot.instanceIndexIncrement = iSlotDescription.SlotIndexIncrement * slotCounter;
                                }
                                slotCounter++;
                                deviceSlotList.Add(actNewSlot);
                            }
                        }
                    }
                    // Returns true even when no instance was added, for example when every slot
                    // has MaxInstances 0.
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        private void nctButton_AddModule_Click(object sender, EventArgs e)
        {
            // Assigns the module selected on the right to the slot selected on the left. It needs
            // a slot node (not the root or a module node) and a module node (not the root or a
            // class node); otherwise nothing happens. Exceptions are swallowed without a message.
            try
            {
                if (actSlave != null)
                {
                    uint slotId;
                    uint moduleId;
                    TreeNode actSlotNode = null;
                    TreeNode actModuleNode = null;
                    // Searching for the right slot
                    if (treeView_DeviceSlots.Nodes != null && treeView_DeviceSlots.SelectedNode != null && treeView_DeviceSlots.SelectedNode.Tag != null && treeView_DeviceSlots.SelectedNode.Tag is tSlot)
                    {
                        actSlotNode = treeView_DeviceSlots.SelectedNode;
                    }
                    if(treeView_AvailableModules.Nodes != null && treeView_AvailableModules.SelectedNode != null && treeView_AvailableModules.SelectedNode.Tag != null && treeView_AvailableModules.SelectedNode.Tag is tModule)
                    {
                        actModuleNode = treeView_AvailableModules.SelectedNode;
                    }
                    if(actSlotNode != null && actModuleNode != null)
                    {
                        // A slot takes one module; a slot node that already has a child is
                        // refused.
                        if (actSlotNode.Nodes.Count == 0)
                        {
                            if ((actSlotNode.Tag as tSlot).instanceIdentifier > -1)
                            {
                                slotId = (uint)(actSlotNode.Tag as tSlot).instanceIdentifier;
                                moduleId = (actModuleNode.Tag as tModule).ModuleIdent;
                                // The tree and slotConfiguration are checked separately. A key
                                // that exists without a child node is reported, and nothing is
                                // changed.
                                if (!actSlave.slotConfiguration.ContainsKey(slotId))
                                {
                                    actSlave.slotConfiguration.Add(slotId, moduleId);
                                    // A clone is added, so the node also stays in the available
                                    // list. The clone carries the same tModule tag, which the
                                    // remove handler later tests for.
                                    actSlotNode.Nodes.Add((TreeNode)actModuleNode.Clone());
                                    actSlotNode.Expand();
                                    // Needs saving
                                    actSlave.savedSuccesfully = false;
                                    actSlave.slotConfigChanged = true;
                                }
                                else
                                {
                                    VELRETORMessageBox.Show(null, "The module element missing but the slot is already registered!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                                }
                            }
                            else
                            {
                                VELRETORMessageBox.Show(null, "Invalid slot identifier: value less than zero!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                            }
                        }
                        else
                        {
                            VELRETORMessageBox.Show(null, "The slot already contains a module!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Add the module to a slot in the SM object's PDO part
        /// OBSOLATE !!!!!!!!!!!!!!!!!!!
        /// </summary>
        /// <param name="actSlot"></param>
        /// <param name="actModule"></param>
        /// <returns></returns>
        private string AddModuleToSlot_OBSOLETE(tSlot actSlot, tModule actModule)
        {
            // Copies the module's PDOs into the slave's sync managers, searching through all
            // FMMUs: TxPDOs go into the first sync manager named Inputs, RxPDOs into the first one
            // named Outputs. Each PDO is cloned and shifted by the slot's instance offsets, as in
            // AdjustPdoIndex. A PDO whose shifted index already exists in that sync manager is not
            // added, and a warning is shown. Exceptions are swallowed, and the result is the empty
            // string in every case.
            try
            {
                if (actSlave != null)
                {
                    // Store the first if there are more
                    bool actModuleIsInput = false;
                    bool actModuleIsOutput = false;
                    foreach (FMMU actFm in actSlave.fmmu)
                    {
                        foreach (SM actSm in actFm.sm)
                        {
                            if (actSm.name == FMMUName.Inputs && !actModuleIsInput)
                            {
                                foreach (PDO modulePdo in actModule.TxPDOs)
                                {
                                    // We must clone to avoid changes in the PDO configurations
                                    PDO actPdo = PDO.ClonePDO(modulePdo);
                                    // Example: PDO index 0x1A00 with instancePdoIncrement 0x20
                                    // becomes 0x1A20. Entries flagged DependOnSlot move by
                                    // instanceIndexIncrement in the same way.
                                    if (actPdo.DependsOnSlot)
                                    {
                                        actPdo.index += (uint)actSlot.instancePdoIncrement;
                                    }
                                    foreach (Entry actEntry in actPdo.entries)
                                    {
                                        if (actEntry.DependOnSlot)
                                        {
                                            actEntry.index += (uint)actSlot.instanceIndexIncrement;
                                        }
                                    }
                                    // Duplicates are detected by PDO index alone.
                                    if (!actSm.pdos.Exists(lPdo => lPdo.index == actPdo.index))
                                    {
                                        actSm.pdos.Add(actPdo);
                                    }
                                    else
                                    {
                                        VELRETORMessageBox.Show(null, "Error at module add function: the addend module already exists!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                                    }
                                }
                                actModuleIsInput = true;
                            }
                            if (actSm.name == FMMUName.Outputs && !actModuleIsOutput)
                            {
                                foreach (PDO modulePdo in actModule.RxPDOs)
                                {
                                    // We must clone to avoid changes in the PDO configurations
                                    PDO actPdo = PDO.ClonePDO(modulePdo);
                                    if (actPdo.DependsOnSlot)
                                    {
                                        actPdo.index += (uint)actSlot.instancePdoIncrement;
                                    }
                                    foreach (Entry actEntry in actPdo.entries)
                                    {
                                        if (actEntry.DependOnSlot)
                                        {
                                            actEntry.index += (uint)actSlot.instanceIndexIncrement;
                                        }
                                    }
                                    if (!actSm.pdos.Exists(lPdo => lPdo.index == actPdo.index))
                                    {
                                        actSm.pdos.Add(actPdo);
                                    }
                                    else
                                    {
                                        VELRETORMessageBox.Show(null, "Error at module add function: the addend module already exists!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                                    }
                                }
                                actModuleIsOutput = true;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            return "";
        }
        /// <summary>
        /// Remove a module from the actual slot
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void nctButton_RemoveModule_Click(object sender, EventArgs e)
        {
            try
            {
                // Acts only when a module node in the slot tree is selected. Its parent is then
                // the slot node, whose tag holds the instance number used as the slotConfiguration
                // key.
                if (actSlave != null && treeView_DeviceSlots.Nodes != null && treeView_DeviceSlots.SelectedNode != null && treeView_DeviceSlots.SelectedNode.Tag != null && treeView_DeviceSlots.SelectedNode.Tag is tModule)
                {
                    TreeNode parentNode = treeView_DeviceSlots.SelectedNode.Parent;
                    if ((parentNode.Tag as tSlot).instanceIdentifier > -1)
                    {
                        // Selecting the slot first moves the selection off the node about to be
                        // cleared. This raises AfterSelect, which refills the available list for
                        // that slot and disables the remove button.
                        treeView_DeviceSlots.SelectedNode = parentNode;
                        parentNode.Nodes.Clear();
                        // Removing an absent key does nothing, so the tree and the dictionary both
                        // end up empty for this slot either way.
                        actSlave.slotConfiguration.Remove((uint)(parentNode.Tag as tSlot).instanceIdentifier);
                        // needs saving
                        actSlave.savedSuccesfully = false;
                        actSlave.slotConfigChanged = true;
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        private void checkBox_SlotConfigToStartup_CheckedChanged(object sender, EventArgs e)
        {

        }

        private void nctButton_ScanModules_Click(object sender, EventArgs e)
        {
            try
            {
                // Only the low four bits of the AL state are compared, so flag bits above them do
                // not change the result. With the EtherCAT state codes Init 1, PreOp 2, Bootstrap
                // 3, SafeOp 4 and Op 8, every state except Init passes.
                if (actSlave != null && ((ushort)actSlave.ALstate & 0xf) >= 2)     // State PreOp at least needed
                {
                    // With no slot nodes, detected modules would have nowhere to go, so the scan
                    // is refused.
                    if (treeView_DeviceSlots.Nodes[0].Nodes.Count > 0)
                    {
                        if (VELRETORMessageBox.Show(null, "Current module settings will be overwritten!\nContinue?", CommonText.TextQuestion, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Question, VELRETORMessageBoxDefaultButton.Button1) == VELRETORDialogResult.Yes)
                        {
                            // Only the IsListReady step uses this counter.
                            timeoutCounter = 10;          // 1 sec (CSP time for communication) timeout for answers
                            scanState = scanStates.IsListReady;
                            timerIsRunning = true;
                        }
                    }
                    else
                    {
                        VELRETORMessageBox.Show(null, "Slots are missing!", CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                    }
                }
                else
                {
                    VELRETORMessageBox.Show(null, "To use this function the slave should be in PreOp state at least!", CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                }
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(null, "Undexpected error occured: \n" + ex.Message, CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
            }
        }

        private scanStates scanState;
        /// <summary>
        /// Message shown by the stError step; it is set together with the switch to stError.
        /// </summary>
        string errString;
        int timeoutCounter;
        bool timerIsRunning = false;
        /// <summary>
        /// Expected reply count, reused by two phases: entry descriptions (reqSDOInfo to
        /// respSDOInfo) and value reads (reqReadModList to respReadModList).
        /// </summary>
        int pRespCountExpected = 0;
        /// <summary>
        /// Module idents read from 0xF030 subindexes 1 and up, in subindex order. respReadModList
        /// fills it and applyModList consumes it.
        /// </summary>
        private List<uint> detectedModuleList;
        /// <summary>
        /// Start and control sequence of the activity. Needs to be called periodically through the scanning period.
        /// </summary>
        public void ToDo()
        {
            try
            {
                // Each call runs at most one step and then returns, so replies can arrive between
                // calls. Waiting steps leave the state unchanged and are retried on the next call.
                if (timerIsRunning)
                {
                    switch (scanState)
                    {
                        // Check does the internal object list is ready
                        case scanStates.IsListReady:
                            // Timeout example: timeoutCounter starts at 10 and is compared before
                            // it is decremented. So 11 calls with the list not ready pass, and the
                            // 12th, seeing -1, raises the error.
                            if (actSlave.mailCoE.IsListRdy())       // Bool: it is true if all available object list is ready
                            {
                                scanState = scanStates.stErrClear;
                            }
                            else if (timeoutCounter-- < 0)           // Counter if there is no initiation
                            {
                                errString = "OD list missing!";
                                scanState = scanStates.stError;
                            }
                            else if (actSlave.mailCoE.GetListState() == InfoState.NotExist)
                            {
                                // The object list is requested when its state shows it was never
                                // asked for; later calls just wait for it.
                                actSlave.mailCoE.SetListState(InfoState.Init);  // Request the list
                            }
                            break;
                        // Clear the existing error 
                        case scanStates.stErrClear:
                            // Object 0xF030 must be in the parameter list; otherwise the scan
                            // stops with an error.
                            if (actSlave.mailCoE.ParamList.ContainsKey(0xf030))
                            {
                                foreach (tCoESDO actOd in actSlave.mailCoE.ParamList.Values)
                                {
                                    // For 0xF002 and 0xF030, a failed or absent object description
                                    // is set back to Init so it is asked again, and the same is
                                    // done for their entries. Init and Rdy are kept; any other
                                    // state counts as a request in progress and stops the scan as
                                    // busy.
                                    if (actOd.Index == 0xF002 || actOd.Index == 0xF030)
                                    {
                                        switch (actOd.GetComState(0, InfoSelect.OD))
                                        {
                                            case InfoState.Init:
                                            case InfoState.Rdy:
                                                break;
                                            case InfoState.Err:
                                            case InfoState.NotExist:
                                                actOd.SetComState(0, InfoSelect.OD, InfoState.Init);
                                                break;
                                            default:
                                                errString = "Error: Interface busy!";
                                                scanState = scanStates.stError;
                                                break;
                                        }
                                        // The break inside the switch only leaves the switch, so
                                        // this check is what leaves the object loop.
                                        if (scanState == scanStates.stError)
                                        {
                                            break;
                                        }
                                        if (actOd.EntryList.Values != null)
                                        {
                                            foreach (tCoEEntry actEntry in actOd.EntryList.Values)
                                            {
                                                if (actEntry != null && actEntry.InfoReqState != InfoState.Init && actEntry.InfoReqState != InfoState.Rdy)
                                                {
                                                    if (actEntry.InfoReqState == InfoState.Err || actEntry.InfoReqState == InfoState.NotExist)
                                                    {
                                                        actEntry.InfoReqState = InfoState.Init;
                                                    }
                                                    else
                                                    {
                                                        errString = "Error: Interface busy!";
                                                        scanState = scanStates.stError;
                                                        // This break leaves only the entry loop. Since
                                                        // scanState is already stError, the check after the
                                                        // object loop keeps the scan from advancing.
                                                        break;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                if (scanState != scanStates.stError)
                                {
                                    scanState = scanStates.reqSDOInfo;
                                }
                            }
                            else
                            {
                                errString = "Detected module list parameter missing!";
                                scanState = scanStates.stError;
                            }
                            break;
                        // Request the SDO info for fields in the objects F002 and F030 for checking before add the module
                        case scanStates.reqSDOInfo:
                            {
                                // The object descriptions of 0xF002 and 0xF030 must be ready
                                // first. While any of them is still pending, the step is left
                                // unchanged and repeated on the next call.
                                bool isOdListReady = true;
                                // Request description subindexes
                                if (actSlave.mailCoE.IsListRdy())
                                {
                                    for (int i = 0; i < actSlave.mailCoE.ListAllObj().Count; i++)
                                    {
                                        if (actSlave.mailCoE.ListAllObjIndex(i) == 0xF002 || actSlave.mailCoE.ListAllObjIndex(i) == 0xF030)
                                        {
                                            InfoState infoStatus;
                                            if ((infoStatus = actSlave.mailCoE.IsSDOInfoRdy(actSlave.mailCoE.ListAllObjIndex(i), 0)) != InfoState.Rdy)
                                            {
                                                if (infoStatus == InfoState.Err)
                                                {
                                                    errString = "Object descripiton error: 0x" + actSlave.mailCoE.ListAllObjIndex(i).ToString("X4");
                                                    scanState = scanStates.stError;
                                                    break;
                                                }
                                                else
                                                {
                                                    isOdListReady = false;
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    errString = "OD list missing!";
                                    scanState = scanStates.stError;
                                    break;
                                }
                                if (!isOdListReady)
                                {
                                    break;
                                }

                                // Then the description of every entry, from subindex 0 up to
                                // MaxSubIndexes, is requested. Example: 0xF030 with MaxSubIndexes
                                // 4 and 0xF002 with 3 give 5 + 4 = 9 expected replies.
                                pRespCountExpected = 0;
                                // Request entry description - all entries for proper operation (the main part)
                                for (ushort i = 0; i < actSlave.mailCoE.ListAllObj().Count; i++)
                                {
                                    if (actSlave.mailCoE.ListAllObjIndex(i) == 0xF002 || actSlave.mailCoE.ListAllObjIndex(i) == 0xF030)
                                    {
                                        for (byte j = 0; j <= actSlave.mailCoE.GetObject(actSlave.mailCoE.ListAllObjIndex(i)).MaxSubIndexes; j++)
                                        {
                                            actSlave.mailCoE.IsSDOInfoRdy(actSlave.mailCoE.ListAllObjIndex(i), j);   // Request entry descriptions for proper operation
                                        }
                                        pRespCountExpected += actSlave.mailCoE.GetObject(actSlave.mailCoE.ListAllObjIndex(i)).MaxSubIndexes + 1;
                                    }
                                }
                                scanState = scanStates.respSDOInfo;
                                break;
                            }
                        // Read back the SDO info (but eliminate the error code)
                        case scanStates.respSDOInfo:
                            {
                                // Polls the same entries with the same call used to request them.
                                // An entry counts as answered when its description is ready or
                                // reported as not existing; an error on any entry ends the scan.
                                int repsCounter = 0;
                                // Check the expected descriptions were come
                                for (ushort i = 0; i < actSlave.mailCoE.ListAllObj().Count; i++)
                                {
                                    if (actSlave.mailCoE.ListAllObjIndex(i) == 0xF002 || actSlave.mailCoE.ListAllObjIndex(i) == 0xF030)
                                    {
                                        for (byte j = 0; j <= actSlave.mailCoE.GetObject(actSlave.mailCoE.ListAllObjIndex(i)).MaxSubIndexes; j++)
                                        {
                                            InfoState infoStatus = actSlave.mailCoE.IsSDOInfoRdy(actSlave.mailCoE.ListAllObjIndex(i), j);   // Request entry descriptions for proper operation
                                            if (infoStatus == InfoState.Rdy || infoStatus == InfoState.NotExist)
                                            {
                                                repsCounter++;
                                            }
                                            else if (infoStatus == InfoState.Err)
                                            {
                                                errString = "Entry descripton error: 0x" + actSlave.mailCoE.ListAllObjIndex(i).ToString("X4") + ":" + j.ToString("X2");
                                                scanState = scanStates.stError;
                                                return;
                                            }
                                        }
                                    }
                                }
                                // Until all expected replies are in, the step is repeated on the
                                // next call; this step has no timeout.
                                if (repsCounter != pRespCountExpected)
                                {
                                    break;
                                }
                                // Jump to module list reading
                                if (actSlave.mailCoE.ParamList.ContainsKey(0xf002))
                                {
                                    scanState = scanStates.reqDetectCmd;
                                }
                                else
                                {
                                    scanState = scanStates.reqReadModList;
                                }
                                break;
                            }
                        // Request module detection (module identifier check procedure), only if the command is possume
                        case scanStates.reqDetectCmd:
                            scanState = scanStates.respDetectCmd;
                            break;
                        // Check does the command finished and read back the error field
                        case scanStates.respDetectCmd:
                            scanState = scanStates.reqReadModList;
                            break;
                        // Request module list index 0xF030 (identified modules list)
                        case scanStates.reqReadModList:
                            {
                                // Issues one SDO read for each subindex of 0xF030 whose
                                // description is ready, including subindex 0, and counts the
                                // requests. Subindexes whose description is still pending are
                                // neither read nor counted. A value already being read (Run or
                                // Work) stops the scan as busy instead of waiting.
                                pRespCountExpected = 0;
                                InfoState infoState;
                                tCoEEntry rEntry = null;
                                for (byte i = 0; i <= actSlave.mailCoE.GetObject(0xf030).MaxSubIndexes; i++)
                                {
                                    if ((infoState = actSlave.mailCoE.IsSDOInfoRdy(0xf030, i)) == InfoState.Rdy)
                                    {
                                        if (actSlave.mailCoE.GetEntry(0xf030, i, ref rEntry) && rEntry != null)
                                        {
                                            if (rEntry.ValueState != InfoState.Run && rEntry.ValueState != InfoState.Work)
                                            {
                                                if (actSlave.mailCoE.AskReq(MailCoE.typeCoEQue.SDORd, 0xf030, i, CoEValueInfo.Normal))
                                                {
                                                    pRespCountExpected++;
                                                }
                                                else
                                                {
                                                    errString = "Request error!";
                                                    scanState = scanStates.stError;
                                                    return;
                                                }
                                            }
                                            else
                                            {
                                                errString = "Index busy!";
                                                scanState = scanStates.stError;
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            errString = "Entry missing!";
                                            scanState = scanStates.stError;
                                            return;
                                        }
                                    }
                                    else if (infoState == InfoState.Err)
                                    {
                                        errString = "Index error!";
                                        scanState = scanStates.stError;
                                        return;
                                    }
                                }
                                scanState = scanStates.respReadModList;
                                break;
                            }
                        // Read the list (module idents)
                        case scanStates.respReadModList:
                            {
                                int repsCounter = 0;
                                // Check the expected descriptions were come
                                tCoEEntry entryCmd = null;
                                // Counts the reads that have finished (ready, failed or not
                                // existing) over the same subindexes as the request step, and
                                // waits until the count matches.
                                for (byte i = 0; i <= actSlave.mailCoE.GetObject(0xf030).MaxSubIndexes; i++)
                                {
                                    if (actSlave.mailCoE.IsSDOInfoRdy(0xf030, i) == InfoState.Rdy)  // Type info may be needed 
                                    {
                                        if (actSlave.mailCoE.GetEntry(0xf030, i, ref entryCmd) && entryCmd != null)
                                        {
                                            if (entryCmd.ValueState == InfoState.Rdy || entryCmd.ValueState == InfoState.Err || entryCmd.ValueState == InfoState.NotExist)
                                            {
                                                repsCounter++;
                                            }
                                        }
                                    }
                                }
                                if (pRespCountExpected != repsCounter)
                                {
                                    break;
                                }

                                // The reading may run in parallel time to time (logger function), that why read in a second step
                                detectedModuleList = new List<uint>(0);
                                // Reading in second step
                                for (byte i = 0x01; i <= actSlave.mailCoE.GetObject(0xf030).MaxSubIndexes; i++)
                                {
                                    // Values are taken from subindex 1 onward, which skips
                                    // subindex 0; failed reads are skipped too.
                                    if (actSlave.mailCoE.GetEntry(0xf030, i, ref entryCmd) && entryCmd != null && entryCmd.ValueState != InfoState.Err)
                                    {
                                        byte[] db;
                                        // Only 4-byte values are used. BitConverter follows the
                                        // machine's byte order, which is little-endian on x86 and
                                        // x64: bytes 2B 1A 00 00 give ident 0x00001A2B.
                                        if ((db = entryCmd.GetValue(tCoEData.dataSw.Value)) != null && db.Length == 4)
                                        {
                                            detectedModuleList.Add(BitConverter.ToUInt32(db, 0));
                                        }
                                    }
                                }

                                if (detectedModuleList.Count > 0)
                                {
                                    // More idents than slot nodes needs the user's consent;
                                    // applyModList later drops the surplus idents.
                                    if (detectedModuleList.Count > treeView_DeviceSlots.Nodes[0].Nodes.Count)
                                    {
                                        // The gate is closed while the modal box is open, so calls
                                        // arriving meanwhile do nothing instead of running this
                                        // step again.
                                        timerIsRunning = false;
                                        VELRETORDialogResult result = VELRETORMessageBox.Show(this, "There are more detected module than device slot!\n" + CommonText.TextContinue, CommonText.TextWarning, VELRETORMessageBoxButtons.YesNo, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
                                        timerIsRunning = true;
                                        if (result == VELRETORDialogResult.No)
                                        {
                                            // Answering No ends the scan with the slot assignment
                                            // unchanged.
                                            scanState = scanStates.stIdle;
                                            break;
                                        }
                                    }
                                    scanState = scanStates.applyModList;
                                }
                                else
                                {
                                    errString = "Detected modul list is empty,\n no modules was found!";
                                    scanState = scanStates.stError;
                                }
                                break;
                            }
                        // Apply the detected module - module tree back into the module view and the slot configuration of the slave
                        case scanStates.applyModList:
                            {
                                // Idents with no matching vendor module are dropped here, so later
                                // modules move up. Example: detected [A, X, B] with X unknown puts
                                // A in slot 0 and B in slot 1.
                                List<TreeNode> detTreeModulList = new List<TreeNode>(0);
                                // First step: convert the module idents to module-tree-nodes
                                foreach (uint actMod in detectedModuleList)
                                {
                                    tModule actModul;
                                    if ((actModul = actModules.Find(m => m.ModuleIdent == actMod)) != null)
                                    {
                                        TreeNode actModTreeNode;
                                        if ((actModTreeNode = ConvertModuleToTreeNode(actModul.ModuleIdent)) != null)
                                        {
                                            detTreeModulList.Add(actModTreeNode);
                                        }
                                    }
                                }
                                // Second step: Clear all existing conections
                                actSlave.slotConfiguration.Clear();
                                // The slot assignment and all module child nodes are cleared
                                // before filling, so the scan result fully replaces the previous
                                // configuration, including slots beyond the detected count.
                                foreach (TreeNode clearNode in treeView_DeviceSlots.Nodes[0].Nodes)
                                {
                                    clearNode.Nodes.Clear();
                                }
                                // Third step: Apply the module and refresh the slave file
                                int slotCount = 0;
                                foreach (TreeNode applyNode in detTreeModulList)
                                {
                                    // Slots are filled in tree order, and the node at position n
                                    // gets key n. This matches the instanceIdentifier that
                                    // fillTV_DeviceSlots gives the nth slot node. Modules beyond
                                    // the last slot are ignored.
                                    if (slotCount >= treeView_DeviceSlots.Nodes[0].Nodes.Count)
                                    {
                                        break;
                                    }
                                    treeView_DeviceSlots.Nodes[0].Nodes[slotCount].Nodes.Add(applyNode);
                                    // Dictionary.Add throws on a duplicate key. The dictionary was
                                    // cleared above and slotCount grows by one each pass, so every
                                    // key is new.
                                    actSlave.slotConfiguration.Add((uint)slotCount, (applyNode.Tag as tModule).ModuleIdent);
                                    // needs saving
                                    actSlave.savedSuccesfully = false;
                                    actSlave.slotConfigChanged = true;
                                    slotCount++;
                                }
                                treeView_DeviceSlots.ExpandAll();
                                scanState = scanStates.stIdle;
                                break;
                            }
                        // Error handling
                        case scanStates.stError:
                            // The message is shown and the scan returns to idle; the gate is
                            // closed around the box for the same reason as in respReadModList.
                            scanState = scanStates.stIdle;
                            timerIsRunning = false;
                            VELRETORMessageBox.Show(null, errString, CommonText.TextError, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Error, VELRETORMessageBoxDefaultButton.Button1);
                            timerIsRunning = true;
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception in any step is turned into the error state, so its message appears
                // on the next call rather than here.
                errString = "Unexpected error has occured!\n" + ex.Message;
                scanState = scanStates.stError;
            }
        }

        /// <summary>
        /// Convert a 16x14 bitmap to 32bit bitmap
        /// </summary>
        /// <param name="strb"></param>
        /// <returns></returns>
        private static Bitmap convBmap(string strb)
        {
            try
            {
                // Parses the string as hexadecimal byte pairs and loads the bytes as an image file
                // through Bitmap. A picture that is not 16 pixels wide is redrawn onto a 16x16
                // bitmap. Returns null when parsing or loading fails, for example for an
                // odd-length string, where the last two-character Substring throws.
                int newWidth = 16;
                byte[] _Bbuf = new byte[strb.Length / 2];
                int cnt = 0;
                for (int i = 0; i < strb.Length; i += 2)
                {
                    _Bbuf[i / 2] = Convert.ToByte(strb.Substring(i, 2), 16);
                    cnt++;
                    // Bytes are checked in groups of three from the start of the buffer (bytes
                    // 0-2, 3-5, and so on). In a group reading FF 00 FF, the middle byte is set to
                    // FF.
                    if (cnt > 2)
                    {
                        cnt = 0;
                        if (_Bbuf[i / 2 - 2] == 0xFF && _Bbuf[i / 2 - 1] == 0x00 && _Bbuf[i / 2] == 0xFF)
                            _Bbuf[i / 2 - 1] = 0xFF;
                    }
                }
                Bitmap bBmap = new Bitmap(new MemoryStream(_Bbuf));
                if (bBmap.Width != newWidth)
                {
                    // The original is cloned before disposal and drawn scaled over the whole 16x16
                    // target. A 32x28 source, for example, shrinks to 16x16, so its
                    // height-to-width ratio changes.
                    Bitmap tmpB = (Bitmap)bBmap.Clone();
                    bBmap.Dispose();
                    bBmap = new Bitmap(newWidth, newWidth);
                    Graphics gB = Graphics.FromImage(bBmap);
                    gB.DrawImage(tmpB, new Rectangle(0, 0, bBmap.Width, bBmap.Height), 0, 0, tmpB.Width, tmpB.Height, GraphicsUnit.Pixel, new ImageAttributes());
                    gB.Dispose();
                    tmpB.Dispose();
                }
                return bBmap;

            }
            catch
            {
                return null;
            }
        }

        protected override void OnResize(EventArgs e)
        {
            // Lays the control out by hand on each resize. Example at width 593, with 40-pixel
            // buttons and a 372-pixel slot tree: both buttons get x = 296 - 20 = 276; add gets y =
            // 186 - 53 = 133 and remove gets y = 186 + 13 = 199, placing them above and below the
            // middle of the slot tree.
            base.OnResize(e);
            nctButton_AddModule.Location = new Point((this.Width) / 2 - nctButton_AddModule.Width / 2, nctButton_AddModule.Location.Y);
            nctButton_RemoveModule.Location = new Point((this.Width) / 2 - nctButton_RemoveModule.Width / 2, nctButton_RemoveModule.Location.Y);
            nctButton_AddModule.Location = new Point(nctButton_AddModule.Location.X, treeView_DeviceSlots.Height/2 - 4*nctButton_AddModule.Height/3);
            nctButton_RemoveModule.Location = new Point(nctButton_RemoveModule.Location.X, treeView_DeviceSlots.Height / 2 + nctButton_RemoveModule.Height/3 );
            // Each tree gets half the width minus one button width: 296 - 40 = 256 at width 593.
            treeView_DeviceSlots.Size = new Size(this.Width / 2 - nctButton_AddModule.Width, treeView_DeviceSlots.Height);
            treeView_AvailableModules.Size = new Size(treeView_DeviceSlots.Width, treeView_AvailableModules.Height);
            // The right tree starts as far to the right of the center as the slot tree ends to the
            // left of it, using the width set two lines above. With the slot tree at x = 8 and
            // width 256, the gap is 296 - 8 - 256 = 32, so the right tree starts at 328.
            treeView_AvailableModules.Location = new Point(this.Width / 2 + (this.Width/2 - treeView_DeviceSlots.Location.X - treeView_DeviceSlots.Width), treeView_AvailableModules.Location.Y);

        }
        /// <summary>
        /// Initialize the module image list, from hex string as a 16x14 image and as a 32bit bitmap
        /// </summary>
        /// <param name="iImgList">is the image list to initialize</param>
        /// <param name="iVendorList">is the vendor list to find a suitable image if the module has not any</param>
        /// <returns></returns>
        private ImageList InitImageList(ImageList iImgList, List<Vendor> iVendorList)
        {
            // Refills the given list from scratch with the vendor icon, the general slot icon,
            // module pictures keyed by hex ident and class pictures keyed by class name. It reads
            // actSlave and actModules, so Init sets both before calling it. An exception stops the
            // filling with a warning and keeps the keys added so far.
            Bitmap actBmap = null;
            int actIndex = 0;
            try
            {
                if (iImgList != null && iImgList.Images != null)
                {
                    iImgList.Images.Clear();
                }
                // Find the vendor icon first
                if (iVendorList != null)
                {
                    // The vendor's picture is used when the slave's vendor is in the list, and the
                    // slave's group picture otherwise; with no vendor list, neither is tried. If
                    // no picture results, or conversion fails, the question mark picture takes its
                    // place.
                    if ((actIndex = iVendorList.FindIndex(rVendor => rVendor.id == actSlave.vendId)) >= 0)
                    {
                        actBmap = convBmap(iVendorList[actIndex].bmpHexString);
                    }
                    else if (actSlave.GroupImage != null)
                    {
                        actBmap = convBmap(actSlave.GroupImage);
                    }
                }
                iImgList.Images.Add("VendorIcon", (actBmap != null ? actBmap : convBmap(EcatXMLReader.questionMarkHexString)));
                // This key is the fallback for slot nodes without a usable picture of their own.
                iImgList.Images.Add("GeneralSlotIcon", convBmap("424DE6000000000000007600000028000000100000000E000000010004000000000070000000000000000000000000000000000000000000000000008000008000000080800080000000800080008080000080808000C0C0C0000000FF0000FF000000FFFF00FF000000FF00FF00FFFF0000FFFFFF00FFFFFFFFFFFFFFFFF0000000FFFFFFFFF0000000FFFFFFFFF00FFF00F55555FFF00FFF0F55555FFFF00FFFF55555FFFFF00FFF5555555555F00FF55555555555F00FFF5555555555F00FFFF55555FFFFF00FFF0F55555FFFF00FFF00F55555FFF0000000FFFFFFFFF0000000FFFFFFFF"));
                // Add the module icons
                if (actModules != null)
                {
                    foreach (tModule mod in actModules)
                    {
                        if (mod.Image != null)
                        {
                            if ((actBmap = convBmap(mod.Image)) != null)
                            {
                                // Keyed by the ident as eight uppercase hex digits, the same key
                                // the node builders test for.
                                iImgList.Images.Add(mod.ModuleIdent.ToString("X8"), actBmap);
                            }
                        }
                    }
                }
                // Add module class icons
                foreach (tSlot actSlot in actSlave.slotDescription.slots)
                {
                    if(actSlot.ModulClassList != null)
                    {
                        foreach(tModuleClass actModuleClass in actSlot.ModulClassList)
                        {
                            if (actModuleClass.ImageData16x14 != null)
                            {
                                if ((actBmap = convBmap(actModuleClass.ImageData16x14)) != null)
                                {
                                    // The first picture loaded for a class name is kept; later
                                    // slots naming the same class do not replace it.
                                    if (!iImgList.Images.Keys.Contains(actModuleClass.Class))
                                    {
                                        iImgList.Images.Add(actModuleClass.Class, actBmap);
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                VELRETORMessageBox.Show(null, " Module image generation error!\n" + ex.Message, CommonText.TextWarning, VELRETORMessageBoxButtons.OK, VELRETORMessageBoxIcon.Warning, VELRETORMessageBoxDefaultButton.Button1);
            }
            return iImgList;
        }
        /// <summary>
        /// Adjust the indexes of the pdo and it's subindexes (entries) by slot increment
        /// </summary>
        /// <param name="iSlot"></param>
        /// <param name="iPdo"></param>
        /// <returns></returns>
        public static PDO AdjustPdoIndex(tSlot iSlot, PDO iPdo)
        {
            try
            {
                // Works on the result of PDO.ClonePDO. The PDO index moves by the instance's PDO
                // offset when DependsOnSlot is set, and each entry flagged DependOnSlot moves by
                // the instance's index offset. Example: index 0x1600 with offset 0x10 becomes
                // 0x1610. Returns null if any step throws.
                PDO newPdo = PDO.ClonePDO(iPdo);
                if (newPdo.DependsOnSlot)
                {
                    newPdo.index += (uint)iSlot.instancePdoIncrement;
                }
                foreach (Entry actEntry in newPdo.entries)
                {
                    if (actEntry.DependOnSlot)
                    {
                        actEntry.index += (uint)iSlot.instanceIndexIncrement;
                    }
                }
                return newPdo;
            }
            catch
            {
            }
            return null;
        }

        private void treeView_DeviceSlots_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // The remove button is enabled only while a module node is selected. Selecting a slot
            // lists the modules that fit it; selecting the root lists every vendor module.
            nctButton_RemoveModule.Enabled = false;
            if (treeView_DeviceSlots.SelectedNode.Tag is tSlot)
            {
                fillTV_AvailableModules((tSlot)treeView_DeviceSlots.SelectedNode.Tag);
            }
            else if(treeView_DeviceSlots.SelectedNode.Tag is tModule)
            {
                nctButton_RemoveModule.Enabled = true;
            }
            else
            {
                fillTV_AvailableModules(null);
            }
        }

        private void treeView_AvailableModules_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Add is enabled only for module nodes, so the root and class nodes cannot be
            // assigned.
            nctButton_AddModule.Enabled = false;
            if (treeView_AvailableModules.SelectedNode.Tag is tModule)
            {
                nctButton_AddModule.Enabled = true;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private IContainer components = null;
        /// <summary>
        /// Right tree: the modules available for the selected slot, built by
        /// fillTV_AvailableModules.
        /// </summary>
        private TreeView treeView_AvailableModules;
        /// <summary>
        /// Left tree: a root, one node per slot instance tagged with its tSlot, and at most one
        /// module child per slot tagged with its tModule.
        /// </summary>
        private TreeView treeView_DeviceSlots;
        private VELRETORButton nctButton_AddModule;
        private VELRETORButton nctButton_RemoveModule;
        private CheckBox checkBox_SlotConfigToStartup;
        private CheckBox checkBox_SlotAddressToStartup;
        private VELRETORButton nctButton_ScanModules;

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.treeView_AvailableModules = new TreeView();
            this.treeView_DeviceSlots = new TreeView();
            this.checkBox_SlotConfigToStartup = new CheckBox();
            this.checkBox_SlotAddressToStartup = new CheckBox();
            this.nctButton_ScanModules = new VELRETORButton();
            this.nctButton_RemoveModule = new VELRETORButton();
            this.nctButton_AddModule = new VELRETORButton();
            this.SuspendLayout();
            // 
            // treeView_AvailableModules
            // 
            this.treeView_AvailableModules.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right;
            this.treeView_AvailableModules.Location = new Point(337, 6);
            this.treeView_AvailableModules.Name = "treeView_AvailableModules";
            this.treeView_AvailableModules.Size = new Size(249, 372);
            this.treeView_AvailableModules.TabIndex = 0;
            this.treeView_AvailableModules.AfterSelect += new TreeViewEventHandler(this.treeView_AvailableModules_AfterSelect);
            // 
            // treeView_DeviceSlots
            // 
            this.treeView_DeviceSlots.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.treeView_DeviceSlots.Location = new Point(8, 6);
            this.treeView_DeviceSlots.Name = "treeView_DeviceSlots";
            this.treeView_DeviceSlots.Size = new Size(249, 372);
            this.treeView_DeviceSlots.TabIndex = 1;
            this.treeView_DeviceSlots.AfterSelect += new TreeViewEventHandler(this.treeView_DeviceSlots_AfterSelect);
            // 
            // checkBox_SlotConfigToStartup
            // 
            this.checkBox_SlotConfigToStartup.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.checkBox_SlotConfigToStartup.AutoSize = true;
            this.checkBox_SlotConfigToStartup.Location = new Point(20, 386);
            this.checkBox_SlotConfigToStartup.Name = "checkBox_SlotConfigToStartup";
            this.checkBox_SlotConfigToStartup.Size = new Size(193, 17);
            this.checkBox_SlotConfigToStartup.TabIndex = 6;
            this.checkBox_SlotConfigToStartup.Text = "Add module configuration to startup";
            this.checkBox_SlotConfigToStartup.UseVisualStyleBackColor = true;
            this.checkBox_SlotConfigToStartup.CheckedChanged += new EventHandler(this.checkBox_SlotConfigToStartup_CheckedChanged);
            // 
            // checkBox_SlotAddressToStartup
            // 
            this.checkBox_SlotAddressToStartup.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.checkBox_SlotAddressToStartup.AutoSize = true;
            this.checkBox_SlotAddressToStartup.Location = new Point(20, 409);
            this.checkBox_SlotAddressToStartup.Name = "checkBox_SlotAddressToStartup";
            this.checkBox_SlotAddressToStartup.Size = new Size(213, 17);
            this.checkBox_SlotAddressToStartup.TabIndex = 7;
            this.checkBox_SlotAddressToStartup.Text = "Download module address list at startup";
            this.checkBox_SlotAddressToStartup.UseVisualStyleBackColor = true;
            // 
            // nctButton_ScanModules
            // 
            this.nctButton_ScanModules.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.nctButton_ScanModules.BorderColor = SystemColors.GrayText;
            this.nctButton_ScanModules.BorderRounded = true;
            this.nctButton_ScanModules.BorderStyle = VELRETORButton.tBorderStyle.Raised;
            this.nctButton_ScanModules.ButtonState = VELRETORButton.tButtonState.Normal;
            this.nctButton_ScanModules.CaptureFocus = true;
            this.nctButton_ScanModules.EnableBeepByDown = false;
            this.nctButton_ScanModules.EnableStay = false;
            this.nctButton_ScanModules.GlyphImage = null;
            this.nctButton_ScanModules.ImageChangeClick = true;
            this.nctButton_ScanModules.ImageChecked = false;
            this.nctButton_ScanModules.ImageFromTwoBitmap = false;
            this.nctButton_ScanModules.ImageMiddle = false;
            this.nctButton_ScanModules.ImageNextText = false;
            this.nctButton_ScanModules.ImageTransparent = false;
            this.nctButton_ScanModules.ImageZoomFit = false;
            this.nctButton_ScanModules.Inactiv = false;
            this.nctButton_ScanModules.InactivVisible = false;
            this.nctButton_ScanModules.Location = new Point(446, 390);
            this.nctButton_ScanModules.Multiline = false;
            this.nctButton_ScanModules.Name = "nctButton_ScanModules";
            this.nctButton_ScanModules.SelectedColor = SystemColors.Highlight;
            this.nctButton_ScanModules.Size = new Size(140, 30);
            this.nctButton_ScanModules.TabIndex = 8;
            this.nctButton_ScanModules.Text = "Scan Modules";
            this.nctButton_ScanModules.VisibleFocus = true;
            this.nctButton_ScanModules.Click += new EventHandler(this.nctButton_ScanModules_Click);
            // 
            // nctButton_RemoveModule
            // 
            this.nctButton_RemoveModule.BorderColor = SystemColors.GrayText;
            this.nctButton_RemoveModule.BorderRounded = true;
            this.nctButton_RemoveModule.BorderStyle = VELRETORButton.tBorderStyle.Raised;
            this.nctButton_RemoveModule.ButtonState = VELRETORButton.tButtonState.Normal;
            this.nctButton_RemoveModule.CaptureFocus = true;
            this.nctButton_RemoveModule.EnableBeepByDown = false;
            this.nctButton_RemoveModule.EnableStay = false;
            this.nctButton_RemoveModule.GlyphImage = null;
            this.nctButton_RemoveModule.ImageChangeClick = true;
            this.nctButton_RemoveModule.ImageChecked = false;
            this.nctButton_RemoveModule.ImageFromTwoBitmap = false;
            this.nctButton_RemoveModule.ImageMiddle = false;
            this.nctButton_RemoveModule.ImageNextText = false;
            this.nctButton_RemoveModule.ImageTransparent = false;
            this.nctButton_RemoveModule.ImageZoomFit = false;
            this.nctButton_RemoveModule.Inactiv = false;
            this.nctButton_RemoveModule.InactivVisible = false;
            this.nctButton_RemoveModule.Location = new Point(277, 196);
            this.nctButton_RemoveModule.Multiline = false;
            this.nctButton_RemoveModule.Name = "nctButton_RemoveModule";
            this.nctButton_RemoveModule.SelectedColor = SystemColors.Highlight;
            this.nctButton_RemoveModule.Size = new Size(40, 40);
            this.nctButton_RemoveModule.TabIndex = 3;
            this.nctButton_RemoveModule.Text = "X";
            this.nctButton_RemoveModule.VisibleFocus = true;
            this.nctButton_RemoveModule.Click += new EventHandler(this.nctButton_RemoveModule_Click);
            // 
            // nctButton_AddModule
            // 
            this.nctButton_AddModule.Anchor = AnchorStyles.Bottom;
            this.nctButton_AddModule.BorderColor = SystemColors.GrayText;
            this.nctButton_AddModule.BorderRounded = true;
            this.nctButton_AddModule.BorderStyle = VELRETORButton.tBorderStyle.Raised;
            this.nctButton_AddModule.ButtonState = VELRETORButton.tButtonState.Normal;
            this.nctButton_AddModule.CaptureFocus = true;
            this.nctButton_AddModule.EnableBeepByDown = false;
            this.nctButton_AddModule.EnableStay = false;
            this.nctButton_AddModule.GlyphImage = null;
            this.nctButton_AddModule.ImageChangeClick = true;
            this.nctButton_AddModule.ImageChecked = false;
            this.nctButton_AddModule.ImageFromTwoBitmap = false;
            this.nctButton_AddModule.ImageMiddle = false;
            this.nctButton_AddModule.ImageNextText = false;
            this.nctButton_AddModule.ImageTransparent = false;
            this.nctButton_AddModule.ImageZoomFit = false;
            this.nctButton_AddModule.Inactiv = false;
            this.nctButton_AddModule.InactivVisible = false;
            this.nctButton_AddModule.Location = new Point(277, 130);
            this.nctButton_AddModule.Multiline = false;
            this.nctButton_AddModule.Name = "nctButton_AddModule";
            this.nctButton_AddModule.SelectedColor = SystemColors.Highlight;
            this.nctButton_AddModule.Size = new Size(40, 40);
            this.nctButton_AddModule.TabIndex = 2;
            this.nctButton_AddModule.Text = "<<";
            this.nctButton_AddModule.VisibleFocus = true;
            this.nctButton_AddModule.Click += new EventHandler(this.nctButton_AddModule_Click);
            // 
            // ModulesView
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.nctButton_ScanModules);
            this.Controls.Add(this.checkBox_SlotAddressToStartup);
            this.Controls.Add(this.checkBox_SlotConfigToStartup);
            this.Controls.Add(this.nctButton_RemoveModule);
            this.Controls.Add(this.nctButton_AddModule);
            this.Controls.Add(this.treeView_DeviceSlots);
            this.Controls.Add(this.treeView_AvailableModules);
            this.Name = "ModulesView";
            this.Size = new Size(593, 432);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
