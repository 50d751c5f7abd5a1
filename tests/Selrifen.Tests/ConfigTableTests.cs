using Selrifen.NetWorker;
using Xunit;

public class ConfigTableTests
{
	[Fact]
	public void ShippedTableRowsAreReadByTheirBeansAndFoundByKey()
	{
		T_flagContainer flags = new T_flagContainer();
		flags.ReadBuff(Singleton<DataFileLoader>.Instance.Load("/StreamingAssets/Datas/t_flag.bytes"));
		Assert.Equal(5, flags.GetList.Count);
		Assert.Equal("us", flags.GetBean(2).Pic);
		Assert.Null(flags.GetBean(99));
	}
}
