/*
 * Checks the two bulk adds of ObservableCollectionFast: AddRange swaps all items for the new ones
 * with a single Reset, and AddRangeSet appends only items not yet present.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using MIVENOR.Framework;
using Xunit;

namespace Tests.MIVENOR
{
    public class CollectionsTests
    {
        [Fact]
        public void AddRangeReplacesContentWithOneReset()
        {
            var collection = new ObservableCollectionFast<int>(new List<int> { 1, 2 });
            var actions = new List<NotifyCollectionChangedAction>();
            collection.CollectionChanged += (s, e) => actions.Add(e.Action);
            collection.AddRange(new[] { 3, 4, 5 });
            Assert.Equal(new[] { 3, 4, 5 }, collection);
            // Assert.Single fails on more than one event, so one notification per added item would
            // not pass.
            Assert.Equal(NotifyCollectionChangedAction.Reset, Assert.Single(actions));
        }

        [Fact]
        public void AddRangeSetAppendsOnlyMissingItems()
        {
            var collection = new ObservableCollectionFast<string>(new List<string> { "a", "b" });
            // "b" is already present and "c" comes twice, yet only one "c" is expected at the end.
            collection.AddRangeSet(new[] { "b", "c", "c" });
            Assert.Equal(new[] { "a", "b", "c" }, collection);
        }
    }
}
