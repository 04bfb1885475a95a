/*
 * Loads a ControllerCollection with three number-to-camera pairs given out of order and checks
 * Search, which takes a camera id and returns the next or previous number in ascending order. The
 * search wraps at either end, falls back to the first or last number for a camera that has no
 * number, and returns 0 when nothing is loaded.
 */
using System.Collections.Generic;
using Lorvolin.Bus.Asx.Gui.ASM300AP.TabItems.ItemContents;
using Xunit;

namespace ASM300AP.Tests.Operation
{
    /// <summary>The +/- camera keys of the controllers walk the camera numbers in order and wrap round.</summary>
    public class ControllerCollectionTests
    {
        private static ControllerCollection Numbers()
        {
            var collection = new ControllerCollection();
            // Keys are numbers and values are camera ids, so the sorted numbers are 2, 7 and 30
            // (cameras 202, 707 and 303).
            collection.Load(new Dictionary<int, int> { { 30, 303 }, { 2, 202 }, { 7, 707 } });
            return collection;
        }

        [Fact]
        public void NextAndPreviousNumbersFollowTheNumberOrderAndWrap()
        {
            ControllerCollection numbers = Numbers();

            Assert.Equal(7, numbers.Search(202, ControllerCollection.SearchDirection.Forward));
            // Camera 303 has the last number, 30, so going forward wraps round to 2.
            Assert.Equal(2, numbers.Search(303, ControllerCollection.SearchDirection.Forward));
            // Going back from number 2, the first, wraps round to 30.
            Assert.Equal(30, numbers.Search(202, ControllerCollection.SearchDirection.Reverse));
        }

        [Fact]
        public void ACameraWithoutANumberStartsAtTheEnds()
        {
            ControllerCollection numbers = Numbers();

            Assert.Equal(2, numbers.Search(999, ControllerCollection.SearchDirection.Forward));
            Assert.Equal(30, numbers.Search(999, ControllerCollection.SearchDirection.Reverse));

            var empty = new ControllerCollection();
            empty.Load(new Dictionary<int, int>());
            // With no numbers loaded there is nothing to return, and Search gives 0.
            Assert.Equal(0, empty.Search(202, ControllerCollection.SearchDirection.Forward));
        }
    }
}
