/*
 * Checks how CmdArguments.ExtractArguments turns key=value command-line arguments into static
 * values. It also checks that a later call with unparsable values leaves the earlier results in
 * place.
 */
using Utilities;
using Xunit;

namespace Tests.Utilities
{
    public class CmdArgumentsTests
    {
        [Fact]
        public void ExtractsEachArgumentForm()
        {
            // The first element is the executable name. The QBDTPATH value is quoted here and is
            // expected back without quotes. The bare "update" word sets bUpdate.
            CmdArguments.ExtractArguments(new[] { "DBRepairTool.exe", "file=/data/Co.qbw", "QBDTPATH=\"/opt/app/qbw32.exe\"", "sessionid=S1", "diagtype=network", "lcount=2", "merge=ADR_TLG_DONT_MERGE", "update" });
            // ArgumentLength counts all eight elements, the executable name included.
            Assert.Equal(8, CmdArguments.ArgumentLength);
            Assert.Equal("/data/Co.qbw", CmdArguments.CompanyFile);
            Assert.Equal("/opt/app/qbw32.exe", CmdArguments.QBDTPath);
            Assert.Equal("S1", CmdArguments.SessionId);
            Assert.Equal(CmdArguments.DiagnosesTypeEnum.NetworkDiagnosisOnly, CmdArguments.DiagnosesType);
            Assert.Equal(2, CmdArguments.launchCount);
            Assert.Equal(CmdArguments.MergeAdrTlgStage.ADR_TLG_DONT_MERGE, CmdArguments.mergeAdrTlgFlag);
            Assert.True(CmdArguments.bUpdate);

            // The state is static, so "lcount=many" and "merge=sometimes" fail to parse and leave
            // 2 and ADR_TLG_DONT_MERGE from the first call. The unknown "--verbose" must not
            // throw.
            CmdArguments.ExtractArguments(new[] { "DBRepairTool.exe", "diagtype=file", "lcount=many", "merge=sometimes", "--verbose" });
            Assert.Equal(CmdArguments.DiagnosesTypeEnum.File, CmdArguments.DiagnosesType);
            Assert.Equal(2, CmdArguments.launchCount);
            Assert.Equal(CmdArguments.MergeAdrTlgStage.ADR_TLG_DONT_MERGE, CmdArguments.mergeAdrTlgFlag);
        }
    }
}
