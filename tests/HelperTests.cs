/*
 * Tests for the helper classes against real resources: a value under the current-user registry, a
 * temp XML file, nested temp directories, screen captures, password-based encryption, struct and
 * byte conversions, size formatting and MD5. Each test creates its own inputs. The registry test
 * deletes the value it wrote.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using Microsoft.Win32;
using Xunit;

public class HelperTests
{
    /// <summary>
    /// An int followed by a short. Marshal.SizeOf includes the trailing padding, so the byte count
    /// is checked against it rather than against 6.
    /// </summary>
    struct Pair
    {
        public int A;
        public short B;
    }

    [Fact]
    public void RegistryValueIsSetFoundReadAndUpdated()
    {
        // A value that was never written reports false and reads back as an empty string rather
        // than null.
        Assert.False(RegistryHelper.RegistryValueExists("NeverSet"));
        Assert.Equal("", RegistryHelper.GetRegistryValue("NeverSet"));
        RegistryHelper.SetRegistryValue("TestValue", "one");
        Assert.True(RegistryHelper.RegistryValueExists("TestValue"));
        Assert.Equal("one", RegistryHelper.GetRegistryValue("TestValue"));
        RegistryHelper.UpdateRegistryValue("TestValue", "two");
        Assert.Equal("two", RegistryHelper.GetRegistryValue("TestValue"));
        // The subkey is opened writable because DeleteValue needs write access. This removes the
        // test value so later runs start without it.
        Registry.CurrentUser.OpenSubKey(StringLookup.ta(1735219793)).OpenSubKey(StringLookup.ta(1735219744), true).DeleteValue("TestValue");
    }

    [Fact]
    public void XmlFileIsReadAndUpdated()
    {
        string key = StringLookup.ta(1735220033);
        string path = Path.GetTempFileName();
        // The keyed attribute ties k1 to element a and k2 to element b. The text of b has
        // surrounding spaces, so the reads that expect "two" show the text is trimmed.
        File.WriteAllText(path, "<config><items><a " + key + "=\"k1\">one</a><b " + key + "=\"k2\" mode=\"x\"> two </b></items></config>");
        var helper = new XmlFileHelper();
        const string node = "/config/items";

        Assert.Equal("one", XmlFileHelper.ReadXmlNodeText(path, "/config/items/a"));
        Assert.NotNull(helper.ReadXmlDataSet(path));
        // A missing file yields null rather than an exception.
        Assert.Null(helper.ReadXmlDataSet(path + ".missing"));
        Hashtable attributes = helper.ReadXmlAttributes(path, node);
        Assert.Equal("one", attributes["k1"]);
        Assert.Equal("two", attributes["k2"]);
        Assert.Equal("two", helper.ReadXmlElementText(path, "b", node));
        Assert.Null(helper.ReadXmlElementText(path, "missing", node));
        Assert.Equal("x", helper.ReadXmlAttributeValue(path, "b", node, "mode"));

        Assert.True(helper.UpdateXmlElementText(path, "a", "uno", node));
        // Updating an element that does not exist returns false instead of adding it.
        Assert.False(helper.UpdateXmlElementText(path, "missing", "none", node));
        Assert.True(helper.UpdateXmlElementAndAttribute(path, "b", "dos", node, "mode", "y"));
        Assert.Equal("uno", helper.ReadXmlElementText(path, "a", node));
        Assert.Equal("dos", helper.ReadXmlElementText(path, "b", node));
        Assert.Equal("y", helper.ReadXmlAttributeValue(path, "b", node, "mode"));
        // Table keys are element names and table values become their new text.
        Assert.True(helper.UpdateXmlElementsFromTable(path, new Hashtable { { "a", "1" }, { "b", "2" } }, node));
        Assert.Equal("1", helper.ReadXmlElementText(path, "a", node));
        Assert.Equal("2", helper.ReadXmlElementText(path, "b", node));

        // The expected path is plain concatenation of the base directory, a fixed segment and the
        // file name, with no separator added.
        Assert.Equal(AppDomain.CurrentDomain.BaseDirectory + StringLookup.ta(1735220083) + "app.xml", helper.BuildAppFilePath("app.xml"));
    }

    [Fact]
    public void NestedDirectoryIsCreated()
    {
        // Neither level exists yet, so one call must create the GUID directory and both children.
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "a", "b");
        Assert.True(FileSystemHelper.TryCreateDirectory(dir));
        Assert.True(Directory.Exists(dir));
    }

    [Fact]
    public void ScreenRegionIsSavedAsBmpAndFramesAreAppended()
    {
        string path = Path.GetTempFileName();
        ScreenCapture.SaveScreenshot(Point.Empty, Point.Empty, new Rectangle(5, 5, 30, 20), path);
        using (var image = Image.FromFile(path))
        {
            Assert.Equal(ImageFormat.Bmp, image.RawFormat);
            Assert.Equal(new Size(30, 20), image.Size);
        }
        var images = new ArrayList { "existing" };
        // Two frames of 12 x 8 with no delay are appended through the ref list. The existing entry
        // stays at index 0, the new frames take indexes 1 and 2, and the count becomes 3.
        ScreenCapture.AppendScreenSequence(Point.Empty, Point.Empty, new Rectangle(0, 0, 12, 8), 0, 2, ref images);
        Assert.Equal(3, images.Count);
        Assert.Equal(new Size(12, 8), ((Image)images[2]).Size);
    }

    [Fact]
    public void EncryptionRoundTripsOnlyWithTheRightPassword()
    {
        byte[] text = Encoding.UTF8.GetBytes("a secret text");
        byte[] password = Encoding.UTF8.GetBytes("password");
        byte[] encrypted = CryptoHelper2.EncryptWithPassword(text, password);
        Assert.False(CryptoHelper2.BytesEqual(text, encrypted));
        Assert.True(CryptoHelper2.BytesEqual(text, CryptoHelper2.DecryptWithPassword(encrypted, password)));
        byte[] wrong;
        // With the wrong password, decryption may throw or return other bytes. Both count as
        // failure, so BytesEqual must also return false when given null.
        try
        {
            wrong = CryptoHelper2.DecryptWithPassword(encrypted, Encoding.UTF8.GetBytes("other"));
        }
        catch (CryptographicException)
        {
            wrong = null;
        }
        Assert.False(CryptoHelper2.BytesEqual(text, wrong));

        byte[] salt;
        // The random salt comes back through out and must be passed again to decrypt.
        byte[] salted = CryptoHelper2.EncryptWithRandomSalt(text, text.Length, password, out salt);
        Assert.True(CryptoHelper2.BytesEqual(text, CryptoHelper2.DecryptWithRandomSalt(salted, password, salt)));
    }

    [Fact]
    public void ZeroOutClearsAndRejectsNull()
    {
        byte[] value = CryptoHelper2.GenerateRandomBytes();
        CryptoHelper2.ZeroOut(value);
        Assert.All(value, b => Assert.Equal(0, b));
        // Null is rejected with ArgumentException rather than being ignored.
        Assert.Throws<ArgumentException>(() => CryptoHelper2.ZeroOut(null));
    }

    [Fact]
    public void StructsBytesAndSizesConvert()
    {
        var pair = new Pair { A = 123456, B = -7 };
        byte[] bytes = CryptoHelper2.StructToBytes(pair);
        Assert.Equal(Marshal.SizeOf(typeof(Pair)), bytes.Length);
        Assert.Equal(pair, (Pair)CryptoHelper2.BytesToStruct(bytes, typeof(Pair)));

        Assert.True(CryptoHelper2.BytesEqual(new byte[] { 1, 2 }, new byte[] { 1, 2 }));
        Assert.False(CryptoHelper2.BytesEqual(new byte[] { 1, 2 }, new byte[] { 1, 3 }));
        Assert.False(CryptoHelper2.BytesEqual(new byte[] { 1, 2 }, new byte[] { 1 }));

        // Each power of 1024 from 2^10 to 2^40 ends with its own suffix, and values under 1024 are
        // printed whole with the first suffix. 2^50 is past the largest unit and gives an empty
        // string.
        Assert.Equal("512" + StringLookup.ta(1735219932), CryptoHelper2.FormatByteSize(512));
        Assert.EndsWith(StringLookup.ta(1735219885), CryptoHelper2.FormatByteSize(2048));
        Assert.EndsWith(StringLookup.ta(1735219891), CryptoHelper2.FormatByteSize(3L << 20));
        Assert.EndsWith(StringLookup.ta(1735219841), CryptoHelper2.FormatByteSize(3L << 30));
        Assert.EndsWith(StringLookup.ta(1735219863), CryptoHelper2.FormatByteSize(3L << 40));
        Assert.Equal("", CryptoHelper2.FormatByteSize(1L << 50));
    }

    [Fact]
    public void Md5IsHex()
    {
        // The known MD5 digest of "abc", written as uppercase hex pairs joined by hyphens.
        Assert.Equal("90-01-50-98-3C-D2-4F-B0-D6-96-3F-7D-28-E1-7F-72", HashHelper.ComputeMd5Hex("abc"));
    }
}
