using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using RenmeFen.ServerInterface.Protocol.MessageHandler;
using System;
using System.Collections.Generic;

namespace RenmeFen.ServerInterface.Managers.FaceManagement
{
	/// <summary>
	/// Keeps the face images the server sends (image2) as TImage, asks for missing ones (askface)
	/// and calls back whoever waits for a face once it arrives. Callbacks run on the reader thread.
	/// </summary>
	public abstract class FaceDataManager<TImage> : DataManager where TImage : class
	{
		private readonly Dictionary<uint, TImage> _Faces = new Dictionary<uint, TImage>();
		private readonly Dictionary<uint, Action<TImage>> _Waiting = new Dictionary<uint, Action<TImage>>();
		private readonly HashSet<uint> _Requested = new HashSet<uint>();

		protected FaceDataManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
			: base(Connection, Builder, Handler)
		{
			Handler.Image2 += Handler_Image2;
			// With facecache the server names a face (face2) instead of sending it; ask for it unless held.
			Handler.Face2 += (s, e) => GetFace(e.Face, null, true);
			// Panels still show the faces while they clear on a disconnect, so the faces are
			// destroyed when the next connection starts.
			Connection.OnStatusChanged += (s, e) =>
			{
				if (e.Status == ConnectionStatuses.Connecting)
					ClearData(true);
			};
		}

		protected override bool ClearDataOnConnectionDisconnect => false;
		protected override bool ClearDataOnNewPlayer => false;

		protected abstract TImage CreateImage(byte[] imageData);
		protected abstract void DestroyImage(TImage image);

		protected override void ClearData(bool disconnected)
		{
			lock (_Faces)
			{
				foreach (var image in _Faces.Values)
					DestroyImage(image);
				_Faces.Clear();
				_Waiting.Clear();
				_Requested.Clear();
			}
		}

		/// <summary>
		/// The face if held, else default; a callback is then called when the face arrives, and
		/// the face is asked for if requestIfMissing is set.
		/// </summary>
		public TImage GetFace(uint face, Action<TImage> callback, bool requestIfMissing)
		{
			lock (_Faces)
			{
				if (_Faces.TryGetValue(face, out TImage image))
					return image;

				if (callback != null)
					_Waiting[face] = _Waiting.TryGetValue(face, out var waiting) ? waiting + callback : callback;
				if (!requestIfMissing || face == 0 || !_Requested.Add(face))
					return null;
			}
			Builder.SendProtocolAskFace((int)face);
			return null;
		}

		/// <summary>
		/// Calls onAvailable with the face, now if held, else when it arrives (asking for it).
		/// </summary>
		public void SetFace(uint face, Action<TImage> onAvailable)
		{
			var image = GetFace(face, onAvailable, true);
			if (image != null)
				onAvailable(image);
		}

		private void Handler_Image2(object sender, Image2EventArgs e)
		{
			var image = CreateImage(e.ImageData);
			Action<TImage> waiting;
			lock (_Faces)
			{
				if (_Faces.TryGetValue(e.ImageFace, out TImage old))
					DestroyImage(old);
				_Faces[e.ImageFace] = image;
				if (_Waiting.TryGetValue(e.ImageFace, out waiting))
					_Waiting.Remove(e.ImageFace);
			}
			waiting?.Invoke(image);
		}
	}
}
