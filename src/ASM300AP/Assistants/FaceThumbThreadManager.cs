namespace Lorvolin.Bus.Asx.Gui.ASM300AP.Assistants
{
    /// <summary>
    /// The background work that fetches the face thumbnails of the face matching results, ended when the
    /// program closes. The program starts no such work.
    /// </summary>
    public sealed class FaceThumbThreadManager
    {
        private static readonly FaceThumbThreadManager _instance = new FaceThumbThreadManager();

        private FaceThumbThreadManager()
        {
        }

        public static FaceThumbThreadManager Instance
        {
            get { return _instance; }
        }

        /// <summary>Ends the fetch (none runs).</summary>
        public void FinishFaceThumbThread()
        {
        }
    }
}
