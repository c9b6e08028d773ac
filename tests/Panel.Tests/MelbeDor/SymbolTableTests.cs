/*
 * Exercises the PLC symbol table directly, with no kernel. It covers adding symbols and finding
 * them by name and by register and bit, refusing a duplicate name, and deleting one symbol or a
 * whole group. It also covers symbols whose address is a base symbol plus an offset. Each test
 * builds its own table, so no state is shared between tests.
 */
using System.Collections.Generic;
using PlcSymb;
using Xunit;

namespace Panel.Tests.MelbeDorTests
{
    /// <summary>
    /// The PLC editor's symbol table (names for registers and bits, symbols based on others).
    /// </summary>
    public class SymbolTableTests
    {
        [Fact]
        public void AddedSymbolIsFoundByNameAndByAddress()
        {
            tPlcSymbTable table = new tPlcSymbTable();
            Assert.True(table.AddSymb("Door", "0012.05", "door closed", "", "", "", tPlcSymb.GroupEnum.Normal));
            Assert.True(table.AddSymb("Lamp", "0012.06", "", "", "", "", tPlcSymb.GroupEnum.Normal));

            Assert.Equal("0012.05", table.FindPhysicalName("Door"));
            List<int> atBit = table.GetIndexListByPhys(12, 5);
            Assert.Single(atBit);
            Assert.Equal("Door", table.GetDataByPhys(atBit[0], false));
            // With true, the description adds the address in brackets and then the comment.
            Assert.Equal("Door (0012.05) door closed", table.GetDataByPhys(atBit[0], true));
        }

        [Fact]
        public void NameTakenIsRefusedAndDeletedNameIsFree()
        {
            tPlcSymbTable table = new tPlcSymbTable();
            table.AddSymb("Door", "0012.05", "", "", "", "", tPlcSymb.GroupEnum.Normal);
            // The duplicate is refused even in another group, and the first entry keeps its
            // address.
            Assert.False(table.AddSymb("Door", "0013.00", "", "", "", "", tPlcSymb.GroupEnum.Import));
            Assert.Equal("0012.05", table.GetSymb("Door").AddStr);
            Assert.True(table.DelSymb("Door"));
            Assert.False(table.DelSymb("Door"));
            Assert.Null(table.GetSymb("Door"));
            Assert.Equal(0, table.Count);
        }

        [Fact]
        public void BasedSymbolFollowsItsBase()
        {
            tPlcSymbTable table = new tPlcSymbTable();
            table.AddSymb("Axis", "0100", "", "", "", "", tPlcSymb.GroupEnum.Normal);
            // AxisReady has no address of its own: the base Axis at 0100, plus register offset 2
            // and bit 3, gives 0102.03.
            table.AddSymb("AxisReady", "", "", "Axis", "2", "3", tPlcSymb.GroupEnum.Normal);
            Assert.Equal("0102.03", table.GetSymb("AxisReady").AddStr);
            Assert.Equal("Axis+2.3", table.GetSymb("AxisReady").AddressRefStr);

            tPlcSymb moved = null;
            // Moving the base to 0200 recomputes the based symbol: 0200 plus 2 gives 0202.03.
            table.ChangeItem("Axis", "Axis", "0200", "", "", "", "", ref moved);
            Assert.Equal("0202.03", table.GetSymb("AxisReady").AddStr);
            // the address list is sorted again: the base comes first
            tPlcSymb s = null;
            // GetByPhysInit must come before GetByPhysNext, which then walks the symbols in
            // address order, starting with 0200.
            table.GetByPhysInit();
            table.GetByPhysNext(ref s);
            Assert.Equal("Axis", s.Name);
        }

        [Fact]
        public void GroupIsDeletedAlone()
        {
            tPlcSymbTable table = new tPlcSymbTable();
            table.AddSymb("Nc1", "0001", "", "", "", "", tPlcSymb.GroupEnum.NC);
            table.AddSymb("User1", "0002", "", "", "", "", tPlcSymb.GroupEnum.Normal);
            // The delete takes both the name and the address of the NC symbol, while the Normal
            // one stays.
            table.DeleteGroup(tPlcSymb.GroupEnum.NC);
            Assert.False(table.ContainsSym("Nc1"));
            Assert.True(table.ContainsSym("User1"));
            Assert.False(table.ContainsPhys("0001"));
        }
    }
}
