using System.IO;
using System.Linq;
using Microsoft.Win32;
using Utilities;
using Xunit;

namespace Tests.Utilities
{
    public class QBProductsTests
    {
        [Fact]
        public void ListsSeededProductsWhoseProgramExists()
        {
            string exe = Path.GetTempFileName();
            Registry.LocalMachine.DeleteSubKeyTree(@"Software\Intuit\QuickBooks", false);
            using (RegistryKey pro = Registry.LocalMachine.CreateSubKey(@"Software\Intuit\QuickBooks\34.0\pro"))
            {
                pro.SetValue("Product", "Pro 2024");
                pro.SetValue("Path", exe);
            }
            using (RegistryKey gone = Registry.LocalMachine.CreateSubKey(@"Software\Intuit\QuickBooks\33.0\accountant"))
            {
                gone.SetValue("Product", "Accountant 2023");
                gone.SetValue("Path", exe + ".missing");
            }
            try
            {
                QBProducts products = new QBProducts();
                Assert.Equal(1, products.NumberOfQBVersions);
                QBProducts.InstalledProductElement found = products.InstalledQBProducts.Single();
                Assert.Equal("Pro 2024", found.Name);
                Assert.Equal(exe, found.Path);
                Assert.Equal("Pro 2024", products.LatestQBVersionInstalled());
            }
            finally
            {
                Registry.LocalMachine.DeleteSubKeyTree(@"Software\Intuit\QuickBooks", false);
                File.Delete(exe);
            }
        }
    }
}
