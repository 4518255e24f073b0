/*
 * Holds the file work the option classes share. This covers copying a package entry to disk,
 * turning a game XML file into an XmlDocument, reformatting XML, pruning empty folders and cutting
 * top mip levels out of DDS textures. DecodeToXML uses the plain XML loader unless the file starts
 * with PackedMagic. Otherwise it reads a table of names and then the root element, with
 * ReadElement and ReadValue calling each other to rebuild nested elements. DropMipLevels works on
 * bytes alone and leaves writing to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ICSharpCode.SharpZipLib.Zip;

namespace WoTTweakerPlus
{
    /// <summary>
    /// File work shared by the options: package entries, packed XML and DDS textures.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Compared as a little-endian int with the first four bytes of the file.
        /// </summary>
        const int PackedMagic = 0x62A14E45;

        public static void ExtractZipFile(ZipFile zipFile, ZipEntry entry, string path)
        {
            // Creates every missing folder first, so the target may sit in new nested folders.
            // File.Create overwrites an existing file.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            using (var input = zipFile.GetInputStream(entry))
            using (var output = File.Create(path))
            {
                input.CopyTo(output);
            }
        }

        /// <summary>
        /// Loads a packed XML file of the game engine, or a plain XML file.
        /// </summary>
        public static XmlDocument DecodeToXML(string path)
        {
            var xml = new XmlDocument();
            var data = File.ReadAllBytes(path);
            if (data.Length < 4 || BitConverter.ToInt32(data, 0) != PackedMagic)
            {
                xml.Load(path);
                return xml;
            }

            // Skips the 4-byte magic and the single byte after it; the names table starts here.
            var reader = new BinaryReader(new MemoryStream(data, 5, data.Length - 5));
            var names = new List<string>();
            // Names are zero-terminated, and the table ends at an empty one. Children refer to
            // their names by index into this list.
            for (var name = ReadName(reader); name != ""; name = ReadName(reader))
                names.Add(name);

            // The top element is always named root, whatever the file holds.
            ReadElement(reader, (XmlElement)xml.AppendChild(xml.CreateElement("root")), names);
            return xml;
        }

        static string ReadName(BinaryReader reader)
        {
            var name = new List<byte>();
            for (var b = reader.ReadByte(); b != 0; b = reader.ReadByte())
                name.Add(b);
            return Encoding.UTF8.GetString(name.ToArray());
        }

        static void ReadElement(BinaryReader reader, XmlElement element, List<string> names)
        {
            int count = reader.ReadInt16();
            // Descriptor of the element's own value, laid out as ReadValue describes.
            var own = reader.ReadUInt32();
            var children = new List<KeyValuePair<string, uint>>();
            for (var i = 0; i < count; i++)
                children.Add(new KeyValuePair<string, uint>(names[reader.ReadUInt16()], reader.ReadUInt32()));

            // Values follow the table back to back. The own value spans 0 to its end, and each
            // child starts where the previous one ended.
            var start = ReadValue(reader, element, own, 0, names);
            foreach (var child in children)
                start = ReadValue(reader, (XmlElement)element.AppendChild(element.OwnerDocument.CreateElement(child.Key)), child.Value, start, names);
        }

        /// <summary>
        /// Reads the value that ends at the descriptor's offset into the element and returns that offset.
        /// </summary>
        static int ReadValue(BinaryReader reader, XmlElement element, uint descriptor, int start, List<string> names)
        {
            // The low 28 bits give the end offset within the value area and the top 4 bits the
            // type. For example, 0x10000005 is text ending at offset 5.
            var end = (int)(descriptor & 0x0FFFFFFF);
            var bytes = reader.ReadBytes(end - start);
            string text;
            switch (descriptor >> 28)
            {
                case 0:
                    // A nested element is parsed from its own bytes, so offsets inside it start
                    // again at 0.
                    ReadElement(new BinaryReader(new MemoryStream(bytes)), element, names);
                    return end;
                case 1:
                    text = Encoding.UTF8.GetString(bytes);
                    break;
                case 2:
                    // Width follows the byte count. 0 bytes give 0, 1 a signed byte, 2 and 4 bytes
                    // a 16- or 32-bit value, and any other length 64 bits.
                    text = (bytes.Length == 0 ? 0 : bytes.Length == 1 ? (sbyte)bytes[0] : bytes.Length == 2 ? BitConverter.ToInt16(bytes, 0)
                        : bytes.Length == 4 ? BitConverter.ToInt32(bytes, 0) : BitConverter.ToInt64(bytes, 0)).ToString();
                    break;
                case 3:
                    // Each 4 bytes is one float, formatted in the current culture and joined by
                    // spaces.
                    text = string.Join(" ", Enumerable.Range(0, bytes.Length / 4).Select(i => BitConverter.ToSingle(bytes, i * 4)));
                    break;
                case 4:
                    text = bytes.Length == 1 && bytes[0] == 1 ? "true" : "false";
                    break;
                default:
                    text = Convert.ToBase64String(bytes);
                    break;
            }

            // An empty value sets no text, so an element holding only children gets no empty text
            // node.
            if (text != "")
                element.InnerText = text;
            return end;
        }

        public static string FormatXml(string xml)
        {
            var document = new XmlDocument();
            document.LoadXml(xml);
            var builder = new StringBuilder();
            using (var writer = XmlWriter.Create(builder, new XmlWriterSettings { Indent = true, OmitXmlDeclaration = true }))
            {
                // Only the document element is written, so the declaration and anything outside
                // the root are dropped.
                document.DocumentElement.WriteTo(writer);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Removes the empty folders inside path, then path and its parents below root until one is not empty.
        /// </summary>
        public static void DeleteEmptyTree(string path, string root)
        {
            if (!Directory.Exists(path))
                return;

            // Longest paths first, so a child is deleted before its parent is tested. A folder
            // holding only empty folders then counts as empty.
            foreach (var dir in Directory.GetDirectories(path, "*", SearchOption.AllDirectories).OrderByDescending(dir => dir.Length))
            {
                if (!Directory.EnumerateFileSystemEntries(dir).Any())
                    Directory.Delete(dir);
            }

            // Climbs while the folder is empty and is not root; root itself is never deleted. Path
            // should lie below root.
            for (var dir = new DirectoryInfo(path); dir.FullName != Path.GetFullPath(root) && !dir.EnumerateFileSystemInfos().Any(); dir = dir.Parent)
                dir.Delete();
        }

        /// <summary>
        /// A DDS texture without its first mip levels, or null where it can't be shrunk.
        /// </summary>
        public static byte[] DropMipLevels(byte[] dds, int levels)
        {
            if (dds.Length < 128 || Encoding.ASCII.GetString(dds, 0, 4) != "DDS ")
                return null;

            // Header offsets count from the start of the file, including the 4-byte magic.
            var height = BitConverter.ToInt32(dds, 12);
            var width = BitConverter.ToInt32(dds, 16);
            var mipCount = BitConverter.ToInt32(dds, 28);
            var pixelFlags = BitConverter.ToInt32(dds, 80);
            var fourCC = Encoding.ASCII.GetString(dds, 84, 4);
            var bitCount = BitConverter.ToInt32(dds, 88);
            var caps2 = BitConverter.ToInt32(dds, 112);
            // DXT1 stores 8 bytes per 4x4 block and DXT2 to DXT5 store 16; any other FourCC gives
            // 0 and is rejected below.
            var blockSize = fourCC == "DXT1" ? 8 : new[] { "DXT2", "DXT3", "DXT4", "DXT5" }.Contains(fourCC) ? 16 : 0;
            // 0x4 a FourCC format, 0x40 uncompressed RGB; caps2 0x200 a cube map, 0x200000 a volume
            if (mipCount <= levels || (caps2 & 0x200200) != 0 || ((pixelFlags & 0x4) != 0 ? blockSize == 0 : (pixelFlags & 0x40) == 0))
                return null;

            // Compressed rows are counted in 4x4 blocks, at least one. Uncompressed rows are width
            // times bits, rounded up to whole bytes.
            Func<int, int> pitch = w => blockSize > 0 ? Math.Max(1, (w + 3) / 4) * blockSize : (w * bitCount + 7) / 8;
            Func<int, int, int> size = (w, h) => pitch(w) * (blockSize > 0 ? Math.Max(1, (h + 3) / 4) : h);
            var offset = 128;
            // Sums the dropped levels to find where the first kept level starts. A 16x16 DXT1
            // level is 4 by 4 blocks of 8 bytes, 128 bytes, so dropping one starts at 128 + 128 =
            // 256.
            for (var i = 0; i < levels; i++)
            {
                offset += size(width, height);
                width = Math.Max(1, width / 2);
                height = Math.Max(1, height / 2);
            }

            // Keeps the 128-byte header and everything from the first kept level on; the fields
            // below then describe the new top level.
            var result = new byte[128 + dds.Length - offset];
            Array.Copy(dds, result, 128);
            Array.Copy(dds, offset, result, 128, dds.Length - offset);
            BitConverter.GetBytes(height).CopyTo(result, 12);
            BitConverter.GetBytes(width).CopyTo(result, 16);
            // For compressed data the field at 20 holds the top level's byte size; for
            // uncompressed data it holds its row pitch.
            BitConverter.GetBytes(blockSize > 0 ? size(width, height) : pitch(width)).CopyTo(result, 20);
            BitConverter.GetBytes(mipCount - levels).CopyTo(result, 28);
            return result;
        }
    }
}
