using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using ASM300AP.Tests.Database;
using Lorvolin.Bus.Asx.Gui.ASM300AP.Parts;
using Lorvolin.Bus.Asx.Logic.ASDBRemoteObject;
using Lorvolin.Bus.Asx.Logic.DataModel.OperationDataModel;
using Xunit;

namespace ASM300AP.Tests.Settings
{
    /// <summary>
    /// The map page's save, sort and delete as MapSettingPart makes them: a map with its image and the
    /// cameras placed on it, the order of the maps, and maps taken out.
    /// </summary>
    [Collection(AsdbServerCollection.Name)]
    public sealed class MapSettingTests
    {
        private static readonly byte[] Image = { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };

        private static IASDB Asdb
        {
            get { return ASDBRemoteObjectManager.Instance.ASDB; }
        }

        [Fact]
        public void AMapWithItsCamerasIsSavedResortedAndDeleted()
        {
            MapSettingModel first = new MapSettingModel { MapSeq = -1, MapName = "First floor", MapImage = Image, CameraScale = 1.5, MapOrder = 0 };
            first.CameraSettingInfoCollection.Add(new CameraSettingInfoModel
            {
                OriginCameraId = 2,
                CameraXCoordinates = 120,
                CameraYCoordinates = 80,
                CameraIconStatus = (int)IconDerection.ICON_CAMERA_LOWER_RIGHT,
            });
            Asdb.AddMapSetting(first);
            Asdb.AddMapSetting(new MapSettingModel { MapSeq = -1, MapName = "Second floor", MapImage = Image, MapOrder = 1 });
            MapSettingModel firstStored = Maps().Single(m => m.MapName == "First floor");
            MapSettingModel secondStored = Maps().Single(m => m.MapName == "Second floor");

            // sorting writes only the maps whose place changed
            Asdb.UpdateMapOrder(new List<MapSettingModel>
            {
                new MapSettingModel { MapSeq = secondStored.MapSeq, MapOrder = 0 },
                new MapSettingModel { MapSeq = firstStored.MapSeq, MapOrder = 1 },
            });
            List<string> order = Maps().Where(m => m.MapName.EndsWith(" floor")).OrderBy(m => m.MapOrder).Select(m => m.MapName).ToList();
            byte[] image;
            Asdb.GetMapImage(firstStored.MapSeq, out image);
            Asdb.DeleteMapSetting(new Collection<int> { firstStored.MapSeq, secondStored.MapSeq });

            CameraSettingInfoModel camera = firstStored.CameraSettingInfoCollection.Single();
            Assert.Equal(2, camera.OriginCameraId);
            Assert.Equal(120, camera.CameraXCoordinates);
            Assert.Equal((int)IconDerection.ICON_CAMERA_LOWER_RIGHT, camera.CameraIconStatus);
            Assert.Equal(1.5, firstStored.CameraScale);
            Assert.Equal(new[] { "Second floor", "First floor" }, order);
            Assert.Equal(Image, image);
            Assert.DoesNotContain(Maps(), m => m.MapName.EndsWith(" floor"));
        }

        private static Collection<MapSettingModel> Maps()
        {
            Collection<MapSettingModel> maps = null;
            Asdb.GetMapList(ref maps);
            return maps;
        }
    }
}
