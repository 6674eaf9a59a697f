using System;
using System.Collections.Generic;
using System.IO;

namespace Spine {
	/// <summary>
	/// The pages of a Spine atlas text. A page starts with its file name ("x.png") followed by its
	/// "size:", "format:", "filter:" or "repeat:" lines; each region's name is followed by indented
	/// lines such as "rotate:" instead. Each page is handed to the TextureLoader as it is read.
	/// </summary>
	public class Atlas {
		static readonly string[] pageKeys = { "size:", "format:", "filter:", "repeat:" };

		public List<AtlasPage> Pages { get; private set; }

		public Atlas (TextReader reader, TextureLoader textureLoader) {
			if (reader == null) throw new ArgumentNullException("reader cannot be null.");
			if (textureLoader == null) throw new ArgumentNullException("textureLoader cannot be null.");
			Pages = new List<AtlasPage>();
			string line = reader.ReadLine();
			while (line != null) {
				string next = reader.ReadLine();
				if (line.Trim().Length > 0 && line.IndexOf(':') < 0 && next != null && IsPageKey(next.Trim())) {
					AtlasPage page = new AtlasPage();
					page.name = line.Trim();
					textureLoader.Load(page, page.name);
					Pages.Add(page);
				}
				line = next;
			}
		}

		static bool IsPageKey (string line) {
			foreach (string key in pageKeys)
				if (line.StartsWith(key)) return true;
			return false;
		}
	}
}
