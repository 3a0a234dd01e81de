/*
 * Reads package properties by opening the .msi read-only and querying its Property table. It finds
 * the installed version by walking the products related to an upgrade code and asking msi.dll for
 * each one's version. Both string reads start with a 64-character buffer and retry once with the
 * size msi.dll reports. Failures return null: native error codes silently, exceptions after
 * logging.
 */
using System;
using System.Text;
using Installer.Core.Utilities.Logging;

namespace Installer.Core.WindowsApi.MsiApi
{
    /// <summary>
    /// msi.dll backed <see cref="IMsiApi"/>: the package is opened read-only, nothing is installed.
    /// </summary>
    public class MsiApi : IMsiApi
    {
        public string GetUpgradeCode(string msiPath)
        {
            return GetProperty(msiPath, "UpgradeCode");
        }

        public string GetVersionInfo(string msiPath)
        {
            return GetProperty(msiPath, "ProductVersion");
        }

        public string GetInstalledVersion(string upgradeCode)
        {
            try
            {
                Version highest = null;
                string highestText = null;
                // 39 characters hold a braced GUID product code (38) plus its terminating null.
                var productCode = new StringBuilder(39);

                // Enumeration stops at the first non-success result, normally the end of the
                // related products.
                for (uint index = 0;
                     MsiNativeMethods.MsiEnumRelatedProductsW(upgradeCode, 0, index, productCode) == MsiNativeMethods.ERROR_SUCCESS;
                     index++)
                {
                    var versionText = GetProductInfo(productCode.ToString(), "VersionString");

                    // Versions are compared as Version values, not strings, so 10.0.1 beats 9.5.0
                    // even though it sorts lower as text. Entries that do not parse are skipped,
                    // and the original text of the winner is returned.
                    if (Version.TryParse(versionText, out var version) && (highest == null || version > highest))
                    {
                        highest = version;
                        highestText = versionText;
                    }
                }

                return highestText;
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while reading the installed version of upgrade code {upgradeCode}.");
            }

            return null;
        }

        private static string GetProductInfo(string productCode, string property)
        {
            uint size = 64;
            var buffer = new StringBuilder((int)size);
            var result = MsiNativeMethods.MsiGetProductInfoW(productCode, property, buffer, ref size);

            if (result == MsiNativeMethods.ERROR_MORE_DATA)
            {
                // On ERROR_MORE_DATA, size holds the length without the terminating null, so one
                // is added before the retry.
                size++;
                buffer = new StringBuilder((int)size);
                result = MsiNativeMethods.MsiGetProductInfoW(productCode, property, buffer, ref size);
            }

            return result == MsiNativeMethods.ERROR_SUCCESS ? buffer.ToString() : null;
        }

        private static string GetProperty(string msiPath, string property)
        {
            uint database = 0, view = 0, record = 0;

            try
            {
                // The checks short-circuit, so handles opened before a failing step are still
                // nonzero and get closed in finally.
                if (MsiNativeMethods.MsiOpenDatabaseW(msiPath, MsiNativeMethods.MsiDbOpenReadOnly, out database) != MsiNativeMethods.ERROR_SUCCESS
                    || MsiNativeMethods.MsiDatabaseOpenViewW(database, $"SELECT `Value` FROM `Property` WHERE `Property`='{property}'", out view) != MsiNativeMethods.ERROR_SUCCESS
                    || MsiNativeMethods.MsiViewExecute(view, 0) != MsiNativeMethods.ERROR_SUCCESS
                    || MsiNativeMethods.MsiViewFetch(view, out record) != MsiNativeMethods.ERROR_SUCCESS)
                {
                    return null;
                }

                uint size = 64;
                var buffer = new StringBuilder((int)size);
                // Field 1 is the Value column, the only column the query selects.
                var result = MsiNativeMethods.MsiRecordGetStringW(record, 1, buffer, ref size);

                if (result == MsiNativeMethods.ERROR_MORE_DATA)
                {
                    size++;
                    buffer = new StringBuilder((int)size);
                    result = MsiNativeMethods.MsiRecordGetStringW(record, 1, buffer, ref size);
                }

                return result == MsiNativeMethods.ERROR_SUCCESS ? buffer.ToString() : null;
            }
            catch (Exception e)
            {
                Logger.Exception(e, $"Something went wrong while reading property {property} of \"{msiPath}\".");
            }
            finally
            {
                // Handles are closed in the reverse order of opening.
                foreach (var handle in new[] { record, view, database })
                {
                    // Zero marks a handle that was never opened.
                    if (handle != 0)
                    {
                        MsiNativeMethods.MsiCloseHandle(handle);
                    }
                }
            }

            return null;
        }
    }
}
