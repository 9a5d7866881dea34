using RenmeFen.ServerInterface.Network;
using RenmeFen.ServerInterface.Protocol;
using System.Collections.Generic;

namespace RenmeFen.ServerInterface.Managers.AnimationManagement
{
	/// <summary>
	/// Keeps the animations (anim: the faces of each animation number) and the smoothing faces
	/// (smooth) the server defines for this connection.
	/// </summary>
	public class AnimationDataManager : DataManager
	{
		private readonly Dictionary<int, uint[]> _Animations = new Dictionary<int, uint[]>();
		private readonly Dictionary<uint, uint> _SmoothFaces = new Dictionary<uint, uint>();

		public AnimationDataManager(SocketConnection Connection, MessageBuilder Builder, MessageHandler Handler)
			: base(Connection, Builder, Handler)
		{
			Handler.Animation += (s, e) =>
			{
				lock (_Animations)
					_Animations[e.AnimationNumber] = e.Faces;
			};
			Handler.Smooth += (s, e) =>
			{
				lock (_Animations)
					_SmoothFaces[e.Face] = e.SmoothFace;
			};
		}

		protected override bool ClearDataOnConnectionDisconnect => true;
		protected override bool ClearDataOnNewPlayer => false;

		protected override void ClearData(bool disconnected)
		{
			lock (_Animations)
			{
				_Animations.Clear();
				_SmoothFaces.Clear();
			}
		}

		/// <summary>
		/// The faces of an animation, null when not defined.
		/// </summary>
		public uint[] GetAnimationFaces(int animation)
		{
			lock (_Animations)
				return _Animations.TryGetValue(animation, out uint[] faces) ? faces : null;
		}

		/// <summary>
		/// The face used to smooth the given face, 0 when none.
		/// </summary>
		public uint GetSmoothFace(uint face)
		{
			lock (_Animations)
				return _SmoothFaces.TryGetValue(face, out uint smooth) ? smooth : 0;
		}
	}
}
