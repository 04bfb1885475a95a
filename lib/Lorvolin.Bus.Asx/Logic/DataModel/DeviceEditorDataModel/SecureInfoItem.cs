using System;

namespace Lorvolin.Bus.Asx.Logic.DataModel.DeviceEditorDataModel
{
    /// <summary>How a piece of equipment secures its communication.</summary>
    [Serializable]
    public class SecureInfoItem
    {
    }
}
