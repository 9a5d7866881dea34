using RenmeFen.DockClient.Data;
using RenmeFen.ServerInterface.Managers.FaceManagement;
using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using System.Drawing;
using System.IO;

namespace RenmeFen.DockClient.Core.Managers {
    /// <summary>
    /// Turns face data received from the server into GDI+ Images. The base class passes each one to
    /// DestroyImage to release it.
    /// </summary>
    public class FaceManagerImage : FaceDataManager<Image> {
        public FaceManagerImage(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
            : base(Connection, Builder, Handler) { }

        protected override Image CreateImage(byte[] ImageData) {
            // Image.FromStream throws if the bytes are not in a format GDI+ can decode. The stream
            // stays open, since GDI+ reads from it for as long as the image lives.
            return Image.FromStream(new MemoryStream(ImageData));
        }

        protected override void DestroyImage(Image image) {
            image.Dispose();
        }
    }
}
