using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.ComponentModel.Composition.ReflectionModel;
using System.Linq;

namespace Common.Plugins
{
	/// <summary>
	/// Finds MEF exports in the assemblies and folders given to GlobalSettings.AddPluginLocation.
	/// </summary>
	public class PluginLoader
	{
		/// <summary>
		/// Kept alive (never disposed) because disposing it would dispose the parts it created.
		/// </summary>
		private CompositionContainer _container;

		/// <summary>
		/// Returns every export of T that could be created; everything that failed (unreadable
		/// assemblies, failing constructors) is returned in errors instead of thrown.
		/// </summary>
		protected List<T> LoadPlugins<T>(out List<Exception> errors)
		{
			errors = new List<Exception>();
			var plugins = new List<T>();
			var assemblies = GlobalSettings.PluginAssemblies.ToList();
			var catalog = new AggregateCatalog();

			foreach (var assembly in assemblies)
				AddCatalog(catalog, () => new AssemblyCatalog(assembly), errors);

			// A folder's assemblies that are registered as assemblies too (such as the entry
			// assembly in its own folder) are only read once.
			foreach (var folder in GlobalSettings.PluginFolders)
				AddCatalog(catalog, () => new FilteredCatalog(new DirectoryCatalog(folder), part =>
					!assemblies.Contains(ReflectionModelServices.GetPartType(part).Value.Assembly)), errors);

			_container = new CompositionContainer(catalog);
			IEnumerable<Lazy<T>> exports;
			try
			{
				exports = _container.GetExports<T>().ToList();
			}
			catch (Exception ex)
			{
				errors.Add(ex);
				return plugins;
			}

			foreach (var export in exports)
			{
				try
				{
					plugins.Add(export.Value);
				}
				catch (Exception ex)
				{
					errors.Add(ex);
				}
			}

			return plugins;
		}

		/// <summary>
		/// Reads the catalog's parts now, so that a type that cannot be loaded is reported here.
		/// </summary>
		private static void AddCatalog(AggregateCatalog catalog, Func<ComposablePartCatalog> create, List<Exception> errors)
		{
			try
			{
				var partCatalog = create();
				_ = partCatalog.Parts.Count();
				catalog.Catalogs.Add(partCatalog);
			}
			catch (Exception ex)
			{
				errors.Add(ex);
			}
		}
	}
}
