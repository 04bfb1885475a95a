/*
 * Checks SearchTargetEquipmentInfoCollection, which holds each equipment and camera pair once and
 * refuses null and camera id 0 while keeping the equipment ids in the order they were first added.
 * Also checks SearchResultCollection, which orders the result rows newest first and reports
 * IsEmpty for an empty input.
 */
using System;
using System.Linq;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts.SearchParts;
using Lorvolin.Bus.Asx.Gui.ASM300AP.ViewModel;
using Xunit;

namespace ASM300AP.Tests.Search
{
    /// <summary>The cameras a search runs on and the order of the results.</summary>
    public class SearchCollectionsTests
    {
        [Fact]
        public void ACameraIsATargetOnceAndUnknownCamerasAreLeftOut()
        {
            var targets = new SearchTargetEquipmentInfoCollection();

            Assert.True(targets.AddTarget(new SearchTargetEquipmentInfo { EquipmentId = 1, CameraId = 11 }));
            // The same equipment and camera pair is refused the second time.
            Assert.False(targets.AddTarget(new SearchTargetEquipmentInfo { EquipmentId = 1, CameraId = 11 }));
            Assert.False(targets.AddTarget(null));
            // Camera id 0 is refused even though its equipment is new.
            Assert.False(targets.AddTarget(new SearchTargetEquipmentInfo { EquipmentId = 2, CameraId = 0 }));
            Assert.True(targets.AddTarget(new SearchTargetEquipmentInfo { EquipmentId = 2, CameraId = 21 }));
            // A second camera of equipment 1 is accepted; only the exact pair has to be new.
            Assert.True(targets.AddTarget(new SearchTargetEquipmentInfo { EquipmentId = 1, CameraId = 12 }));

            Assert.Equal(3, targets.Count);
            // Equipment 1 appears once although two of its cameras are targets, and it comes
            // before 2 because it was added first.
            Assert.Equal(new[] { 1, 2 }, targets.EquipmentIds);
        }

        [Fact]
        public void ResultsAreNewestFirstAndAnEmptySearchIsEmpty()
        {
            var time = new DateTime(2024, 5, 1, 10, 0, 0);
            var rows = new[]
            {
                new SearchListViewItemViewModel(time, time, "a", 540, false, "R", "B", "VMD", 1, 11, 1),
                new SearchListViewItemViewModel(time.AddHours(1), time.AddHours(1), "b", 540, false, "R", "A", "VMD", 1, 12, 2),
                new SearchListViewItemViewModel(time, time, "c", 540, false, "R", "A", "VMD", 1, 12, 2),
            };

            var results = new SearchResultCollection(rows);

            // b, at 11:00, is newest; a and c share 10:00, and of the two c comes first.
            Assert.Equal(new[] { "b", "c", "a" }, results.Select(r => r.DateTimeStr));
            Assert.False(results.IsEmpty);
            // An empty array of rows gives IsEmpty true.
            Assert.True(new SearchResultCollection(new SearchListViewItemViewModel[0]).IsEmpty);
        }
    }
}
