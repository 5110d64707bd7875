/*
 * Checks the desktop program's Permutations and Splits enumerators on small inputs whose full
 * results are listed.
 */
using System.Collections.Generic;
using System.Linq;
using Choreomaster.Combinatorics;
using Xunit;

namespace ChoreoMaster.Tests.Desktop
{
    // Combinatorics.cs of the desktop program is compiled into the tests (it needs no WPF).
    public class CombinatoricsTests
    {
        [Fact]
        public void PermutationsSkipOrderingsOfEqualItems()
        {
            // The comparer treats the two 2s as equal, so 3!/2! = 3 orderings come out, in
            // ascending order.
            var orderings = new Permutations<int>(new[] { 2, 1, 2 }, Comparer<int>.Default).Select(p => string.Concat(p)).ToList();

            Assert.Equal(new[] { "122", "212", "221" }, orderings);
        }

        [Fact]
        public void SplitsListEachSubsetWithItsRestAndMirrorInTheSecondHalf()
        {
            var splits = new Splits<char>(new List<char> { 'a', 'b', 'c', 'd' }, 2);
            var list = splits.Select(s => (string.Concat(s.Item1), string.Concat(s.Item2))).ToList();

            // 4 choose 2 gives 6 splits, and the last three are the first three with their halves
            // swapped.
            Assert.Equal(6, splits.Count);
            Assert.Equal(new[] { ("ab", "cd"), ("ac", "bd"), ("ad", "bc"), ("bc", "ad"), ("bd", "ac"), ("cd", "ab") }, list);
        }
    }
}
