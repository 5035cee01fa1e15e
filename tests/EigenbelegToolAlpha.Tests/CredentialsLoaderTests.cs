/*
 * Checks that CredentialsLoader.Load reports a missing credentials file by name. The test clears
 * the loader's private static cache through reflection and points the CredentialsUrl setting at a
 * file that is not there. It expects an InvalidOperationException that names that file, and
 * restores the setting in a finally block.
 */
using System;
using System.Configuration;
using System.Reflection;
using EigenbelegToolAlpha.Services.Config;
using Xunit;

namespace EigenbelegToolAlpha.Tests
{
    [Collection("Database")]
    public class CredentialsLoaderTests
    {
        [Fact]
        public void MissingFileIsReportedWithItsUrl()
        {
            FieldInfo cache = typeof(CredentialsLoader).GetField("_cached", BindingFlags.NonPublic | BindingFlags.Static);
            string url = ConfigurationManager.AppSettings["CredentialsUrl"];
            // Clearing _cached makes Load read the source again. Without it, a result cached by an
            // earlier test would return without any error.
            cache.SetValue(null, null);
            SetSetting("CredentialsUrl", url.Replace("credentials.json", "fehlt.json"));
            try
            {
                var ex = Assert.Throws<InvalidOperationException>(() => CredentialsLoader.Load());
                Assert.Contains("fehlt.json", ex.Message);
            }
            finally
            {
                // Restored even when an assertion fails, so later tests in the collection read the
                // real URL.
                SetSetting("CredentialsUrl", url);
            }
        }

        /// <summary>Changes an appSetting in memory; Mono builds AppSettings anew on each read from its cached configuration.</summary>
        private static void SetSetting(string key, string value)
        {
            object system = typeof(ConfigurationManager).GetProperty("ConfigurationSystem", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            var config = (Configuration)system.GetType().GetProperty("Configuration", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(system);
            // Only the in-memory Configuration object is changed, and nothing is saved, so the
            // config file on disk stays as it is.
            config.AppSettings.Settings[key].Value = value;
        }
    }
}
