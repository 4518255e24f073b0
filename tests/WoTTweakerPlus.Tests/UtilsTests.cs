/*
 * Checks the Utils helpers against files built in a fresh temporary folder, which the constructor
 * creates and Dispose deletes with its contents. The packed XML test writes a file by hand with
 * the Element helper, so it also fixes the byte layout DecodeToXML expects. The DDS test builds a
 * DXT1 header and three mip levels, each filled with its own number, so the cut can be checked
 * byte by byte.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using WoTTweakerPlus;
using Xunit;

public class UtilsTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new instance for each test, so every test gets its own randomly named
    /// folder.
    /// </summary>
    readonly string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public UtilsTests()
    {
        Directory.CreateDirectory(dir);
    }

    public void Dispose()
    {
        Directory.Delete(dir, true);
    }

    // An element of the packed format: child count, own descriptor, (name index, descriptor) per child, then the values.
    static byte[] Element(uint ownType, byte[] own, params (ushort name, uint type, byte[] value)[] children)
    {
        var stream = new MemoryStream();
        var writer = new BinaryWriter(stream);
        writer.Write((short)children.Length);
        // End offsets are cumulative over the value area: the own value comes first, then each
        // child's value in order.
        var end = own.Length;
        writer.Write(ownType << 28 | (uint)end);
        foreach (var child in children)
        {
            end += child.value.Length;
            writer.Write(child.name);
            writer.Write(child.type << 28 | (uint)end);
        }
        writer.Write(own);
        foreach (var child in children)
            writer.Write(child.value);
        return stream.ToArray();
    }

    [Fact]
    public void DecodeToXML_DecodesPackedFileAndLoadsPlainOne()
    {
        // The effect element holds the own text smoke and one child, count (name index 1), with
        // the 16-bit integer -3.
        var nested = Element(1, Encoding.UTF8.GetBytes("smoke"), (1, 2, BitConverter.GetBytes((short)-3)));
        var root = Element(1, new byte[0],
            (0, 0, nested),
            (2, 1, Encoding.UTF8.GetBytes("fire")),
            (3, 3, BitConverter.GetBytes(1.5f).Concat(BitConverter.GetBytes(2f)).ToArray()),
            (4, 4, new byte[] { 1 }));
        var packed = Path.Combine(dir, "packed.xml");
        // The file is the magic, the one skipped byte, names 0 to 4 each zero-terminated, and an
        // empty name ending the table. The root element follows.
        File.WriteAllBytes(packed, BitConverter.GetBytes(0x62A14E45).Concat(new byte[] { 0 })
            .Concat(Encoding.UTF8.GetBytes("effect\0count\0name\0scale\0enabled\0\0")).Concat(root).ToArray());

        var xml = Utils.DecodeToXML(packed);

        Assert.Equal("smoke", xml.SelectSingleNode("root/effect/text()").Value);
        Assert.Equal("-3", xml.SelectSingleNode("root/effect/count").InnerText);
        Assert.Equal("fire", xml.SelectSingleNode("root/name").InnerText);
        // The expected floats are formatted in the current culture, as the decoder formats them.
        Assert.Equal($"{1.5f} {2f}", xml.SelectSingleNode("root/scale").InnerText);
        Assert.Equal("true", xml.SelectSingleNode("root/enabled").InnerText);

        var plain = Path.Combine(dir, "plain.xml");
        File.WriteAllText(plain, "<?xml version=\"1.0\"?><root><a>1,5</a></root>");
        xml = Utils.DecodeToXML(plain);
        // A plain file loads unchanged, comma included. FormatXml indents by two spaces and drops
        // the declaration.
        Assert.Equal("1,5", xml.SelectSingleNode("root/a").InnerText);
        Assert.Equal($"<root>{Environment.NewLine}  <a>1,5</a>{Environment.NewLine}</root>", Utils.FormatXml(xml.OuterXml));
    }

    [Fact]
    public void ExtractZipFile_WritesEntryAtNewNestedPath()
    {
        var package = Path.Combine(dir, "particles.pkg");
        using (var zip = new ZipOutputStream(File.Create(package)))
        {
            zip.PutNextEntry(new ZipEntry("particles/Tank/a.xml"));
            zip.Write(Encoding.UTF8.GetBytes("<a/>"));
        }
        // None of res_mods, particles or Tank exists yet, so the extract must create them.
        var target = Path.Combine(dir, "res_mods", "particles", "Tank", "a.xml");

        using (var zipFile = new ZipFile(package))
            Utils.ExtractZipFile(zipFile, zipFile.GetEntry("particles/Tank/a.xml"), target);

        Assert.Equal("<a/>", File.ReadAllText(target));
    }

    [Fact]
    public void DeleteEmptyTree_RemovesEmptyFoldersUpToRoot()
    {
        Directory.CreateDirectory(Path.Combine(dir, "a", "b", "c"));
        Directory.CreateDirectory(Path.Combine(dir, "a", "keep"));
        File.WriteAllText(Path.Combine(dir, "a", "keep", "file.txt"), "");

        // c goes as an empty child and b then becomes empty. The climb stops at a because keep
        // still holds a file.
        Utils.DeleteEmptyTree(Path.Combine(dir, "a", "b"), dir);
        Assert.False(Directory.Exists(Path.Combine(dir, "a", "b")));
        Assert.True(File.Exists(Path.Combine(dir, "a", "keep", "file.txt")));

        File.Delete(Path.Combine(dir, "a", "keep", "file.txt"));
        // With its file gone, keep and then a are removed; the climb stops at dir, which survives.
        Utils.DeleteEmptyTree(Path.Combine(dir, "a", "keep"), dir);
        Assert.False(Directory.Exists(Path.Combine(dir, "a")));
        Assert.True(Directory.Exists(dir));

        // A missing path must return without throwing.
        Utils.DeleteEmptyTree(Path.Combine(dir, "missing"), dir);
    }

    [Fact]
    public void DropMipLevels_LeavesOutTopLevelsOfDxt1()
    {
        // 16x16 DXT1 with three levels: 128, 32 and 8 bytes, each filled with its level number.
        var dds = new byte[128 + 168];
        Encoding.ASCII.GetBytes("DDS ").CopyTo(dds, 0);
        BitConverter.GetBytes(16).CopyTo(dds, 12);
        BitConverter.GetBytes(16).CopyTo(dds, 16);
        BitConverter.GetBytes(128).CopyTo(dds, 20);
        BitConverter.GetBytes(3).CopyTo(dds, 28);
        BitConverter.GetBytes(0x4).CopyTo(dds, 80);
        Encoding.ASCII.GetBytes("DXT1").CopyTo(dds, 84);
        for (var i = 128; i < dds.Length; i++)
            dds[i] = (byte)(i < 256 ? 1 : i < 288 ? 2 : 3);

        // Dropping one level should leave 8x8, a 32-byte top level and two levels.
        var result = Utils.DropMipLevels(dds, 1);

        Assert.Equal(new[] { 8, 8, 32, 2 }, new[] { 12, 16, 20, 28 }.Select(offset => BitConverter.ToInt32(result, offset)));
        // Data after the header must begin with the level-2 bytes, which started at offset 256.
        Assert.Equal(dds.Skip(256), result.Skip(128));
        // Dropping all three levels returns null, because at least one level must remain.
        Assert.Null(Utils.DropMipLevels(dds, 3));
    }
}
