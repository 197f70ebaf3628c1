// Stand-in for the local installation lookup that SyneVikConnectionStringBuilder calls: a plain
// replacement that reads the connection string from Control.ini in the folder that the
// environment variable PRICING_DATA_FOLDER names. A missing folder, file, section or key throws.
namespace Vista.Logging
{
    public class NullLogger
    {
    }
}

namespace Vista.Configuration
{
    using System;
    using System.Collections.Generic;
    using System.IO;

    public class IniConfigService
    {
        /// <summary>
        /// Reads the value of <paramref name="key"/> in the section [<paramref name="section"/>] of an
        /// INI file. Names are compared without regard to case.
        /// </summary>
        public string GetValue(string path, string section, string key)
        {
            string current = null;
            foreach (var rawLine in File.ReadLines(path))
            {
                var line = rawLine.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                }
                else if (string.Equals(current, section, StringComparison.OrdinalIgnoreCase) && line.Contains('=')
                    && string.Equals(line.Substring(0, line.IndexOf('=')).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(line.IndexOf('=') + 1).Trim();
                }
            }
            throw new KeyNotFoundException($"{path} has no key {key} in the section [{section}].");
        }
    }
}

namespace Vista.Environment
{
    using System.IO;

    using Vista.Install.Client;
    using Vista.Logging;

    public class EnvironmentService
    {
        public EnvironmentService(NullLogger logger)
        {
        }

        /// <summary>
        /// The folder that the environment variable PRICING_DATA_FOLDER names.
        /// </summary>
        public DirectoryInfo GetVistaDataFolder()
        {
            var folder = new DirectoryInfo(System.Environment.GetEnvironmentVariable("PRICING_DATA_FOLDER"));
            if (!folder.Exists)
            {
                throw new DirectoryNotFoundException($"The data folder {folder.FullName} does not exist.");
            }
            return folder;
        }
    }

    public class ApplicationService
    {
        private readonly LocalControlFile _controlFile;

        public ApplicationService(NullLogger logger, LocalControlFile controlFile)
        {
            _controlFile = controlFile;
        }

        /// <summary>
        /// The key ConnectionString in the control file's section for <paramref name="databaseName"/>.
        /// </summary>
        public string GetDbConnectionString(string databaseName)
        {
            return _controlFile.GetValue(databaseName, "ConnectionString");
        }
    }
}

namespace Vista.Install.Client
{
    using System.IO;

    using Vista.Configuration;
    using Vista.Logging;

    /// <summary>
    /// The installation's Control.ini in the data folder.
    /// </summary>
    public class LocalControlFile
    {
        private readonly IniConfigService _configService;

        private readonly string _path;

        public LocalControlFile(NullLogger logger, IniConfigService configService, string dataFolder)
        {
            _configService = configService;
            _path = Path.Combine(dataFolder, "Control.ini");
        }

        public string GetValue(string section, string key)
        {
            return _configService.GetValue(_path, section, key);
        }
    }
}
