using RenmeFen.DockClient.Core;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

namespace RenmeFen.DockClient.Data
{
	/// <summary>
	/// Images from the game resource folders, found by file name without extension.
	/// </summary>
	public static class GameResourceLoader
	{
		private static readonly Dictionary<string, Image> Images = new Dictionary<string, Image>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// A missing folder loads nothing; files that are no image are skipped.
		/// </summary>
		public static void LoadGameResourceFolder(string folder, string pattern)
		{
			if (!Directory.Exists(folder))
				return;

			foreach (var fileName in Directory.GetFiles(folder, pattern))
			{
				try
				{
					Images[Path.GetFileNameWithoutExtension(fileName)] = new Bitmap(fileName);
				}
				catch (Exception ex)
				{
					GameInstance.Logger.Warning("Skipped game resource {0}: {1}", fileName, ex.Message);
				}
			}
		}

		public static Image GetImage(string name)
		{
			return Images.TryGetValue(name, out var image) ? image : null;
		}
	}
}
