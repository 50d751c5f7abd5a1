using Selrifen.NetWorker;

/// <summary>
/// Row of a config table. A table file Datas/t_xxx.bytes is a varint row count, then the rows, each row's
/// columns in the order its ReadBuff reads them: ints as varints (ProtobufUtil), strings as varint length + UTF-8
/// (the same as Selrifen.NetWorker.Bean).
/// </summary>
public abstract class BeanExcel : Bean
{
}
