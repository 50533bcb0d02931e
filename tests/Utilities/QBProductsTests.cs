/*
 * Seeds HKEY_LOCAL_MACHINE under QBProducts' own key with two products, one whose Path exists and
 * one whose Path does not. It then checks that QBProducts lists, counts and reports only the
 * first. The test needs write access to HKEY_LOCAL_MACHINE.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Win32;
using Utilities;
using Xunit;

namespace Tests.Utilities
{
    public class QBProductsTests
    {
        /// <summary>
        /// The registry key QBProducts walks, taken from its own constant.
        /// </summary>
        public static string ProductsKey
        {
            // Reads the private instance field "subkey" by reflection so the test writes where
            // QBProducts reads. If that field is renamed, GetField returns null and this getter
            // throws.
            get { return (string)typeof(QBProducts).GetField("subkey", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(new QBProducts()); }
        }

        [Fact]
        public void ListsSeededProductsWhoseProgramExists()
        {
            // GetTempFileName creates an empty file, so this path exists.
            string exe = Path.GetTempFileName();
            string root = ProductsKey;
            // Passing false means a missing tree does not throw.
            Registry.LocalMachine.DeleteSubKeyTree(root, false);
            using (RegistryKey pro = Registry.LocalMachine.CreateSubKey(root + @"\34.0\pro"))
            {
                pro.SetValue("Product", "Pro 2024");
                pro.SetValue("Path", exe);
            }
            using (RegistryKey gone = Registry.LocalMachine.CreateSubKey(root + @"\33.0\accountant"))
            {
                gone.SetValue("Product", "Accountant 2023");
                // Appending ".missing" gives a program path that does not exist, so this product
                // must be skipped.
                gone.SetValue("Path", exe + ".missing");
            }
            try
            {
                QBProducts products = new QBProducts();
                Assert.Equal(1, products.NumberOfQBVersions);
                QBProducts.InstalledProductElement found = products.InstalledQBProducts.Single();
                Assert.Equal("Pro 2024", found.Name);
                Assert.Equal(exe, found.Path);
                // With one listed product, the latest version is that product's name.
                Assert.Equal("Pro 2024", products.LatestQBVersionInstalled());
            }
            finally
            {
                // Runs even when an assertion fails, so later runs start from an empty key.
                Registry.LocalMachine.DeleteSubKeyTree(root, false);
                File.Delete(exe);
            }
        }
    }
}
