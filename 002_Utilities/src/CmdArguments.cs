/*
 * Turns the command line into static settings that the rest of the program reads once
 * ExtractArguments has run. Each argument is split at its first '=' into a name and a value, and
 * the name is compared without regard to case. Names not listed are skipped, and a later argument
 * overwrites an earlier one of the same name. Settings that are not given keep whatever they held
 * before, except SessionId, which each run renews.
 */
using System;

namespace Utilities
{
    /// <summary>
    /// Settings passed on the tool's command line, each as name=value (names ignore case):
    /// file=&lt;company file&gt;, qbdtpath=&lt;program that started the tool&gt;, sessionid=&lt;id&gt;,
    /// diagtype=file|network|both, lcount=&lt;launch count&gt;, merge=&lt;MergeAdrTlgStage&gt;, and the flag
    /// update. Anything else is ignored.
    /// </summary>
    public static class CmdArguments
    {
        public enum DiagnosesTypeEnum
        {
            /// <summary>
            /// First member, so it is the default when no diagtype argument is given.
            /// </summary>
            FileAndNetwork,
            FileDiagnosisOnly,
            NetworkDiagnosisOnly,
            /// <summary>
            /// An alias, not a fourth type: it has the same value as FileDiagnosisOnly.
            /// </summary>
            File = FileDiagnosisOnly
        }

        /// <summary>
        /// Ordered: a stage read from the version page outside release..preview falls back to
        /// release.
        /// </summary>
        public enum MergeAdrTlgStage
        {
            release,
            ADR_TLG_DONT_MERGE,
            ADR_TLG_MERGE_BEFORE_DIAGNOSE,
            preview
        }

        /// <summary>
        /// Counts args[0] as well, so 1 means no settings were passed.
        /// </summary>
        public static int ArgumentLength { get; private set; }
        public static string CompanyFile { get; set; }
        public static string QBDTPath { get; set; }
        public static string SessionId { get; set; }
        public static DiagnosesTypeEnum DiagnosesType { get; set; }
        public static int launchCount { get; set; }
        public static MergeAdrTlgStage mergeAdrTlgFlag { get; set; }
        public static bool bUpdate { get; set; }

        public static void ExtractArguments()
        {
            ExtractArguments(Environment.GetCommandLineArgs());
        }

        /// <summary>
        /// args[0] is the program itself, as in Environment.GetCommandLineArgs.
        /// </summary>
        public static void ExtractArguments(string[] args)
        {
            ArgumentLength = args.Length;
            SessionId = Guid.NewGuid().ToString();
            for (int i = 1; i < args.Length; i++)
            {
                // Quotes around the whole argument and around the value are dropped: "file=C:\a
                // b.qbw" gives name file and value C:\a b.qbw.
                string arg = args[i].Trim().Trim('"');
                int pos = arg.IndexOf('=');
                string name = (pos < 0 ? arg : arg.Substring(0, pos)).Trim().ToLower();
                string value = pos < 0 ? "" : arg.Substring(pos + 1).Trim().Trim('"');
                switch (name)
                {
                    case "file":
                        CompanyFile = value;
                        break;
                    case "qbdtpath":
                        QBDTPath = value;
                        break;
                    case "sessionid":
                        if (value.Length > 0)
                            SessionId = value;
                        break;
                    case "diagtype":
                        // Values other than file or network, such as both or an empty value,
                        // select FileAndNetwork.
                        if (value.Equals("file", StringComparison.OrdinalIgnoreCase))
                            DiagnosesType = DiagnosesTypeEnum.FileDiagnosisOnly;
                        else if (value.Equals("network", StringComparison.OrdinalIgnoreCase))
                            DiagnosesType = DiagnosesTypeEnum.NetworkDiagnosisOnly;
                        else
                            DiagnosesType = DiagnosesTypeEnum.FileAndNetwork;
                        break;
                    case "lcount":
                        int count;
                        // A value that is not a number leaves launchCount unchanged.
                        if (int.TryParse(value, out count))
                            launchCount = count;
                        break;
                    case "merge":
                        MergeAdrTlgStage stage;
                        // Matches member names regardless of case, and also numbers: merge=preview
                        // and merge=3 both select preview.
                        if (Enum.TryParse(value, true, out stage))
                            mergeAdrTlgFlag = stage;
                        break;
                    // Only the name is checked, so update=anything also sets the flag.
                    case "update":
                        bUpdate = true;
                        break;
                }
            }
        }
    }
}
