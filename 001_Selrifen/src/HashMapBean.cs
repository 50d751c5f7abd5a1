using System;
using Selrifen.NetWorker;

// One map entry on the wire, e.g. BaseFighter.Buffs: buff id -> count.
public class HashMapBean : Bean
{
	private int key;
	private int value;

	public HashMapBean()
	{
	}

	public override bool WriteBuff(ByteBuffer buf)
	{
		WriteInt(buf, key);
		WriteInt(buf, value);
		return true;
	}

	public override bool ReadBuff(ByteBuffer buf)
	{
		key = ReadInt(buf);
		value = ReadInt(buf);
		return true;
	}

	public override String ToString()
	{
		return "[key:" + key + ",value:" + value + "]";
	}

	public int Key {
		get { return key; }
		set { key = value; }
	}

	public int Value {
		get { return value; }
		set { this.value = value; }
	}
}
