// Stand-in for the application's installed-instance finder, a COM library shipped with the
// application. Managed and created with "new", it answers from the installed versions that
// Utilities.QBProducts reads from the registry (the same keys and values), so it finds exactly the
// versions whose program file exists. No release number is recorded there: it answers 0.
using System;
using Utilities;

namespace QBInstanceFinder
{
    public enum FLAVORMATCHTYPE { FLAVORMATCHTYPE_ALL, FLAVORMATCHTYPE_EQUAL }
    public enum VERSIONMATCHTYPE { VERSIONMATCHTYPE_ALL, VERSIONMATCHTYPE_EQUAL }
    public enum VERSIONTYPE { VERSIONTYPE_ALLDISPLAYVERSIONS, VERSIONTYPE_HAS_RUNTIME }
    public enum VERSIONSEARCHTYPE { VERSIONSEARCHTYPE_HIGHEST }

    public interface IInstalledInstanceInfo
    {
        string exePath { get; }
        short majorVersion { get; }
        short releaseNumber { get; }
    }

    public interface IInstalledInstanceInfo2 : IInstalledInstanceInfo
    {
        string flavor { get; }
    }

    public interface IInstalledInstanceFinder
    {
    }

    public interface IInstalledInstanceFinder2 : IInstalledInstanceFinder
    {
        IInstalledInstanceInfo2 GetInstallation(string flavor, FLAVORMATCHTYPE flavorMatch, short version, VERSIONMATCHTYPE versionMatch,
                                                VERSIONTYPE versionType, VERSIONSEARCHTYPE search = VERSIONSEARCHTYPE.VERSIONSEARCHTYPE_HIGHEST);
        IInstalledInstanceInfo2 GetInstallationFromPath(string exePath);
    }

    public interface InstalledInstanceFinder : IInstalledInstanceFinder
    {
    }

    public class InstalledInstanceFinderClass : InstalledInstanceFinder, IInstalledInstanceFinder2
    {
        private class Instance : IInstalledInstanceInfo2
        {
            public string exePath { get; set; }
            public short majorVersion { get; set; }
            public short releaseNumber { get; set; }
            public string flavor { get; set; }
        }

        /// <summary>
        /// The highest installed version matching the flavor and version asked for (each compared
        /// only when its match type is EQUAL), or null.
        /// </summary>
        public IInstalledInstanceInfo2 GetInstallation(string flavor, FLAVORMATCHTYPE flavorMatch, short version, VERSIONMATCHTYPE versionMatch,
                                                       VERSIONTYPE versionType, VERSIONSEARCHTYPE search = VERSIONSEARCHTYPE.VERSIONSEARCHTYPE_HIGHEST)
        {
            Instance best = null;
            foreach (Instance i in Installed())
            {
                if ((flavorMatch == FLAVORMATCHTYPE.FLAVORMATCHTYPE_EQUAL && !string.Equals(i.flavor, flavor, StringComparison.OrdinalIgnoreCase))
                    || (versionMatch == VERSIONMATCHTYPE.VERSIONMATCHTYPE_EQUAL && i.majorVersion != version))
                    continue;
                if (best == null || i.majorVersion > best.majorVersion)
                    best = i;
            }
            return best;
        }

        public IInstalledInstanceInfo2 GetInstallationFromPath(string exePath)
        {
            foreach (Instance i in Installed())
            {
                if (string.Equals(i.exePath, exePath, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return null;
        }

        private static System.Collections.Generic.IEnumerable<Instance> Installed()
        {
            foreach (QBProducts.InstalledProductElement p in new QBProducts().InstalledQBProducts)
            {
                short major;
                string version = p.Version ?? "";
                int dot = version.IndexOf('.');
                if (short.TryParse(dot < 0 ? version : version.Substring(0, dot), out major))
                    yield return new Instance { exePath = p.Path, majorVersion = major, flavor = p.SKU };
            }
        }
    }
}
