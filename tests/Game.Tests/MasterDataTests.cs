using Xunit;

namespace Game.Tests
{
	public class MasterDataTests
	{
		// A master row as GameMain.LoadMasterFile hands it on: the '#' header's keys, the row split at ','.
		[Fact]
		public void SetDataKeysTheRowByTheHeaderAndSplitsAColonList()
		{
			var bundle = new MasterFunctionReleaseBundleInFuncIdList();
			bundle.setData("bundle_id,function_release_id_list".Split(','), "7,101:102:105".Split(','));

			Assert.Equal("7", bundle.BundleId);
			Assert.Equal(new[] { "101", "102", "105" }, bundle.FunctionReleaseIdListData);
		}
	}
}
