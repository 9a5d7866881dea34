using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace Common.Settings
{
	/// <summary>
	/// Keeps the settings pages of one file. Pages are requested by id; each page is stored by
	/// XmlSerializer under its own type, inside a Page element keyed by id, and the file is
	/// written whenever a page changes a setting.
	/// </summary>
	public class SettingsManager
	{
		private const string RootElement = "Settings";
		private const string PageElement = "Page";
		private const string IdAttribute = "Id";

		private readonly string _fileName;

		/// <summary>
		/// Page XML read from the file, by id; kept for pages not requested yet.
		/// </summary>
		private readonly Dictionary<string, XElement> _storedPages = new Dictionary<string, XElement>();
		private readonly Dictionary<string, SettingsPageDisplay> _pages = new Dictionary<string, SettingsPageDisplay>();

		public SettingsManager(string fileName, string description)
		{
			_fileName = fileName;
			Description = description;

			// An unreadable file leaves every page at its defaults; the next change rewrites it.
			try
			{
				if (File.Exists(fileName))
					ReadPages(fileName, _storedPages);
			}
			catch
			{
				_storedPages.Clear();
			}
		}

		public string Description { get; }

		/// <summary>
		/// Every requested page, ordered by group and name.
		/// </summary>
		public List<SettingsPageDisplay> SettingsDisplay => _pages.Values
			.OrderBy(x => x.GroupName).ThenBy(x => x.DisplayName).ToList();

		public List<SettingsPageDisplay> GetSettingsDisplay(IEnumerable<SettingsPage> pages)
		{
			return pages.Select(GetSettingsDisplay).Where(x => x != null).ToList();
		}

		public SettingsPageDisplay GetSettingsDisplay(SettingsPage page)
		{
			return _pages.Values.FirstOrDefault(x => x.Page == page);
		}

		/// <summary>
		/// Returns the page stored under pageId, creating it on the first request from the values
		/// saved under that id. groupName and displayName, when given, replace the page's defaults
		/// for listing it.
		/// </summary>
		public T RequestSettingsPage<T>(string pageId, string groupName = null, string displayName = null) where T : SettingsPage, new()
		{
			if (_pages.TryGetValue(pageId, out var existing))
				return (T)existing.Page;

			T page = null;
			if (_storedPages.TryGetValue(pageId, out var element))
				page = Deserialize(typeof(T), element) as T;
			if (page == null)
				page = new T();

			_pages[pageId] = new SettingsPageDisplay(page,
				groupName ?? page.SettingsDefaultGroupName,
				displayName ?? page.SettingsDefaultDisplayName);
			page.SettingChanged += Page_SettingChanged;
			return page;
		}

		public void ManuallyTriggerSettingChanged(bool saveSettings)
		{
			foreach (var display in _pages.Values.ToList())
				display.Page.ManuallyTriggerSettingChanged(saveSettings);
		}

		public bool ExportSettings(string path)
		{
			try
			{
				BuildDocument().Save(path);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Reads a file written by ExportSettings into the live pages (raising SettingChanged for
		/// every value that differs) and saves the result.
		/// </summary>
		public bool ImportSettings(string path)
		{
			var imported = new Dictionary<string, XElement>();
			try
			{
				ReadPages(path, imported);
			}
			catch
			{
				return false;
			}

			foreach (var entry in imported)
			{
				_storedPages[entry.Key] = entry.Value;

				if (!_pages.TryGetValue(entry.Key, out var display))
					continue;

				var page = display.Page;
				var source = Deserialize(page.GetType(), entry.Value);
				if (source == null)
					continue;

				foreach (var property in page.GetType().GetProperties())
				{
					if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0 &&
						!property.IsDefined(typeof(XmlIgnoreAttribute), true))
						property.SetValue(page, property.GetValue(source));
				}
			}

			return Save();
		}

		private void Page_SettingChanged(object sender, SettingChangedEventArgs e)
		{
			if (!e.Replay)
				Save();
		}

		private bool Save()
		{
			if (string.IsNullOrEmpty(_fileName))
				return true;

			return ExportSettings(_fileName);
		}

		private XDocument BuildDocument()
		{
			var root = new XElement(RootElement);

			foreach (var id in _storedPages.Keys.Union(_pages.Keys))
			{
				XElement content = null;
				if (_pages.TryGetValue(id, out var display))
					content = Serialize(display.Page);
				if (content == null && !_storedPages.TryGetValue(id, out content))
					continue;

				root.Add(new XElement(PageElement, new XAttribute(IdAttribute, id), content));
			}

			return new XDocument(root);
		}

		private static void ReadPages(string path, Dictionary<string, XElement> pages)
		{
			foreach (var page in XDocument.Load(path).Root.Elements(PageElement))
			{
				var content = page.Elements().FirstOrDefault();
				if (content != null)
					pages[(string)page.Attribute(IdAttribute)] = content;
			}
		}

		/// <summary>
		/// Null when the page's type cannot be written by XmlSerializer; that page then keeps the
		/// XML it was read from, and the other pages are still saved.
		/// </summary>
		private static XElement Serialize(SettingsPage page)
		{
			try
			{
				var doc = new XDocument();
				using (var writer = doc.CreateWriter())
					new XmlSerializer(page.GetType()).Serialize(writer, page);
				return doc.Root;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Null when the stored XML does not fit the type (e.g. a page whose class has changed).
		/// </summary>
		private static SettingsPage Deserialize(Type type, XElement element)
		{
			try
			{
				using (var reader = element.CreateReader())
					return new XmlSerializer(type).Deserialize(reader) as SettingsPage;
			}
			catch
			{
				return null;
			}
		}
	}
}
