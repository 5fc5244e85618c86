/*
 * Checks that Utility.GetNodeType maps a unit id's prefix to its node type, with an unknown prefix
 * giving Global, and that HashList keeps the order in which keys were added.
 */
using DRAVEVIO.MCSize.Globals;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DRAVEVIO.MCSize.Tests
{
    public class GlobalsTests
    {
        [Fact]
        public void UnitIdPrefixGivesNodeTypeAndHashListKeepsOrder()
        {
            Assert.Equal(NodeType.Transformer, Utility.GetNodeType("TR1"));
            Assert.Equal(NodeType.Motor, Utility.GetNodeType("MO12"));
            Assert.Equal(NodeType.Global, Utility.GetNodeType("XX1"));

            var list = new HashList();
            list.Add("b", 1);
            list.Add("a", 2);
            // Keys come back in insertion order, "b" before "a", not sorted.
            Assert.Equal(new[] { "b", "a" }, list.AllKeys);
            Assert.Equal(2, list["a"]);
        }
    }
}
