// Stand-in for UnityEngine's Resources and TextAsset (Unity is not available here): a TextAsset is read from the
// "Resources" folder beside the running program (<path>.json, .txt or .bytes); any other asset type is a blank
// placeholder made with its parameterless constructor and named after the path. Loads are cached like assets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		byte[] data = new byte[0];

		public TextAsset() { }

		public string text => new UTF8Encoding(false).GetString(data).TrimStart('\uFEFF');

		internal static TextAsset FromFile(string file) => new TextAsset { data = File.ReadAllBytes(file) };
	}

	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();
		static readonly string[] textExtensions = { ".json", ".txt", ".bytes" };

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (loaded.TryGetValue((path, systemTypeInstance), out Object cached) && cached) return cached;
			Object asset = null;
			if (systemTypeInstance == typeof(TextAsset))
			{
				foreach (string ext in textExtensions)
				{
					string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ext);
					if (File.Exists(file)) { asset = TextAsset.FromFile(file); break; }
				}
			}
			else if (!systemTypeInstance.IsAbstract && !typeof(Component).IsAssignableFrom(systemTypeInstance)
				&& systemTypeInstance != typeof(GameObject))
			{
				asset = (Object)Activator.CreateInstance(systemTypeInstance, true);
			}
			if (asset == null) return null;
			asset.name = path;
			loaded[(path, systemTypeInstance)] = asset;
			return asset;
		}
	}
}
