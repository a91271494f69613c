/*
 * xUnit tests of FileUtils, each working on a freshly named file in the MelraRio/Data folder under
 * application data and deleting it on dispose. They check list round-trips, appending items,
 * single-object JSON, missing or malformed files, empty lists and null models.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace TgReply.Tests
{
	public class FileUtilsTests : IDisposable
	{
		/// <summary>
		/// The tests read and write files at this path directly, so it must match where FileUtils
		/// keeps files.
		/// </summary>
		private static readonly string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "MelraRio", "Data");
		/// <summary>
		/// xUnit builds one instance per test, so each test gets its own GUID-named file.
		/// </summary>
		private readonly string name = "test-" + Guid.NewGuid();
		private string file => Path.Combine(dir, this.name);

		public void Dispose()
		{
			File.Delete(this.file);
		}

		[Fact]
		public void SaveListIsReadBackInOrder()
		{
			FileUtils.Save(new List<int> { 3, 1, 2 }, this.name);
			Assert.Equal(new[] { 3, 1, 2 }, FileUtils.GetAll<int>(this.name));
		}

		[Fact]
		public void SaveItemCreatesThenAppends()
		{
			FileUtils.Save(1, this.name);
			FileUtils.Save(2, this.name);
			Assert.Equal(new[] { 1, 2 }, FileUtils.GetAll<int>(this.name));
		}

		[Fact]
		public void SaveSingleWritesJson()
		{
			FileUtils.SaveSingle(new { A = 1 }, this.name);
			Assert.Equal("{\"A\":1}", File.ReadAllText(this.file));
		}

		[Fact]
		public void GetAllIsEmptyForMissingOrMalformedFile()
		{
			Assert.Empty(FileUtils.GetAll<int>(this.name));
			Directory.CreateDirectory(dir);
			// A truncated array makes the file exist but fail to parse.
			File.WriteAllText(this.file, "[1,");
			Assert.Empty(FileUtils.GetAll<int>(this.name));
		}

		[Fact]
		public void EmptyListLeavesEmptyFileThatReadsEmptyAndTakesAnItem()
		{
			FileUtils.Save(new List<int>(), this.name);
			// An empty list leaves a zero-length file rather than "[]".
			Assert.Equal("", File.ReadAllText(this.file));
			Assert.Empty(FileUtils.GetAll<int>(this.name));
			FileUtils.Save(5, this.name);
			Assert.Equal(new[] { 5 }, FileUtils.GetAll<int>(this.name));
		}

		[Fact]
		public void NullModelWritesNothing()
		{
			// The casts pick the string overloads; neither call should create the file.
			FileUtils.Save((string)null, this.name);
			FileUtils.SaveSingle((string)null, this.name);
			Assert.False(File.Exists(this.file));
		}
	}
}
