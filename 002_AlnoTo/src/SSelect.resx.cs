/*
 * Presents a checkbox tree of options. Each node's text starts with a dotted code such as "17.4.2
 * - ", and its Tag, looked up from that code by GetIdxFromOpCode, names a group (0, 20, 21 or 22)
 * and a bit in a 64-bit word. SetVal copies a group's word into the check boxes, GetVal(byte)
 * builds the word back from them, and GetVal(string), CheckVal and the CSV export find or list
 * nodes by the code in their text. The constructor builds only the group-0 nodes, and
 * CompatibilityView adds or removes the nodes of groups 20 and above. When
 * Direct.Config.NewEcatNVRAM is set, user clicks are undone and the tree is refilled from
 * Direct.Common.State.GetEBData; otherwise checking a node checks a sibling it depends on, and
 * unchecking one clears its dependents.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace AlnoTo
{
  /// <summary>
  /// User control filled by a single docked TriStateTreeView; all option state lives in the nodes'
  /// Checked flags and their CBitsIdTag tags, with no separate store.
  /// </summary>
  public class SSelect : UserControl
  {
    /// <summary>
    /// Node tag linking a tree entry to one bit of one option group's 64-bit word, plus an optional
    /// bit in the same or another group that it depends on; -1 in any field means "none".
    /// </summary>
    public class CBitsIdTag
    {
      /// <summary>
      /// Starts false; in the code shown it is only reset to false, by Init and by SetVal when
      /// iClearImportedMark is passed.
      /// </summary>
      public bool Imported = false;
      /// <summary>
      /// Option group number that SetVal and GetVal(byte) match against; the lookup table only
      /// produces 0, 20, 21 or 22.
      /// </summary>
      public int Group = -1;
      /// <summary>
      /// Group header nodes keep -1 here, so the value accessors and the CSV export skip them.
      /// </summary>
      public int Bit = -1;      // Contains bit pos in 64 bit number, if negative not available
      /// <summary>
      /// Group of the node that must be checked with this one; compared against sibling tags in
      /// triStateTreeView1_AfterCheck.
      /// </summary>
      public int DependGr = -1;
      /// <summary>
      /// Bit of the required node; a value below 0 marks this node as having no dependency, which
      /// also switches AfterCheck to its unchecking branch.
      /// </summary>
      public int DependB = -1;
      /// <summary>
      /// Header tag: a group with no bit and no dependency.
      /// </summary>
      public CBitsIdTag(int iGroup)
      {
        Init(iGroup, -1, -1, -1);
      }
      /// <summary>
      /// Plain option bit with no dependency.
      /// </summary>
      public CBitsIdTag(int iGroup, int iBit)
      {
        Init(iGroup, iBit, -1, -1);
      }
      /// <summary>
      /// Dependency inside the same group, so DependGr is copied from iGroup.
      /// </summary>
      public CBitsIdTag(int iGroup, int iBit, int iDepBit)
      {
        Init(iGroup, iBit, iGroup, iDepBit);
      }
      /// <summary>
      /// Dependency that may point into another group, as in the (21, 25, 20, 38) entry.
      /// </summary>
      public CBitsIdTag(int iGroup, int iBit, int iDepGroup, int iDepBit)
      {
        Init(iGroup, iBit, iDepGroup, iDepBit);
      }
      /// <summary>
      /// Single place all constructors funnel through, so every tag starts with Imported false.
      /// </summary>
      private void Init(int iGroup, int iBit, int iDepGroup, int iDepBit)
      {
        Group = iGroup;
        Bit = iBit;
        DependGr = iDepGroup;
        DependB = iDepBit;
        Imported = false;
      }
    }

    /// <summary>
    /// Matches the signature of the public GetVal(string, ref bool), so that method can be handed
    /// out as this delegate.
    /// </summary>
    public delegate bool GetValDelegate(string iOptionId, ref bool iVal);

    /// <summary>
    /// Designer container released in Dispose; nothing shown adds components to it.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Created in InitializeComponent; every node list the control reads or writes hangs off its
    /// Nodes collection.
    /// </summary>
    private TriStateTreeView triStateTreeView1;

    /// <summary>
    /// Fixed table from a display code (group level, option, sub-option; -1 for an absent level) to
    /// a tag. The first matching line wins and anything unlisted gives null. The code number and
    /// the bit need not match: code 10.18 maps to group 0 bit 7, and code 11.2 maps to group 20 bit
    /// 0.
    /// </summary>
    public static CBitsIdTag GetIdxFromOpCode(int iGr, int iOp, int iSubOp)
    {
      // Header entry: group 0 with Bit -1, so the node carries no value of its own.
      if (iGr == 10 && iOp == -1 && iSubOp == -1) return new CBitsIdTag(0);                               // General
      if (iGr == 10 && iOp == 1 && iSubOp == -1) return new CBitsIdTag(0, 0);                             // Measure
      if (iGr == 10 && iOp == 3 && iSubOp == -1) return new CBitsIdTag(0, 3);                             // vectorCAM
      if (iGr == 10 && iOp == 9 && iSubOp == -1) return new CBitsIdTag(0, 9);                             // CANOpen over EtherCAT (CoE)
      if (iGr == 10 && iOp == 11 && iSubOp == -1) return new CBitsIdTag(0, 11);                           // Solid Graphics
      if (iGr == 10 && iOp == 12 && iSubOp == -1) return new CBitsIdTag(0, 12);                           // Dialog nc program editor
      // On WinCE this and the next four tests fail, the lookup falls through to null, and any node
      // built for these codes gets no tag.
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE && iGr == 10 && iOp == 13 && iSubOp == -1) return new CBitsIdTag(0, 13);  // NCTNOW
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE && iGr == 10 && iOp == 14 && iSubOp == -1) return new CBitsIdTag(0, 14);  // OpenInterface server
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE && iGr == 10 && iOp == 15 && iSubOp == -1) return new CBitsIdTag(0, 15);  // SmartDialog
      // Tag (0, 18, 15) is bit 18 of group 0, depending on bit 15 of group 0, which is the plain
      // SmartDialog entry above.
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE && iGr == 10 && iOp == 15 && iSubOp == 2) return new CBitsIdTag(0, 18, 15);  // SmartDialog Feature FCPM
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE && iGr == 10 && iOp == 15 && iSubOp == 3) return new CBitsIdTag(0, 19, 18);  // SmartDialog Feature FCPM with Step
      if (iGr == 10 && iOp == 16 && iSubOp == -1) return new CBitsIdTag(0, 16);                           // Pallet Management
      if (iGr == 10 && iOp == 17 && iSubOp == -1) return new CBitsIdTag(0, 17);                           // NCTNOW OFFLINE
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE && iGr == 10 && iOp == 18 && iSubOp == -1) return new CBitsIdTag(0, 7);   // VELRETOR Pro3D
      if (iGr == 10 && iOp == 22 && iSubOp == -1) return new CBitsIdTag(0, 22);                           // VELRETOR-Vision Interface
      if (iGr == 10 && iOp == 24 && iSubOp == -1) return new CBitsIdTag(0, 24);                           // NetPLC (MW60)
      if (iGr == 10 && iOp == 25 && iSubOp == -1) return new CBitsIdTag(0, 25);                           // SerialPLC (MW400)
      if (iGr == 10 && iOp == 26 && iSubOp == -1) return new CBitsIdTag(0, 26);                           // MTConnect
      if (iGr == 10 && iOp == 27 && iSubOp == -1) return new CBitsIdTag(0, 27);                           // Ethernet Over EtherCAT (EoE)

      // Display groups 11 to 22 all land in the word groups 20, 21 and 22, so one display group
      // can spread over several words.
      if (iGr == 11 && iOp == -1 && iSubOp == -1) return new CBitsIdTag(20);                              // Axes
      if (iGr == 11 && iOp == 1 && iSubOp == -1) return new CBitsIdTag(20, 1);                            // Multi character axis name
      if (iGr == 11 && iOp == 2 && iSubOp == -1) return new CBitsIdTag(20, 0);                            // Increment System Extension
      // Although listed under Axes, this option lives in group 22, not 20.
      if (iGr == 11 && iOp == 4 && iSubOp == -1) return new CBitsIdTag(22, 10);                           // Indexing rotary table
      if (iGr == 11 && iOp == 5 && iSubOp == -1) return new CBitsIdTag(22, 11);                           // Dual machining
      if (iGr == 11 && iOp == 6 && iSubOp == -1) return new CBitsIdTag(20, 63);                           // Param stroke limit
      if (iGr == 11 && iOp == 7 && iSubOp == -1) return new CBitsIdTag(22, 12);                           // Axris change
      if (iGr == 11 && iOp == 8 && iSubOp == -1) return new CBitsIdTag(22, 13);                           // Axis recomposition
      if (iGr == 11 && iOp == 10 && iSubOp == -1) return new CBitsIdTag(22);                              // Compensations
      if (iGr == 11 && iOp == 10 && iSubOp == 1) return new CBitsIdTag(22, 0);                            // Backlash acceleration
      if (iGr == 11 && iOp == 10 && iSubOp == 2) return new CBitsIdTag(22, 1);                            // Friction compensation
      if (iGr == 11 && iOp == 10 && iSubOp == 3) return new CBitsIdTag(22, 2);                            // Pitch compensation
      if (iGr == 11 && iOp == 10 && iSubOp == 4) return new CBitsIdTag(22, 3);                            // Cyclic pitch compensation
      if (iGr == 11 && iOp == 10 && iSubOp == 5) return new CBitsIdTag(22, 4);                            // Gradient pitch compensation
      if (iGr == 11 && iOp == 10 && iSubOp == 6) return new CBitsIdTag(22, 5);                            // Straightness compensation
      if (iGr == 11 && iOp == 10 && iSubOp == 7) return new CBitsIdTag(22, 6);                            // Straightness (multi cells) compensation
      if (iGr == 11 && iOp == 10 && iSubOp == 8) return new CBitsIdTag(22, 7);                            // 3 dimension compensation
      if (iGr == 11 && iOp == 10 && iSubOp == 9) return new CBitsIdTag(22, 8);                            // Compensation cells extension (20000 cells)

      if (iGr == 12 && iOp == -1 && iSubOp == -1) return new CBitsIdTag(20);                              // Spindles
      if (iGr == 12 && iOp == 1 && iSubOp == -1) return new CBitsIdTag(20, 2);                            // Multi character Spindle nane
      if (iGr == 12 && iOp == 2 && iSubOp == -1) return new CBitsIdTag(20, 3);                            // Spindle positioning
      if (iGr == 12 && iOp == 4 && iSubOp == -1) return new CBitsIdTag(22, 15);                           // Spindles position synchron
      if (iGr == 12 && iOp == 5 && iSubOp == -1) return new CBitsIdTag(22, 16);                           // Spindles position synchron offset

      // Group 13 has no children; its top-level node itself carries bit 6 of group 20.
      if (iGr == 13 && iOp == -1 && iSubOp == -1) return new CBitsIdTag(20, 6);                           // Channel synch. M codes extend (100pcs.)

      if (iGr == 15 && iOp == -1 && iSubOp == -1) return new CBitsIdTag(20);                              // Offsets
      if (iGr == 15 && iOp == 1 && iSubOp == -1) return new CBitsIdTag(20, 4);                            // Work offst extend
      if (iGr == 15 && iOp == 2 && iSubOp == -1) return new CBitsIdTag(20, 5);                            // Basic rotation
      if (iGr == 15 && iOp == 3 && iSubOp == -1) return new CBitsIdTag(20, 7);                            // Tool compensation extend (1000pcs.)
      if (iGr == 15 && iOp == 4 && iSubOp == -1) return new CBitsIdTag(21, 19);                           // Turning: Second tool comp. table

      if (iGr == 16 && iOp == -1 && iSubOp == -1) return new CBitsIdTag(20);                              // Tool management
      if (iGr == 16 && iOp == 1 && iSubOp == -1) return new CBitsIdTag(20, 8);                            // T code extension to 8 digits
      if (iGr == 16 && iOp == 2 && iSubOp == -1) return new CBitsIdTag(20, 9);                            // Tool life management
      if (iGr == 16 && iOp == 3 && iSubOp == -1) return new CBitsIdTag(20, 10);                           // Tool management user columns (20pcs.)

      if (iGr == 17 && iOp == -1 && iSubOp == -1) return new CBitsIdTag(20);                              // Programming
      if (iGr == 17 && iOp == 1 && iSubOp == -1) return new CBitsIdTag(20, 36);                           // ReferencePos (G28, G30 P1)
      if (iGr == 17 && iOp == 2 && iSubOp == -1) return new CBitsIdTag(20, 37);                           // ReferencePos (G30 P2, P3, P4)
      if (iGr == 17 && iOp == 3 && iSubOp == -1) return new CBitsIdTag(20, 35);                           // Skip (G31)
      // Header for the macro sub-options; like the other headers, it has group 20 and no bit.
      if (iGr == 17 && iOp == 4 && iSubOp == -1) return new CBitsIdTag(20);                               // Macro
      if (iGr == 17 && iOp == 4 && iSubOp == 1) return new CBitsIdTag(20, 12);                            // Macro programming
      // Macro extensions depend on bit 12 (Macro programming, code 17.4.1); in the tree they are
      // siblings of it, so AfterCheck can find that node.
      if (iGr == 17 && iOp == 4 && iSubOp == 2) return new CBitsIdTag(20, 13, 12);                        // Macro varibale extend (#200-#499)
      if (iGr == 17 && iOp == 4 && iSubOp == 3) return new CBitsIdTag(20, 62, 12);                        // Macro varibale extend NV (#600-#999)
      if (iGr == 17 && iOp == 4 && iSubOp == 4) return new CBitsIdTag(20, 14, 12);                        // Symbolic System Macro numbers
      if (iGr == 17 && iOp == 4 && iSubOp == 5) return new CBitsIdTag(20, 15, 12);                        // Macrocall simple (G65)
      if (iGr == 17 && iOp == 4 && iSubOp == 6) return new CBitsIdTag(20, 16, 12);                        // Macrocall after move (G66)
      if (iGr == 17 && iOp == 4 && iSubOp == 7) return new CBitsIdTag(20, 17, 12);                        // Macrocall each block (G66.1)
      if (iGr == 17 && iOp == 4 && iSubOp == 8) return new CBitsIdTag(20, 18, 12);                        // Macrocall G code
      if (iGr == 17 && iOp == 4 && iSubOp == 9) return new CBitsIdTag(20, 19, 12);                        // Macrocall M code
      if (iGr == 17 && iOp == 4 && iSubOp == 10) return new CBitsIdTag(20, 20, 12);                       // Macrocall S,T,mix code
      if (iGr == 17 && iOp == 4 && iSubOp == 11) return new CBitsIdTag(20, 56, 12);                       // Macrocall filename based (M98 <filename>)
      if (iGr == 17 && iOp == 4 && iSubOp == 12) return new CBitsIdTag(20, 21, 12);                       // Interrupt macro execute
      if (iGr == 17 && iOp == 5 && iSubOp == -1) return new CBitsIdTag(20);                               // HSHP
      if (iGr == 17 && iOp == 5 && iSubOp == 1) return new CBitsIdTag(20, 38);                            // HSHP G5.1 Q1
      if (iGr == 17 && iOp == 5 && iSubOp == 2) return new CBitsIdTag(20, 39, 38);                        // HSHP G5.1 Q2
      // Cross-group dependency: bit 25 of group 21 needs bit 38 of group 20, which is the tag of
      // sibling 17.5.1, so checking 17.5.4 checks 17.5.1.
      if (iGr == 17 && iOp == 5 && iSubOp == 4) return new CBitsIdTag(21, 25, 20, 38);                        // HSHP G5.1 Q3 (Nano Smooth)
      if (iGr == 17 && iOp == 5 && iSubOp == 3) return new CBitsIdTag(20, 40);                            // HSHP FeedForward
      if (iGr == 17 && iOp == 6 && iSubOp == -1) return new CBitsIdTag(20);                               // 5D Machining
      if (iGr == 17 && iOp == 6 && iSubOp == 1) return new CBitsIdTag(20, 57);                            // Dynamic work offset (G54.2)
      if (iGr == 17 && iOp == 6 && iSubOp == 2) return new CBitsIdTag(20, 58);                            // Tool length Comp. Tool Axis Dir (G43.1)
      if (iGr == 17 && iOp == 6 && iSubOp == 3) return new CBitsIdTag(20, 59);                            // 3D Coordinate Conversion Mode (G68.1)
      if (iGr == 17 && iOp == 6 && iSubOp == 4) return new CBitsIdTag(20, 60);                            // Tilted work plane indexing (G68.2)
      if (iGr == 17 && iOp == 7 && iSubOp == -1) return new CBitsIdTag(20);                               // Feed control
      if (iGr == 17 && iOp == 7 && iSubOp == 1) return new CBitsIdTag(20, 22);                            // Feed handle forward
      if (iGr == 17 && iOp == 7 && iSubOp == 2) return new CBitsIdTag(20, 23, 22);                        // Feed handle reserve (multi block)
      if (iGr == 17 && iOp == 7 && iSubOp == 3) return new CBitsIdTag(20, 11);                            // Rapid overlap (ROL)
      if (iGr == 17 && iOp == 7 && iSubOp == 4) return new CBitsIdTag(20, 61);                            // Optimum Torque Acc (JRK)
      if (iGr == 17 && iOp == 8 && iSubOp == -1) return new CBitsIdTag(20, 27);                           // Handle modify path
      if (iGr == 17 && iOp == 9 && iSubOp == -1) return new CBitsIdTag(20, 25);                           // Feed modify on the fly
      if (iGr == 17 && iOp == 10 && iSubOp == -1) return new CBitsIdTag(20, 26);                          // Spindle speed modify on the fly
      if (iGr == 17 && iOp == 11 && iSubOp == -1) return new CBitsIdTag(20, 24);                          // Conditional block skip (/2-/8)
      if (iGr == 17 && iOp == 12 && iSubOp == -1) return new CBitsIdTag(20);                              // Geometric transformations
      if (iGr == 17 && iOp == 12 && iSubOp == 1) return new CBitsIdTag(20, 47);                           // Coordinate system rotate (G68)
      if (iGr == 17 && iOp == 12 && iSubOp == 2) return new CBitsIdTag(20, 48);                           // Scaling (G51)
      if (iGr == 17 && iOp == 12 && iSubOp == 3) return new CBitsIdTag(20, 49);                           // Mirroring (G51.1)
      if (iGr == 17 && iOp == 13 && iSubOp == -1) return new CBitsIdTag(20, 41);                          // Diameter programming switch (G10.9)
      if (iGr == 17 && iOp == 14 && iSubOp == -1) return new CBitsIdTag(20, 32);                          // Multi helical circle (G2, G3)
      if (iGr == 17 && iOp == 15 && iSubOp == -1) return new CBitsIdTag(20, 33);                          // Cylindrical interpolation (G7.1)
      if (iGr == 17 && iOp == 16 && iSubOp == -1) return new CBitsIdTag(20, 34);                          // Polarcoordinate interpolation (G12.1)
      if (iGr == 17 && iOp == 17 && iSubOp == -1) return new CBitsIdTag(20, 42);                          // Polarcoordinate input (G16)
      if (iGr == 17 && iOp == 18 && iSubOp == -1) return new CBitsIdTag(21, 0);                           // RigidTappingDeep (G84.2, G84.3 Q)
      if (iGr == 17 && iOp == 19 && iSubOp == -1) return new CBitsIdTag(21);                              // Turning cycles for Milling
      if (iGr == 17 && iOp == 19 && iSubOp == 1) return new CBitsIdTag(21, 1);                            // SurfaceTurning (G77)
      if (iGr == 17 && iOp == 19 && iSubOp == 2) return new CBitsIdTag(21, 2);                            // EndTurning (G79)
      if (iGr == 17 && iOp == 19 && iSubOp == 3) return new CBitsIdTag(21, 3);                            // Threading (G78)
      if (iGr == 17 && iOp == 19 && iSubOp == 4) return new CBitsIdTag(21, 4);                            // SurfaceRough (G71)
      if (iGr == 17 && iOp == 19 && iSubOp == 5) return new CBitsIdTag(21, 5);                            // EndRoughCutting (G72)
      if (iGr == 17 && iOp == 19 && iSubOp == 6) return new CBitsIdTag(21, 6);                            // PattrnRepeating (G73)
      if (iGr == 17 && iOp == 19 && iSubOp == 7) return new CBitsIdTag(21, 7);                            // Finishing (G70)
      if (iGr == 17 && iOp == 19 && iSubOp == 8) return new CBitsIdTag(21, 8);                            // MultipleThreading (G76)
      if (iGr == 17 && iOp == 19 && iSubOp == 9) return new CBitsIdTag(21, 9);                            // EndCuttingOff (G74)
      if (iGr == 17 && iOp == 19 && iSubOp == 10) return new CBitsIdTag(21, 10);                          // SurfaceCutOff (G75)
      if (iGr == 17 && iOp == 20 && iSubOp == -1) return new CBitsIdTag(21);                              // Drilling cycles for Turning
      if (iGr == 17 && iOp == 20 && iSubOp == 1) return new CBitsIdTag(21, 16);                           // Peck Drilling cycle (G83)
      if (iGr == 17 && iOp == 20 && iSubOp == 2) return new CBitsIdTag(21, 11);                           // High Speed peck drilling (G83.1)
      if (iGr == 17 && iOp == 20 && iSubOp == 3) return new CBitsIdTag(21, 17);                           // Tapping cycle (G84)
      if (iGr == 17 && iOp == 20 && iSubOp == 4) return new CBitsIdTag(21, 12);                           // High Speed tapping cycle left (G84.1)
      if (iGr == 17 && iOp == 20 && iSubOp == 5) return new CBitsIdTag(21, 13);                           // Boring cycle (G86.1)
      if (iGr == 17 && iOp == 20 && iSubOp == 6) return new CBitsIdTag(21, 14);                           // Drilling cycle (G81)
      if (iGr == 17 && iOp == 20 && iSubOp == 7) return new CBitsIdTag(21, 15);                           // Drilling cycle with wait (G82)
      if (iGr == 17 && iOp == 20 && iSubOp == 8) return new CBitsIdTag(21, 18);                           // Rigid Tapping cycle (G84.2, G84.3)
      if (iGr == 17 && iOp == 20 && iSubOp == 9) return new CBitsIdTag(21, 20);                           // Boring cycle (G85)
      if (iGr == 17 && iOp == 20 && iSubOp == 10) return new CBitsIdTag(21, 21);                          // Boring cycle rapid out (G86)
      if (iGr == 17 && iOp == 20 && iSubOp == 11) return new CBitsIdTag(21, 22);                          // Back Boring cycle (G87)
      if (iGr == 17 && iOp == 20 && iSubOp == 12) return new CBitsIdTag(21, 23);                          // Boring cycle (G88)
      if (iGr == 17 && iOp == 20 && iSubOp == 13) return new CBitsIdTag(21, 24);                          // Boring cycle (G89)
      if (iGr == 17 && iOp == 21 && iSubOp == -1) return new CBitsIdTag(20);                              // G10 data write
      if (iGr == 17 && iOp == 21 && iSubOp == 1) return new CBitsIdTag(20, 43);                           // Workoffset write (G10 L2 - G54-G59)
      if (iGr == 17 && iOp == 21 && iSubOp == 2) return new CBitsIdTag(20, 44, 32);                       // WorkoffsetExt. write (G10 L20 - G54.1 Pn)
      if (iGr == 17 && iOp == 21 && iSubOp == 3) return new CBitsIdTag(20, 45);                           // Toolcompensation write
      if (iGr == 17 && iOp == 21 && iSubOp == 4) return new CBitsIdTag(20, 46);                           // Tooltable (G10 L75, L76)
      if (iGr == 17 && iOp == 22 && iSubOp == -1) return new CBitsIdTag(20, 54);                          // Electronic Gearbox (G81.8, G80.8)
      if (iGr == 17 && iOp == 23 && iSubOp == -1) return new CBitsIdTag(20, 55);                          // Polygon turning (G51.2, G50.2)
      if (iGr == 17 && iOp == 24 && iSubOp == -1) return new CBitsIdTag(20, 52);                          // Prog. stroke check (G22, G23)
      if (iGr == 17 && iOp == 25 && iSubOp == -1) return new CBitsIdTag(20, 53);                          // Check before move
      if (iGr == 17 && iOp == 26 && iSubOp == -1) return new CBitsIdTag(20, 50);                          // Interference check ext. (8 block)
      if (iGr == 17 && iOp == 27 && iSubOp == -1) return new CBitsIdTag(20, 51);                          // Intersection calc.
      if (iGr == 17 && iOp == 28 && iSubOp == -1) return new CBitsIdTag(21, 26);                          // 3D cutter compensation (G41.2, G42.2)
      if (iGr == 17 && iOp == 29 && iSubOp == -1) return new CBitsIdTag(21, 27);                          // NURBS Interpolation (G6.2)

      if (iGr == 18 && iOp == -1 && iSubOp == -1) return new CBitsIdTag(20);                              // Interrupt control
      if (iGr == 18 && iOp == 1 && iSubOp == -1) return new CBitsIdTag(20, 28);                           // Block restart
      if (iGr == 18 && iOp == 2 && iSubOp == -1) return new CBitsIdTag(20, 29);                           // Block end
      if (iGr == 18 && iOp == 3 && iSubOp == -1) return new CBitsIdTag(20, 30);                           // Thread cut interrupt

      if (iGr == 19 && iOp == -1 && iSubOp == -1) return new CBitsIdTag(20, 31);                          // Block Search

      if (iGr == 20 && iOp == -1 && iSubOp == -1) return new CBitsIdTag(20);                              // Auto measurement
      // These depend on group 20 bit 35, the tag of code 17.3; AfterCheck searches only the
      // checked node's siblings for it.
      if (iGr == 20 && iOp == 1 && iSubOp == -1) return new CBitsIdTag(22, 17, 20, 35);                   // Automatic workoffset measure
      if (iGr == 20 && iOp == 2 && iSubOp == -1) return new CBitsIdTag(22, 18, 20, 35);                   // Automatic tool measure

      if (iGr == 21 && iOp == -1 && iSubOp == -1) return new CBitsIdTag(21);                              // Machine model
      if (iGr == 21 && iOp == 1 && iSubOp == -1) return new CBitsIdTag(22, 20);                           // Machine model - view
      if (iGr == 21 && iOp == 2 && iSubOp == -1) return new CBitsIdTag(22, 21, 20);                       // Machine model - Collision check
      if (iGr == 21 && iOp == 3 && iSubOp == -1) return new CBitsIdTag(22, 22, 21);                       // Machine model - Collision avoidance

      // Display group 22 is what InitExtendedNodes uses for its "Machine model" branch, so those
      // nodes receive these tags (bits 23 and 24 of group 22, with 24 depending on 23).
      if (iGr == 22 && iOp == -1 && iSubOp == -1) return new CBitsIdTag(22);                              // Point B
      if (iGr == 22 && iOp == 1 && iSubOp == -1) return new CBitsIdTag(22, 23);                          // Point B - Machine Tool Center Point (MCTCP)
      if (iGr == 22 && iOp == 2 && iSubOp == -1) return new CBitsIdTag(22, 24, 23);                       // Point B - Machine Tool Center Path Center

      // No entry matched; AddOpNode stores this null as the Tag, which every reader skips.
      return null;
    }
    /// <summary>
    /// True while the tree holds only the InitBasicNodes entries; InitExtendedNodes clears it and
    /// CompatibilityView sets it back.
    /// </summary>
    private bool OldVer = true;

    /// <summary>
    /// Starts in compatibility view: only the group-0 options are shown.
    /// </summary>
    public SSelect()
    {
      // Must run first, because InitBasicNodes adds into triStateTreeView1, which is created here.
      InitializeComponent();

      InitBasicNodes();

      OldVer = true;
    }

    protected override void OnHandleDestroyed(EventArgs e)
    {
      base.OnHandleDestroyed(e);
    }

    /// <summary>
    /// Reentry guard: holds the event being handled, because setting a sibling's Checked inside the
    /// handler raises AfterCheck again synchronously.
    /// </summary>
    TreeViewEventArgs LastAfterChechkArg = null;
    /// <summary>
    /// Keeps the check boxes consistent with option dependencies, or makes the tree read-only when
    /// NewEcatNVRAM is set.
    /// </summary>
    private void triStateTreeView1_AfterCheck(object sender, TreeViewEventArgs e)
    {
      // In this mode the tree only mirrors what GetEBData reports.
      if (Direct.Config.NewEcatNVRAM)
      {
        if (e.Action == TreeViewAction.ByKeyboard || e.Action == TreeViewAction.ByMouse)
        { // Don't allow to change the check state by clicking on the checkbox
          // Flipping the state back raises AfterCheck again with a non-user action, which falls
          // through to the return below without flipping a second time.
          e.Node.Checked = !e.Node.Checked;
          // Reloads all groups from the device so the display matches the stored values.
          GetAllData();
        }
        // The dependency logic below never runs in this mode.
        return;
      }

      // A nested event raised by the sibling updates below ends here, so a change cascades only
      // one step. For example, checking 10.15.3 (bit 19, depending on 18) checks 10.15.2, but
      // 10.15.2's own dependency on 10.15 is not followed in the same click.
      if (LastAfterChechkArg != null) return;

      try
      {
        // Set before touching any node so that nested events are ignored; it is cleared after the
        // catch, so the guard is reset even when the body throws.
        LastAfterChechkArg = e;
        if (e.Node != null && e.Node.Tag != null)
        {
          CBitsIdTag Idx = (CBitsIdTag)e.Node.Tag;
          // Header nodes (Bit -1) and top-level nodes (no Parent) get no dependency handling.
          if (Idx.Bit >= 0)
            if (e.Node.Parent != null && e.Node.Parent.Nodes != null)
            {
              // A node with a dependency only pulls its requirement in when checked. A node
              // without one is treated as a possible requirement and clears its dependents when
              // unchecked.
              if (Idx.DependB >= 0)
              {
                // The search covers only siblings under the same parent, not the whole tree.
                foreach (TreeNode TN1 in e.Node.Parent.Nodes)
                  if (TN1.Tag != null)
                  {
                    CBitsIdTag Dep = (CBitsIdTag)TN1.Tag;
                    // Both group and bit must match, because bit numbers repeat across groups.
                    if (Dep.Group == Idx.DependGr && Dep.Bit == Idx.DependB)
                      if (e.Node.Checked)
                        TN1.Checked = true;
                  }
              }
              else
                foreach (TreeNode TN1 in e.Node.Parent.Nodes)
                  if (TN1.Tag != null)
                  {
                    // Finds siblings whose dependency points at this node, e.g. unchecking 10.15
                    // (bit 15) clears 10.15.2, which depends on bit 15, but not 10.15.3, which
                    // depends on bit 18.
                    CBitsIdTag Dep = (CBitsIdTag)TN1.Tag;
                    if (Dep.DependGr == Idx.Group && Dep.DependB == Idx.Bit)
                      if (!e.Node.Checked)
                        TN1.Checked = false;
                  }
            }
        }
      }
      catch { } // Really needed for CE
      // Reset outside the try so that a swallowed exception cannot leave the handler blocked.
      LastAfterChechkArg = null;
    }

    /// <summary>
    /// Set while GetAllData is filling the tree, so that calls made during the refresh return at
    /// once.
    /// </summary>
    bool GetDataRun = false;
    /// <summary>
    /// Refreshes groups 0, 20, 21 and 22 from Direct.Common.State.GetEBData; does nothing unless
    /// NewEcatNVRAM is set.
    /// </summary>
    public void GetAllData()
    {
      if (GetDataRun) return;
      if (Direct.Config.NewEcatNVRAM)
      {
        // The guard is raised only inside the NewEcatNVRAM branch, the only branch that changes
        // nodes.
        GetDataRun = true;
        UInt64 lOptions = 0;

        // A group is applied only when GetEBData returns 0; otherwise its check boxes keep their
        // current state. lOptions is reused, so each call receives the previous group's value as
        // its ref argument.
        if (Direct.Common.State.GetEBData(ref lOptions, 0) == 0)
          SetVal(lOptions, 0);
        if (Direct.Common.State.GetEBData(ref lOptions, 20) == 0)
          SetVal(lOptions, 20);
        if (Direct.Common.State.GetEBData(ref lOptions, 21) == 0)
          SetVal(lOptions, 21);
        if (Direct.Common.State.GetEBData(ref lOptions, 22) == 0)
          SetVal(lOptions, 22);
        // Cleared only after all four groups have been applied.
        GetDataRun = false;
      }
    }

    /// <summary>
    /// True shows only the group-0 options; false adds the extended groups and loads their values.
    /// </summary>
    public bool CompatibilityView
    {
      get { return OldVer; }
      set
      {
        if (value)
        {
          // Repeated sets to the same value do nothing, which also keeps InitExtendedNodes from
          // appending a second copy of its nodes.
          if (!OldVer)
          {
            // Removes only nodes tagged with group 20 or higher, so the group-0 nodes and untagged
            // nodes stay.
            RemoveNewGroup(triStateTreeView1.Nodes);
            OldVer = true;
          }
        }
        else
          if (OldVer)
          {
            // InitExtendedNodes itself clears OldVer at its end.
            InitExtendedNodes();
            // Fills the new nodes from the device when NewEcatNVRAM is set; otherwise it has no
            // effect and the new nodes start unchecked.
            GetAllData();
          }
      }
    }

    /// <summary>
    /// Walks the collection backwards so that removing an entry does not shift the indices still to
    /// be visited. Children are handled before their parent, and a removed parent takes its
    /// remaining children with it.
    /// </summary>
    private void RemoveNewGroup(TreeNodeCollection iNodes)
    {
      for (int i = iNodes.Count - 1; i >= 0; i--)
      {
        TreeNode TN = (TreeNode)iNodes[i];
        if (TN.Nodes != null && TN.Nodes.Count > 0)
          RemoveNewGroup(TN.Nodes);
        if (TN.Tag != null)
        {
          CBitsIdTag TNN = (CBitsIdTag)TN.Tag;
          // The extended groups are 20, 21 and 22; group 0 nodes survive.
          if (TNN.Group >= 20)
            TN.Remove();
        }
      }
    }

    /// <summary>
    /// Group-level node: the sub-levels are -1, so the text prefix is just the group number, e.g.
    /// "11 - Axes".
    /// </summary>
    private TreeNode AddOpNode(TreeNodeCollection iNodes, int iId0, string iDispText)
    {
      return AddOpNode(iNodes, iId0, -1, -1, iDispText);
    }
    private TreeNode AddOpNode(TreeNodeCollection iNodes, int iId0, int iId1, string iDispText)
    {
      return AddOpNode(iNodes, iId0, iId1, -1, iDispText);
    }
    /// <summary>
    /// Builds a node whose visible text begins with its code, which GetVal(string), CheckVal and
    /// the CSV export later parse back out of the text.
    /// </summary>
    private TreeNode AddOpNode(TreeNodeCollection iNodes, int iId0, int iId1, int iId2, string iDispText)
    {
      // The prefix ends in " - ", and the readers split on the first '-', so any dashes later in
      // the display text (as in "Machine model - view") do not disturb the parsed code.
      TreeNode TN = iNodes.Add(GenerateOpCode(iId0, iId1, iId2) + iDispText);
      // May store null when GetIdxFromOpCode has no entry; such a node is shown but has no value.
      TN.Tag = GetIdxFromOpCode(iId0, iId1, iId2);
      return TN;
    }
    /// <summary>
    /// Joins the non-negative levels with dots and appends " - ": (17, 4, 2) gives "17.4.2 - ",
    /// (10, -1, -1) gives "10 - ".
    /// </summary>
    private string GenerateOpCode(int iLevel0, int iLevel1, int iLevel2)
    {
      string lOpCode = "";
      if (iLevel0 >= 0) lOpCode += iLevel0.ToString();
      if (iLevel1 >= 0) lOpCode += "." + iLevel1.ToString();
      if (iLevel2 >= 0) lOpCode += "." + iLevel2.ToString();
      // With all levels negative the result is empty, so the node text is the plain display text.
      if (lOpCode.Length > 0) return lOpCode + " - ";
      else return lOpCode;
    }

    /// <summary>
    /// Group-0 options shown in every view; some entries are added only on platforms other than
    /// WinCE.
    /// </summary>
    private void InitBasicNodes()
    {
      // Root node tagged as a group-0 header, so the General options below become its children and
      // each other's siblings.
      TreeNode RootN = AddOpNode(triStateTreeView1.Nodes, 10, "General");
      AddOpNode(RootN.Nodes, 10, 1, Language.Security_OP03_Measure);
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE)
        AddOpNode(RootN.Nodes, 10, 3, "vectorCAM");
      AddOpNode(RootN.Nodes, 10, 9, "CANOpen over EtherCAT (CoE)");
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE)
        AddOpNode(RootN.Nodes, 10, 11, "Solid Graphics");
      AddOpNode(RootN.Nodes, 10, 12, "lorleTo v2 (dialog nc program editor)");
      // Added on every platform, but on WinCE its lookup yields no tag, so there it carries no
      // bit.
      AddOpNode(RootN.Nodes, 10, 13, "NCTNOW (machine status monitoring)");
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE)
      {
        AddOpNode(RootN.Nodes, 10, 14, "OpenInterface server");
        {
          // Code -1 gives no text prefix and a null tag, so this node is only a container. Its
          // three children are siblings, which lets the dependency chain 15, 18 and 19 work in
          // AfterCheck.
          TreeNode MyN = AddOpNode(RootN.Nodes, -1, "lorleTo v3 SmartDialog");
          AddOpNode(MyN.Nodes, 10, 15, "lorleTo SmartDialog");
          AddOpNode(MyN.Nodes, 10, 15, 2, "lorleTo SmartDialog - Free Contour Pocket Milling (FCPM)");
          AddOpNode(MyN.Nodes, 10, 15, 3, "lorleTo SmartDialog - FCPM With Step");
        }
      }
      AddOpNode(RootN.Nodes, 10, 16, "Pallet management");
      AddOpNode(RootN.Nodes, 10, 17, "NCTNOW OFFLINE (machine status monitoring)");
      if (Environment.OSVersion.Platform != System.PlatformID.WinCE)
        AddOpNode(RootN.Nodes, 10, 18, "VELRETOR Pro3D");

      AddOpNode(RootN.Nodes, 10, 22, "VELRETORVision Interface");
      AddOpNode(RootN.Nodes, 10, 24, "NetPLC (MW60)");
      AddOpNode(RootN.Nodes, 10, 25, "SerialPLC (MW400)");
      AddOpNode(RootN.Nodes, 10, 26, "MTConnect");
      AddOpNode(RootN.Nodes, 10, 27, "Ethernet Over EtherCAT (EoE)");
    }
    /// <summary>
    /// Appends the nodes of groups 20 to 22 below the General tree; callers must not invoke it
    /// while they are already present, since nodes are only added here.
    /// </summary>
    private void InitExtendedNodes()
    {
      // Node holds the current top-level group and RootN a nested header; both are reassigned for
      // each branch.
      TreeNode RootN = null;
      TreeNode Node = AddOpNode(triStateTreeView1.Nodes, 11, "Axes");  //Axes
      AddOpNode(Node.Nodes, 11, 1, "Multi character axis name (max 3)");
      AddOpNode(Node.Nodes, 11, 2, "Increment system extension (IS-C...IS-E)");

      AddOpNode(Node.Nodes, 11, 4, "Indexing rotary table");
      AddOpNode(Node.Nodes, 11, 5, "Dual machining");
      AddOpNode(Node.Nodes, 11, 6, "Param stroke limit");
      AddOpNode(Node.Nodes, 11, 7, "Axis change");
      AddOpNode(Node.Nodes, 11, 8, "Axis recomposition");

      // Sub-options of 11.10 all map into group 22, bits 0 to 8.
      RootN = AddOpNode(Node.Nodes, 11, 10, "Compensations");
      AddOpNode(RootN.Nodes, 11, 10, 1, "Backlash acceleration");
      AddOpNode(RootN.Nodes, 11, 10, 2, "Friction compensation");
      AddOpNode(RootN.Nodes, 11, 10, 3, "Pitch compensation");
      AddOpNode(RootN.Nodes, 11, 10, 4, "Cyclic pitch compensation");
      AddOpNode(RootN.Nodes, 11, 10, 5, "Gradient pitch compensation");
      AddOpNode(RootN.Nodes, 11, 10, 6, "Straightness compensation");
      AddOpNode(RootN.Nodes, 11, 10, 7, "Straightness (multi cells) compensation");
      AddOpNode(RootN.Nodes, 11, 10, 8, "Three dimension compensation");
      AddOpNode(RootN.Nodes, 11, 10, 9, "Compensation cells extension (20000 cells)");
      RootN = null;

      Node = null;
      Node = AddOpNode(triStateTreeView1.Nodes, 12, "Spindles");
      AddOpNode(Node.Nodes, 12, 1, "Multi character spindle name (max 3)");
      AddOpNode(Node.Nodes, 12, 2, "Spindle positioning");
      AddOpNode(Node.Nodes, 12, 4, "Spindles position synchron");
      AddOpNode(Node.Nodes, 12, 5, "Spindles position synchron offset");

      Node = null;
      Node = AddOpNode(triStateTreeView1.Nodes, 13, "Channel synch. M codes extend (100pcs.)");

      Node = null;
      Node = AddOpNode(triStateTreeView1.Nodes, 15, "Offsets");
      AddOpNode(Node.Nodes, 15, 1, "Work offst extend (G54.1 Pn 100 pcs.)");
      AddOpNode(Node.Nodes, 15, 2, "Basic rotation");
      AddOpNode(Node.Nodes, 15, 3, "Tool compensation extend (1000pcs.)");
      AddOpNode(Node.Nodes, 15, 4, "Turning: Second tool comp. table");

      Node = null;
      Node = AddOpNode(triStateTreeView1.Nodes, 16, "Tool management");
      AddOpNode(Node.Nodes, 16, 1, "T code extension to 8 digits");
      AddOpNode(Node.Nodes, 16, 2, "Tool life management");
      AddOpNode(Node.Nodes, 16, 3, "Tool management user columns (20pcs.)");

      Node = null;
      Node = AddOpNode(triStateTreeView1.Nodes, 17, "Programming");
      AddOpNode(Node.Nodes, 17, 1, "ReferencePos (G28, G30 P1)");
      AddOpNode(Node.Nodes, 17, 2, "ReferencePos (G30 P2, P3, P4)");
      AddOpNode(Node.Nodes, 17, 3, "Skip (G31)");

      // Macro header; the children depending on 17.4.1 are its siblings, so dependency checks can
      // find it.
      RootN = AddOpNode(Node.Nodes, 17, 4, "Macro");
      AddOpNode(RootN.Nodes, 17, 4, 1, "Macro programming");
      AddOpNode(RootN.Nodes, 17, 4, 2, "Macro varibale extend (#200-#499)");
      AddOpNode(RootN.Nodes, 17, 4, 3, "Macro varibale extend NV (#600-#999)");
      AddOpNode(RootN.Nodes, 17, 4, 4, "Symbolic System Macro numbers");
      AddOpNode(RootN.Nodes, 17, 4, 5, "Macrocall simple (G65)");
      AddOpNode(RootN.Nodes, 17, 4, 6, "Macrocall after move (G66)");
      AddOpNode(RootN.Nodes, 17, 4, 7, "Macrocall each block (G66.1)");
      AddOpNode(RootN.Nodes, 17, 4, 8, "Macrocall G code");
      AddOpNode(RootN.Nodes, 17, 4, 9, "Macrocall M code");
      AddOpNode(RootN.Nodes, 17, 4, 10, "Macrocall S,T,mix code");
      AddOpNode(RootN.Nodes, 17, 4, 11, "Macrocall filename based (M98 <filename>)");
      AddOpNode(RootN.Nodes, 17, 4, 12, "Interrupt macro execute");
      RootN = null;

      RootN = AddOpNode(Node.Nodes, 17, 5, "HSHP");
      AddOpNode(RootN.Nodes, 17, 5, 1, "HSHP G5.1 Q1");
      AddOpNode(RootN.Nodes, 17, 5, 2, "HSHP G5.1 Q2");
      // Code 17.5.4 is added before 17.5.3; the codes, not the order, decide the bits.
      AddOpNode(RootN.Nodes, 17, 5, 4, "HSHP G5.1 Q3 (Nano Smooth)");
      AddOpNode(RootN.Nodes, 17, 5, 3, "HSHP FeedForward");
      RootN = null;

      RootN = AddOpNode(Node.Nodes, 17, 6, "5D Machining");
      AddOpNode(RootN.Nodes, 17, 6, 1, "Dynamic work offset (G54.2)");
      AddOpNode(RootN.Nodes, 17, 6, 2, "Tool length Comp. Tool Axis Dir (G43.1)");
      AddOpNode(RootN.Nodes, 17, 6, 3, "3D Coordinate Conversion Mode (G68.1)");
      AddOpNode(RootN.Nodes, 17, 6, 4, "Tilted work plane indexing (G68.2)");
      RootN = null;

      RootN = AddOpNode(Node.Nodes, 17, 7, "Feed control");
      AddOpNode(RootN.Nodes, 17, 7, 1, "Feed handle forward");
      AddOpNode(RootN.Nodes, 17, 7, 2, "Feed handle reserve (multi block)");
      AddOpNode(RootN.Nodes, 17, 7, 3, "Rapid overlap (ROL)");
      AddOpNode(RootN.Nodes, 17, 7, 4, "Optimum Torque Acc (JRK)");
      RootN = null;

      AddOpNode(Node.Nodes, 17, 8, "Handle modify path");
      AddOpNode(Node.Nodes, 17, 9, "Feed modify on the fly");
      AddOpNode(Node.Nodes, 17, 10, "Spindle speed modify on the fly");
      AddOpNode(Node.Nodes, 17, 11, "Conditional block skip (/2-/8)");

      RootN = AddOpNode(Node.Nodes, 17, 12, "Geometric transformations");
      AddOpNode(RootN.Nodes, 17, 12, 1, "Coordinate system rotate (G68)");
      AddOpNode(RootN.Nodes, 17, 12, 2, "Scaling (G51)");
      AddOpNode(RootN.Nodes, 17, 12, 3, "Mirroring (G51.1)");
      RootN = null;

      AddOpNode(Node.Nodes, 17, 13, "Diameter programming switch (G10.9)");
      AddOpNode(Node.Nodes, 17, 14, "Multi helical circle (G2, G3)");
      AddOpNode(Node.Nodes, 17, 15, "Cylindrical interpolation (G7.1)");
      AddOpNode(Node.Nodes, 17, 16, "Polarcoordinate interpolation (G12.1)");
      AddOpNode(Node.Nodes, 17, 17, "Polarcoordinate input (G16)");
      AddOpNode(Node.Nodes, 17, 18, "RigidTappingDeep (G84.2, G84.3 Q)");

      RootN = AddOpNode(Node.Nodes, 17, 19, "Turning cycles for Milling");
      AddOpNode(RootN.Nodes, 17, 19, 1, "SurfaceTurning (G77)");
      AddOpNode(RootN.Nodes, 17, 19, 2, "EndTurning (G79)");
      AddOpNode(RootN.Nodes, 17, 19, 3, "Threading (G78)");
      AddOpNode(RootN.Nodes, 17, 19, 4, "SurfaceRough (G71)");
      AddOpNode(RootN.Nodes, 17, 19, 5, "EndRoughCutting (G72)");
      AddOpNode(RootN.Nodes, 17, 19, 6, "PattrnRepeating (G73)");
      AddOpNode(RootN.Nodes, 17, 19, 7, "Finishing (G70)");
      AddOpNode(RootN.Nodes, 17, 19, 8, "MultipleThreading (G76)");
      AddOpNode(RootN.Nodes, 17, 19, 9, "EndCuttingOff (G74)");
      AddOpNode(RootN.Nodes, 17, 19, 10, "SurfaceCutOff (G75)");
      RootN = null;

      RootN = AddOpNode(Node.Nodes, 17, 20, "Drilling cycles for Turning");
      AddOpNode(RootN.Nodes, 17, 20, 1, "Peck Drilling cycle (G83)");
      AddOpNode(RootN.Nodes, 17, 20, 2, "High Speed peck drilling (G83.1)");
      AddOpNode(RootN.Nodes, 17, 20, 3, "Tapping cycle (G84)");
      AddOpNode(RootN.Nodes, 17, 20, 4, "High Speed tapping cycle left (G84.1)");
      AddOpNode(RootN.Nodes, 17, 20, 5, "Boring cycle (G86.1)");
      AddOpNode(RootN.Nodes, 17, 20, 6, "Drilling cycle (G81)");
      AddOpNode(RootN.Nodes, 17, 20, 7, "Drilling cycle with wait (G82)");
      AddOpNode(RootN.Nodes, 17, 20, 8, "Rigid Tapping cycle (G84.2, G84.3)");
      AddOpNode(RootN.Nodes, 17, 20, 9, "Boring cycle (G85)");
      AddOpNode(RootN.Nodes, 17, 20, 10, "Boring cycle rapid out (G86)");
      AddOpNode(RootN.Nodes, 17, 20, 11, "Back Boring cycle (G87)");
      AddOpNode(RootN.Nodes, 17, 20, 12, "Boring cycle (G88)");
      AddOpNode(RootN.Nodes, 17, 20, 13, "Boring cycle (G89)");
      RootN = null;

      RootN = AddOpNode(Node.Nodes, 17, 21, "G10 data write");
      AddOpNode(RootN.Nodes, 17, 21, 1, "Workoffset write (G10 L2 - G54-G59)");
      AddOpNode(RootN.Nodes, 17, 21, 2, "WorkoffsetExt. write (G10 L20 - G54.1 Pn)");
      AddOpNode(RootN.Nodes, 17, 21, 3, "Toolcompensation write");
      AddOpNode(RootN.Nodes, 17, 21, 4, "Tooltable (G10 L75, L76)");
      RootN = null;

      // These are plain leaf options directly under Programming; RootN is only overwritten and not
      // used as a parent here.
      RootN = AddOpNode(Node.Nodes, 17, 22, "Electronic Gearbox (G81.8, G80.8)");
      RootN = AddOpNode(Node.Nodes, 17, 23, "Polygon turning (G51.2, G50.2)");
      RootN = AddOpNode(Node.Nodes, 17, 24, "Prog. stroke check (G22, G23)");
      RootN = AddOpNode(Node.Nodes, 17, 25, "Check before move");
      RootN = AddOpNode(Node.Nodes, 17, 26, "Interference check ext. (8 block)");
      RootN = AddOpNode(Node.Nodes, 17, 27, "Intersection calc.");
      RootN = AddOpNode(Node.Nodes, 17, 28, "3D cutter compensation (G41.2, G42.2)");
      RootN = AddOpNode(Node.Nodes, 17, 29, "NURBS Interpolation (G6.2)");

      Node = null;

      Node = AddOpNode(triStateTreeView1.Nodes, 18, "Interrupt control");
      AddOpNode(Node.Nodes, 18, 1, "Block restart");
      AddOpNode(Node.Nodes, 18, 2, "Block end");
      AddOpNode(Node.Nodes, 18, 3, "Thread cut interrupt");
      Node = null;

      // Block search has no children; its node itself carries bit 31 of group 20.
      AddOpNode(triStateTreeView1.Nodes, 19, "Block search");
      Node = null;

      Node = AddOpNode(triStateTreeView1.Nodes, 20, "Auto measurement");
      AddOpNode(Node.Nodes, 20, 1, "Automatic workoffset measure");
      AddOpNode(Node.Nodes, 20, 2, "Automatic tool measure");
      Node = null;

      // Display group 22 maps to the "Point B" table entries, so these nodes read and write bits
      // 23 and 24 of group 22.
      Node = AddOpNode(triStateTreeView1.Nodes, 22, "Machine model");
      AddOpNode(Node.Nodes, 22, 1, "Machine model - view");
      AddOpNode(Node.Nodes, 22, 2, "Machine model - Collision avoidance");
      Node = null;

      // Marks the extended view as present; CompatibilityView relies on this to avoid adding the
      // nodes twice.
      OldVer = false;
    }

    /// <summary>
    /// Applies a 64-bit word to all nodes of group iGr, leaving the Imported marks as they are.
    /// </summary>
    public void SetVal(UInt64 iVal, int iGr)
    {
      SetVal(iVal, iGr, false);
    }
    /// <summary>
    /// Same as above, and optionally resets the Imported mark of every node that was set.
    /// </summary>
    public void SetVal(UInt64 iVal, int iGr, bool iClearImportedMark)
    {
      SetVal(triStateTreeView1.Nodes, iVal, iGr, iClearImportedMark);
    }
    /// <summary>
    /// Depth-first over the whole tree. Children are visited before their parent, and every tagged
    /// node of the group with a bit is set from that bit. Nodes of other groups are left unchanged.
    /// </summary>
    private void SetVal(TreeNodeCollection iNodes, UInt64 iVal, int iGr, bool iClearImportedMark)
    {
      foreach (TreeNode TN in iNodes)
      {
        if (TN.Nodes != null)
          if (TN.Nodes.Count > 0)
            SetVal(TN.Nodes, iVal, iGr, iClearImportedMark);
        if (TN.Tag != null)
        {
          CBitsIdTag TNN = (CBitsIdTag)TN.Tag;
          if (TNN.Group == iGr)
            if (TNN.Bit >= 0)
            {
              // Bit test. For example, iVal 0x1008 for group 0 checks 10.3 (bit 3) and 10.12 (bit
              // 12) and unchecks every other group-0 bit node. Each assignment raises AfterCheck
              // with a non-user action.
              TN.Checked = ((iVal >> TNN.Bit) & 0x00000001) == 0x00000001;
              if (iClearImportedMark)
                ((CBitsIdTag)TN.Tag).Imported = false;
            }
        }
      }
    }
    /// <summary>
    /// Looks up a node by its code text, e.g. "17.4.2", and reports whether it was found; oVal
    /// receives its Checked state only on success.
    /// </summary>
    public bool GetVal(string iOptionId, ref bool oVal)
    {
      return GetVal(triStateTreeView1.Nodes, iOptionId, ref oVal);
    }
    /// <summary>
    /// Searches children before the node itself and stops at the first match. Untagged nodes, such
    /// as the SmartDialog container, never match.
    /// </summary>
    private bool GetVal(TreeNodeCollection iNodes, string iOptionId, ref bool oVal)
    {
      bool lInit = false;
      foreach (TreeNode TN in iNodes)
      {
        if (TN.Nodes != null)
          if (TN.Nodes.Count > 0)
            lInit = GetVal(TN.Nodes, iOptionId, ref oVal);
        // A match found in the children ends the search at this level as well, so the result
        // propagates up unchanged.
        if (lInit) break;
        // The code is everything before the first '-' with spaces removed, so "17.4.2 - Macro ..."
        // compares as "17.4.2".
        if (TN.Tag != null)
          if (TN.Text.Split('-')[0].Replace(" ", "") == iOptionId)
          {
            oVal = TN.Checked;
            lInit = true;
            break;
          }
      }
      return lInit;

    }
    /// <summary>
    /// Builds group iGr's 64-bit word from the tree. Only bit nodes count, and unchecked nodes and
    /// headers add nothing.
    /// </summary>
    public UInt64 GetVal(byte iGr)
    {
      return GetVal(triStateTreeView1.Nodes, iGr);
    }
    /// <summary>
    /// ORs results from all depths. For example, in group 20, checked 17.4.1 (bit 12) and 17.3 (bit
    /// 35) give 4096 | 34359738368 = 34359742464.
    /// </summary>
    private UInt64 GetVal(TreeNodeCollection iNodes, int iGr)
    {
      UInt64 lVal = 0;
      foreach (TreeNode TN in iNodes)
      {
        // The children's bits are merged first; a node's own bit is added regardless of whether
        // its parent is checked.
        if (TN.Nodes != null)
          if (TN.Nodes.Count > 0)
            lVal |= GetVal(TN.Nodes, iGr);
        if (TN.Tag != null)
        {
          CBitsIdTag TNN = (CBitsIdTag)TN.Tag;
          if (TNN.Group == iGr)
            if (TNN.Bit >= 0)
              if (TN.Checked)
                lVal |= 0x0000000000000001ul << TNN.Bit;
        }
      }
      return lVal;
    }
    /// <summary>
    /// True only when the node with the given code exists and is checked; an unknown code gives
    /// false.
    /// </summary>
    public bool CheckVal(int iLevel0, int iLevel1, int iLevel2)
    {
      bool tmp = false;

      // Same dotted format as GenerateOpCode, but without the " - " suffix, matching what
      // GetVal(string) extracts from node text: (17, 4, 2) gives "17.4.2".
      string lOpCode = "";
      if (iLevel0 >= 0) lOpCode += iLevel0.ToString();
      if (iLevel1 >= 0) lOpCode += "." + iLevel1.ToString();
      if (iLevel2 >= 0) lOpCode += "." + iLevel2.ToString();

      // tmp starts false, so a failed lookup cannot report true.
      return GetVal(lOpCode, ref tmp) && tmp;
    }
    /// <summary>
    /// Writes one "OP&lt;code&gt;&lt;separator&gt;&lt;0|1&gt;&lt;lineend&gt;" line per bit node and
    /// returns how many lines were written.
    /// </summary>
    public int GetValExportCSV(System.IO.StreamWriter sw, char iSeparator, string iLineend)
    {
      return GetValExportCSV(triStateTreeView1.Nodes, sw, iSeparator, iLineend);
    }
    /// <summary>
    /// Depth-first, with children written before their parent. Headers and untagged nodes produce
    /// no line.
    /// </summary>
    private int GetValExportCSV(TreeNodeCollection iNodes, System.IO.StreamWriter sw, char iSeparator, string iLineend)
    {
      int cnt = 0;
      foreach (TreeNode TN in iNodes)
      {
        if (TN.Nodes != null)
          if (TN.Nodes.Count > 0)
            cnt += GetValExportCSV(TN.Nodes, sw, iSeparator, iLineend);
        if (TN.Tag != null)
        {
          CBitsIdTag TNN = (CBitsIdTag)TN.Tag;
          if (TNN.Bit >= 0)
          {
            string lValue = "0";
            if (TN.Checked) lValue = "1";
            // Nodes whose text has no code prefix give an empty string here and are skipped.
            string lOpCode = TN.Text.Split('-')[0].Replace(" ", "");
            if (lOpCode.Length > 0)
            {
              // For example, separator ';' and lineend "\r\n" turn checked node "17.4.2 - ..."
              // into "OP17.4.2;1\r\n".
              sw.Write("OP" + TN.Text.Split('-')[0].Replace(" ", "") + iSeparator + lValue + iLineend);
              cnt++;
            }
          }
        }
      }
      // The count includes lines from all nested levels, since each recursive call's count is
      // added in.
      return cnt;
    }

    /// <summary>
    /// Standard control disposal: the designer container is released only on an explicit Dispose,
    /// then the base class cleans up the tree view and the handles.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    /// <summary>
    /// Creates the tree view, docks it over the whole control, and hooks AfterCheck; the tree's
    /// BackColor is copied from the control's at this moment and does not follow later changes.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.triStateTreeView1 = new TriStateTreeView();
      this.SuspendLayout();
      // 
      // triStateTreeView1
      // 
      this.triStateTreeView1.Name = "triStateTreeView1";
      this.triStateTreeView1.Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8.25F, System.Drawing.FontStyle.Regular);
      this.triStateTreeView1.BackColor = this.BackColor;
      this.triStateTreeView1.CheckBoxes = true;
      this.triStateTreeView1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.triStateTreeView1.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.triStateTreeView1_AfterCheck);
      // 
      // SSelect
      // 
      this.Controls.Add(this.triStateTreeView1);
      this.Name = "Select";
      this.ResumeLayout(false);
    }
  }
}
