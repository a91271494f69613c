/*
 * Stores lists of objects as UTF-8 JSON files in a data folder under the user's application-data
 * directory, and reads them back. Writes create the folder first; the single-item Save appends by
 * reading the list, adding the item and rewriting it.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace TgReply
{
	public class FileUtils
	{
		private static string folder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
		private static string specificFolder = Path.Combine(FileUtils.folder, "MelraRio");
		private static string basePath = Path.Combine(FileUtils.specificFolder, "Data");
		/// <summary>
		/// Called before every write so the target directory exists.
		/// </summary>
		private static void CreateBaseFolder()
		{
			if (!Directory.Exists(FileUtils.basePath))
			{
				Directory.CreateDirectory(FileUtils.basePath);
			}
		}

		public static void Save<T>(List<T> list, string name)
		{
			FileUtils.CreateBaseFolder();
			var filePath = Path.Combine(FileUtils.basePath, name);
			// An empty list writes an empty file rather than "[]"; GetAll reads that back as an
			// empty list.
			if (list.Count > 0)
			{
				var stringModel = JsonConvert.SerializeObject(list);
				File.WriteAllText(filePath, stringModel, Encoding.UTF8);
				return;
			}
			File.WriteAllText(filePath, string.Empty, Encoding.UTF8);
		}

		public static void Save<T>(T model, string name)
		{
			FileUtils.CreateBaseFolder();
			var filePath = Path.Combine(FileUtils.basePath, name);	
			if (model != null)
			{
				var models = new List<T>();
				if (File.Exists(filePath))
				{
					var jsonModel = File.ReadAllText(filePath, Encoding.UTF8);
					models = JsonConvert.DeserializeObject<List<T>>(jsonModel);
				}
				// A null or missing deserialized list becomes an empty one before the item is
				// appended.
				models = models ?? new List<T>();
				models.Add(model);
				// filePath is already rooted, so the Path.Combine inside the list overload returns
				// it unchanged.
				FileUtils.Save(models, filePath);
			}
		}

		/// <summary>
		/// Overwrites the file with the model alone; a null model leaves the file untouched.
		/// </summary>
		public static void SaveSingle<T>(T model, string name)
		{
			FileUtils.CreateBaseFolder();
			var filePath = Path.Combine(FileUtils.basePath, name);
			if (model != null)
			{
				var json = JsonConvert.SerializeObject(model);
				File.WriteAllText(filePath, json, Encoding.UTF8);
			}
		}

		public static List<T> GetAll<T>(string name)
		{
			// Read or parse errors are swallowed, so callers get an empty list instead.
			try
			{
				var filePath = Path.Combine(FileUtils.basePath, name);

				if (File.Exists(filePath))
				{
					var jsonModel = File.ReadAllText(filePath, Encoding.UTF8);

					return JsonConvert.DeserializeObject<List<T>>(jsonModel) ?? new List<T>();
				}
			}
			catch (Exception)
			{
			}
			return new List<T>();
		}
	}
}
