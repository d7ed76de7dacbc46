/*
 * Checks that the configuration uses a throwaway data folder, creates its file with defaults such
 * as SMTP port 25 on first read, falls back to defaults when the file is malformed XML, and reads
 * saved values back while the password stays out of the file's plain text.
 */
using System.IO;
using CalviNor.Utils;
using Xunit;

namespace Utils.Tests
{
    public class ConfigurationTests
    {
        [Fact]
        public void SettingsFallBackToDefaultsWhenTheFileIsMissingOrBadAndAreReadOnceGood()
        {
            // Setting the folder before any read keeps DefaultConfigFile under a fresh random temp
            // folder, which the finally block deletes with everything in it.
            ConfigurationBase.ApplicationDataFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            try
            {
                Assert.False(File.Exists(Configuration.DefaultConfigFile));
                Assert.Equal(25, Configuration.CurrentConfiguration.SMTPPort);
                Assert.True(File.Exists(Configuration.DefaultConfigFile));

                File.WriteAllText(Configuration.DefaultConfigFile, "<Configuration><UILanguage>");
                // The truncated XML is not an error to the caller: the read falls back to the
                // default, an empty language.
                Assert.Equal("", Configuration.CurrentConfiguration.UILanguage);

                new Configuration { UILanguage = "pt-PT", SMTPPassword = "secret" }.Save();
                Assert.DoesNotContain("secret", File.ReadAllText(Configuration.DefaultConfigFile));
                Assert.Equal("pt-PT", Configuration.CurrentConfiguration.UILanguage);
                Assert.Equal("secret", Configuration.CurrentConfiguration.SMTPPassword);
            }
            finally
            {
                Directory.Delete(ConfigurationBase.ApplicationDataFolder, true);
            }
        }
    }
}
