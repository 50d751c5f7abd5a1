using Selrifen.NetWorker;

/// <summary>
/// 购买卡包(Currency 0 金币, 13 钻石)
/// </summary>
public class ReqBuyCardPackageMessage : Message {

	public int PackageId { get; set; }
	public int PayTimes { get; set; }
	public int Currency { get; set; }

	public override bool WriteBuff (ByteBuffer buf)
	{
		WriteInt (buf, PackageId);
		WriteInt (buf, PayTimes);
		WriteInt (buf, Currency);
		return true;
	}

	public override bool ReadBuff (ByteBuffer buf)
	{
		PackageId = ReadInt (buf);
		PayTimes = ReadInt (buf);
		Currency = ReadInt (buf);
		return true;
	}

	public override int GetId()
	{
		return 112201;
	}

	public override string GetQueue ()
	{
		return null;
	}
}
