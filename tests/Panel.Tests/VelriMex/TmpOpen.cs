using System;
using Xunit;
namespace Panel.Tests.VelriMexTests
{
    [Collection("AlnoTo kernel")]
    public class TmpOpen
    {
        [Fact] public void Simple() { VELRETORInternal.Interface.Close(); VELRETORInternal.Interface.Init(); using (var f = new VelriMex.SimpleToolTable()) { } }
        [Fact] public void Cart() { VELRETORInternal.Interface.Close(); VELRETORInternal.Interface.Init(); using (var f = new VelriMex.CartridgeManagement()) { } }
        [Fact] public void Pattern() { VELRETORInternal.Interface.Close(); VELRETORInternal.Interface.Init(); using (var f = new VelriMex.PatternTable()) { } }
        [Fact] public void Total() { VELRETORInternal.Interface.Close(); VELRETORInternal.Interface.Init(); using (var f = new VelriMex.TotalLifeTable()) { } }
        [Fact] public void Tm() { VELRETORInternal.Interface.Close(); VELRETORInternal.Interface.Init(); using (var f = new VelriMex.ToolManagement()) { f.Show(); } }
    }
}
