using Selrifen.NetWorker;

/* 卡包信息 */
public class CardPackageInfo : Bean {
	private int packageId; // 卡包id
	private int payTimes; // 当前购买次数(决定价格)
	private int totalTimes; // 已打开的总次数

	public CardPackageInfo() {
	}

	public override bool WriteBuff(ByteBuffer buf) {
		WriteInt(buf, packageId);
		WriteInt(buf, payTimes);
		WriteInt(buf, totalTimes);
		return true;
	}

	public override bool ReadBuff(ByteBuffer buf) {
		packageId = ReadInt(buf);
		payTimes = ReadInt(buf);
		totalTimes = ReadInt(buf);
		return true;
	}

	public int PackageId { set { packageId = value; } get { return packageId; } }
	public int PayTimes { set { payTimes = value; } get { return payTimes; } }
	public int TotalTimes { set { totalTimes = value; } get { return totalTimes; } }
}
