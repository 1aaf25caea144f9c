/*
 * Copies processed files into backup or error directories and deletes copies older than a
 * configured number of days. Every method catches its own exceptions, logs them through
 * _config.Log and returns false, so callers get a bool rather than an exception. The copy methods
 * create their directory on demand, and the truncate methods delete through RemoveFile.
 */
using System;
using System.IO;
using System.Linq;

namespace WELTEREN.WPServer.Standard
{
    public class ThunderFile
    {
        private readonly ThunderConfig _config;

        public ThunderFile(ThunderConfig config)
        {
            _config = config;
        }

        public bool AddFileToError(FileInfo file)
        {
            try
            {
                // A retention of zero or less turns error copies off but still reports success.
                if (_config.ErrorFileDaysToKeep <= 0) return true;
                //Make sure directory exists:
                if (!Directory.Exists(_config.ErrorDirectory))
                {
                    Directory.CreateDirectory(_config.ErrorDirectory);
                }
                // The copy gets an ".error" suffix and overwrites an earlier copy with the same
                // name; the source file is left in place.
                file.CopyTo(Path.Combine(_config.ErrorDirectory, file.Name + ".error"), true);
                return true;
            }
            catch (Exception ex)
            {
                _config.Log.LogError("ThunderFile Exception in AddFileToError().");
                _config.Log.LogError(ex);
                return false;
            }
        }

        public bool AddFileToBackup(FileInfo file)
        {
            try
            {
                if (_config.BackupFileDaysToKeep <= 0) return true;
                //Make sure directory exists:
                if (!Directory.Exists(_config.BackupDirectory))
                {
                    Directory.CreateDirectory(_config.BackupDirectory);
                }
                // Same-named backups are overwritten, so only the latest copy of each file name is
                // kept.
                file.CopyTo(Path.Combine(_config.BackupDirectory, file.Name), true);
                return true;
            }
            catch (Exception ex)
            {
                _config.Log.LogError("ThunderFile Exception in AddFileToBackup().");
                _config.Log.LogError(ex);
                return false;
            }
        }

        public bool TruncateErrorFiles()
        {
            try
            {
                if (!Directory.Exists(_config.ErrorDirectory)) return true;

                var files = new DirectoryInfo(_config.ErrorDirectory).GetFileSystemInfos("*.*");
                // The cutoff is midnight today minus the retention days, so with 7, anything
                // created on or before midnight seven days back is removed. A retention of zero
                // removes everything created up to midnight today. RemoveFile failures are logged
                // there but do not stop the loop or change the true result.
                foreach (var file in files.Where(file => file.CreationTime <= DateTime.Today.AddDays(-_config.ErrorFileDaysToKeep)))
                {
                    RemoveFile(new FileInfo(file.FullName));
                }
                return true;
            }
            catch (Exception ex)
            {
                _config.Log.LogError("ThunderFile Exception in TruncateErrorFiles().");
                _config.Log.LogError(ex);
                return false;
            }
        }

        public bool TruncateBackupFiles()
        {
            try
            {
                if (!Directory.Exists(_config.BackupDirectory)) return true;

                var files = new DirectoryInfo(_config.BackupDirectory).GetFileSystemInfos("*.*");
                // Same age rule as TruncateErrorFiles, using BackupFileDaysToKeep.
                foreach (var file in files.Where(file => file.CreationTime <= DateTime.Today.AddDays(-_config.BackupFileDaysToKeep)))
                {
                    RemoveFile(new FileInfo(file.FullName));
                }
                return true;
            }
            catch (Exception ex)
            {
                _config.Log.LogError("ThunderFile Exception in TruncateBackupFiles().");
                _config.Log.LogError(ex);
                return false;
            }
        }

        public bool RemoveFile(FileInfo file)
        {
            try
            {
                file.Delete();
                return true;
            }
            catch (Exception ex)
            {
                _config.Log.LogError("ThunderFile Exception in RemoveFile().");
                // The failing path is logged on its own line before the exception details.
                _config.Log.LogError("File: " + file.FullName);
                _config.Log.LogError(ex);
                return false;
            }
        }
    }
}
