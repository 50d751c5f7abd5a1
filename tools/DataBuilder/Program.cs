// Builds the shipped config data in 001_Selrifen/Assets/StreamingAssets from the text sources in its Source/ folder:
//   Source/tables/t_xxx.tsv -> Datas/t_xxx.bytes  (header "column:I|S", one row a line; layout in BeanExcel)
//   Source/*.json           -> Datas/*.pb          (protobuf-net Serializer.Serialize of the project's own classes)
//   Source/language.tsv     -> language.proto      (Language)
// Usage: dotnet run --project tools/DataBuilder [StreamingAssets folder]
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using ProtoBuf;
using Selrifen.NetWorker;

static class Program
{
    static readonly JsonSerializerOptions Json = new JsonSerializerOptions
    {
        IncludeFields = true,
        ReadCommentHandling = JsonCommentHandling.Skip,
        AllowTrailingCommas = true,
        Converters = { new JsonStringEnumConverter() },
    };

    static string root;

    static int Main(string[] args)
    {
        root = args.Length > 0 ? args[0] : FindRoot();
        string src = Path.Combine(root, "Source");
        Directory.CreateDirectory(Path.Combine(root, "Datas"));
        foreach (string tsv in Directory.GetFiles(Path.Combine(src, "tables"), "*.tsv").OrderBy(f => f, StringComparer.Ordinal))
        {
            WriteTable(tsv);
        }
        Pb<MiscGameData>("MiscDatas");
        Pb<TaskConfig[]>("Tasks");
        Pb<List<CardPackConfig>>("CardPacks");
        Pb<dCard_Unit[]>("UnitCards");
        Pb<List<dCard_Other>>("OtherCards");
        Pb<List<UnitBuffMod>>("Buffs");
        Pb<List<EventMod>>("Events");
        Pb<远征星海>("StarOcean1");
        Pb<远征星海>("StarOcean2");
        Pb<远征星海>("StarOcean3");
        Language language = new Language { Entries = ReadTsv(Path.Combine(src, "language.tsv")).Skip(1).Select(r => new LanguageEntry { Key = r[0], CN = r[1], EN = r[2], FR = r[3], DE = r[4], RU = r[5] }).ToArray() };
        Save("language.proto", language);
        return 0;
    }

    static string FindRoot()
    {
        DirectoryInfo dir = new DirectoryInfo(Directory.GetCurrentDirectory());
        while (!File.Exists(Path.Combine(dir.FullName, "Selrifen.csproj")))
        {
            dir = dir.Parent;
        }
        return Path.Combine(dir.FullName, "001_Selrifen", "Assets", "StreamingAssets");
    }

    static List<string[]> ReadTsv(string path)
    {
        return File.ReadAllLines(path, Encoding.UTF8).Where(l => l.Length > 0).Select(l => l.Split('\t')).ToList();
    }

    // Writes the rows, then reads the file back through the project's own container and checks every column.
    static void WriteTable(string tsv)
    {
        string name = Path.GetFileNameWithoutExtension(tsv);
        List<string[]> lines = ReadTsv(tsv);
        string[][] header = lines[0].Select(h => h.Split(':')).ToArray();
        List<string[]> rows = lines.Skip(1).ToList();
        ByteBuffer buf = new ByteBuffer(256);
        ProtobufUtil.WriteRawVarint32(buf, rows.Count);
        foreach (string[] row in rows)
        {
            if (row.Length != header.Length)
            {
                throw new Exception(name + ": row has " + row.Length + " columns, header " + header.Length);
            }
            for (int i = 0; i < row.Length; i++)
            {
                if (header[i][1] == "I")
                {
                    ProtobufUtil.WriteRawVarint32(buf, int.Parse(row[i]));
                }
                else
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(row[i]);
                    ProtobufUtil.WriteRawVarint32(buf, bytes.Length);
                    buf.Put(bytes);
                }
            }
        }
        byte[] data = new byte[buf.Position()];
        Array.Copy(buf.ToBytes(), data, data.Length);
        File.WriteAllBytes(Path.Combine(root, "Datas", name + ".bytes"), data);

        object container = typeof(SrcFactory).GetField(name + "Container").GetValue(null);
        ByteBuffer read = new ByteBuffer(data.Length);
        read.Put(data);
        read.Flip();
        container.GetType().GetMethod("ReadBuff").Invoke(container, new object[] { read });
        System.Collections.IList list = (System.Collections.IList)container.GetType().GetProperty("GetList").GetValue(container);
        if (list.Count != rows.Count || read.Remain() != 0)
        {
            throw new Exception(name + ": read back " + list.Count + " rows, " + read.Remain() + " bytes left");
        }
        for (int r = 0; r < rows.Count; r++)
        {
            for (int i = 0; i < header.Length; i++)
            {
                string prop = char.ToUpperInvariant(header[i][0][0]) + header[i][0].Substring(1);
                object value = list[r].GetType().GetProperty(prop).GetValue(list[r]);
                if (value.ToString() != rows[r][i])
                {
                    throw new Exception(name + " row " + r + ": column " + prop + " reads back as " + value);
                }
            }
        }
        Console.WriteLine(name + ".bytes: " + rows.Count + " rows");
    }

    static void Pb<T>(string name)
    {
        T value = JsonSerializer.Deserialize<T>(File.ReadAllText(Path.Combine(root, "Source", name + ".json"), Encoding.UTF8), Json);
        Save("Datas/" + name + ".pb", value);
    }

    static void Save<T>(string file, T value)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            Serializer.Serialize(ms, value);
            File.WriteAllBytes(Path.Combine(root, file), ms.ToArray());
            ms.Position = 0;
            Serializer.Deserialize<T>(ms);
            Console.WriteLine(file + ": " + ms.Length + " bytes");
        }
    }
}
