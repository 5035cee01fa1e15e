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
            cache.SetValue(null, null);
            StandInFixture.SetSetting("CredentialsUrl", url.Replace("credentials.json", "fehlt.json"));
            try
            {
                var ex = Assert.Throws<InvalidOperationException>(() => CredentialsLoader.Load());
                Assert.Contains("fehlt.json", ex.Message);
            }
            finally
            {
                StandInFixture.SetSetting("CredentialsUrl", url);
            }
        }
    }
}
