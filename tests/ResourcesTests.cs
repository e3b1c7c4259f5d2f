/*
 * Checks ResourcesAPI's store of format programs, images and fonts under the name Tests. It uses a
 * temporary file that each test's Dispose deletes.
 */
using System;
using System.IO;
using Xunit;

namespace NetAPI.Tests
{
	public class ResourcesTests : IDisposable
	{
		ResourcesAPI resources = new ResourcesAPI("Tests");
		/// <summary>
		/// GetTempFileName creates the file empty, and the empty-file test relies on that.
		/// </summary>
		string path = Path.GetTempFileName();

		public void Dispose()
		{
			File.Delete(path);
			resources.Dispose();
		}

		[Fact]
		public void LoadsSavesChecksAndRemovesFormatPrograms()
		{
			Assert.Equal(0, resources.LoadLNT("Format", "TextLines.lnt"));
			Assert.Equal(0, resources.CheckLNT("Format"));
			Assert.Equal(0, resources.SaveLNT("Format", path));
			// SaveLNT writes back exactly what LoadLNT read.
			Assert.Equal(File.ReadAllText("TextLines.lnt"), File.ReadAllText(path));
			Assert.Equal(0, resources.ValidateLNTFile(path));
			Assert.True(resources.RemoveLNT("Format"));
			Assert.NotEqual(0, resources.CheckLNT("Format"));
			// Removing an alias that is already gone returns false.
			Assert.False(resources.RemoveLNT("Format"));
		}

		[Fact]
		public void RefusesMissingAndEmptyFormatFiles()
		{
			Assert.NotEqual(0, resources.LoadLNT("Format", "NoSuchFile.lnt"));
			// An empty file is refused both for loading and for validation. The failed load leaves
			// no Format alias to check or save.
			Assert.NotEqual(0, resources.LoadLNT("Format", path));
			Assert.NotEqual(0, resources.ValidateLNTFile(path));
			Assert.NotEqual(0, resources.CheckLNT("Format"));
			Assert.NotEqual(0, resources.SaveLNT("Format", path));
		}

		[Fact]
		public void KeepsImagesAndFonts()
		{
			File.WriteAllText(path, "bitmap");
			Assert.Equal(0, resources.SaveImage("Logo", path));
			// CheckImage answers true or false, while CheckFont returns 0 or an error code.
			Assert.True(resources.CheckImage("Logo"));
			Assert.False(resources.CheckImage("Other"));
			Assert.Equal(0, resources.SaveFont("Small", path));
			Assert.Equal(0, resources.CheckFont("Small"));
			// A name saved only as an image is not found as a font.
			Assert.NotEqual(0, resources.CheckFont("Logo"));
		}

		[Fact]
		public void ExplainsErrorCodes()
		{
			int error = resources.CheckLNT("NoSuchAlias");
			Assert.NotEqual("Failed to get error text.", resources.GetErrorText(error));
			// Different failures give different texts, and 9999 is expected to have no text.
			Assert.NotEqual(resources.GetErrorText(error), resources.GetErrorText(resources.CheckFont("NoSuchAlias")));
			Assert.Equal("Failed to get error text.", resources.GetErrorText(9999));
		}
	}
}
