/*
 * Tests the library's four-item Tuple: equality and hashing item by item, TupleComparer with an
 * optional comparer per item, ordering with nulls first, and TupleList.
 */
using System;
using System.Collections.Generic;
using NorbeVel;
using Xunit;

namespace NorbeVel.Tests
{
    public class TupleTests
    {
        [Fact]
        public void EqualTuples_HashAlike_AndFindEachOtherInADictionary()
        {
            Dictionary<Tuple<int, string, DateTime, string>, string> names = new Dictionary<Tuple<int, string, DateTime, string>, string>();
            // A null item is allowed in a key.
            names.Add(new Tuple<int, string, DateTime, string>(1, "a", new DateTime(2026, 12, 18), null), "first");

            Tuple<int, string, DateTime, string> equal = new Tuple<int, string, DateTime, string>(1, "a", new DateTime(2026, 12, 18), null);

            Assert.Equal("first", names[equal]);
            Assert.False(names.ContainsKey(new Tuple<int, string, DateTime, string>(1, "b", new DateTime(2026, 12, 18), null)));
            // The hash depends on item order, not only on which items are present.
            Assert.NotEqual(new Tuple<int, int, int, int>(1, 2, 3, 4).GetHashCode(), new Tuple<int, int, int, int>(4, 3, 2, 1).GetHashCode());
        }

        [Fact]
        public void Equality_RefusesNullOtherTypesAndOtherComparers()
        {
            Tuple<int, string, int, int> tuple = new Tuple<int, string, int, int>(1, "a", 2, 3);
            // Null means the item type's default comparer, so only the string item ignores case.
            TupleComparer<int, string, int, int> ignoreCase = new TupleComparer<int, string, int, int>(null, StringComparer.OrdinalIgnoreCase, null, null);

            Assert.False(tuple.Equals(null));
            // A tuple whose type arguments differ is unequal even with the same values.
            Assert.False(tuple.Equals(new Tuple<int, string, int, long>(1, "a", 2, 3)));
            Assert.False(tuple.Equals(new Tuple<int, string, int, int>(1, "A", 2, 3)));
            Assert.True(ignoreCase.Equals(tuple, new Tuple<int, string, int, int>(1, "A", 2, 3)));
            Assert.Equal(ignoreCase.GetHashCode(tuple), ignoreCase.GetHashCode(new Tuple<int, string, int, int>(1, "A", 2, 3)));
            // Two null tuples are equal; a tuple and null are not.
            Assert.True(ignoreCase.Equals(null, null));
            Assert.False(ignoreCase.Equals(tuple, null));
            Assert.Equal("(1, a, 2, 3)", tuple.ToString());
        }

        [Fact]
        public void Ordering_GoesItemByItem_NullsFirst()
        {
            List<Tuple<int, string, int, int>> list = new List<Tuple<int, string, int, int>>
            {
                new Tuple<int, string, int, int>(2, "a", 0, 0),
                new Tuple<int, string, int, int>(1, "b", 0, 0),
                null,
                new Tuple<int, string, int, int>(1, "a", 0, 5),
                new Tuple<int, string, int, int>(1, null, 9, 9),
                new Tuple<int, string, int, int>(1, "a", 0, 1),
            };

            // Default compares Item1 first and moves on only on a tie. A null tuple sorts before
            // every other, and a null item before any string.
            list.Sort(TupleComparer<int, string, int, int>.Default);

            Assert.Null(list[0]);
            // (1, , 9, 9) comes before (1, a, 0, 1) because the null second item decides before
            // the larger 9s are reached.
            Assert.Equal("(1, , 9, 9)|(1, a, 0, 1)|(1, a, 0, 5)|(1, b, 0, 0)|(2, a, 0, 0)", string.Join("|", list.GetRange(1, 5)));
            // Any tuple compares greater than null.
            Assert.Equal(1, ((IComparable<Tuple<int, string, int, int>>)list[1]).CompareTo(null));
        }

        [Fact]
        public void TupleList_Add_ReturnsTheTupleItAdded()
        {
            TupleList<int, string, bool, char> list = new TupleList<int, string, bool, char>();

            // Add builds a tuple from the four items, stores it and returns that same object.
            Tuple<int, string, bool, char> added = list.Add(1, "a", true, 'x');

            Assert.Same(added, Assert.Single(list));
            Assert.Equal('x', added.Item4);
        }
    }
}
